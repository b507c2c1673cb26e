namespace ZaltaRio.Prenos.PrenosService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArtikliPrenos", Namespace="http://studiodld.ZaltaRio.Servis")]
    public partial class ArtikliPrenos : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ArtikalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BarkodField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BojaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> BrendIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CenaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> DecimaleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DobavljacField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> FakCenaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> GramaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> GrupaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string JMField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> KategorijaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> KolekcijaIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> MPCenaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> NabCenaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NazivArtiklaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PluFPField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProizvodjacField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProizvodjacImeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> RabatField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> SezonaIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SifraField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SifraKodDobavljacaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> SlobodnaCenaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TarifaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> TipField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VelicinaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ZemljaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ZemljaUvozaField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Artikal {
            get {
                return this.ArtikalField;
            }
            set {
                if ((object.ReferenceEquals(this.ArtikalField, value) != true)) {
                    this.ArtikalField = value;
                    this.RaisePropertyChanged("Artikal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Barkod {
            get {
                return this.BarkodField;
            }
            set {
                if ((object.ReferenceEquals(this.BarkodField, value) != true)) {
                    this.BarkodField = value;
                    this.RaisePropertyChanged("Barkod");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Boja {
            get {
                return this.BojaField;
            }
            set {
                if ((object.ReferenceEquals(this.BojaField, value) != true)) {
                    this.BojaField = value;
                    this.RaisePropertyChanged("Boja");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> BrendID {
            get {
                return this.BrendIDField;
            }
            set {
                if ((this.BrendIDField.Equals(value) != true)) {
                    this.BrendIDField = value;
                    this.RaisePropertyChanged("BrendID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> Cena {
            get {
                return this.CenaField;
            }
            set {
                if ((this.CenaField.Equals(value) != true)) {
                    this.CenaField = value;
                    this.RaisePropertyChanged("Cena");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> Decimale {
            get {
                return this.DecimaleField;
            }
            set {
                if ((this.DecimaleField.Equals(value) != true)) {
                    this.DecimaleField = value;
                    this.RaisePropertyChanged("Decimale");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Dobavljac {
            get {
                return this.DobavljacField;
            }
            set {
                if ((object.ReferenceEquals(this.DobavljacField, value) != true)) {
                    this.DobavljacField = value;
                    this.RaisePropertyChanged("Dobavljac");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> FakCena {
            get {
                return this.FakCenaField;
            }
            set {
                if ((this.FakCenaField.Equals(value) != true)) {
                    this.FakCenaField = value;
                    this.RaisePropertyChanged("FakCena");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> Grama {
            get {
                return this.GramaField;
            }
            set {
                if ((this.GramaField.Equals(value) != true)) {
                    this.GramaField = value;
                    this.RaisePropertyChanged("Grama");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> Grupa {
            get {
                return this.GrupaField;
            }
            set {
                if ((this.GrupaField.Equals(value) != true)) {
                    this.GrupaField = value;
                    this.RaisePropertyChanged("Grupa");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string JM {
            get {
                return this.JMField;
            }
            set {
                if ((object.ReferenceEquals(this.JMField, value) != true)) {
                    this.JMField = value;
                    this.RaisePropertyChanged("JM");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> Kategorija {
            get {
                return this.KategorijaField;
            }
            set {
                if ((this.KategorijaField.Equals(value) != true)) {
                    this.KategorijaField = value;
                    this.RaisePropertyChanged("Kategorija");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> KolekcijaID {
            get {
                return this.KolekcijaIDField;
            }
            set {
                if ((this.KolekcijaIDField.Equals(value) != true)) {
                    this.KolekcijaIDField = value;
                    this.RaisePropertyChanged("KolekcijaID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> MPCena {
            get {
                return this.MPCenaField;
            }
            set {
                if ((this.MPCenaField.Equals(value) != true)) {
                    this.MPCenaField = value;
                    this.RaisePropertyChanged("MPCena");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> NabCena {
            get {
                return this.NabCenaField;
            }
            set {
                if ((this.NabCenaField.Equals(value) != true)) {
                    this.NabCenaField = value;
                    this.RaisePropertyChanged("NabCena");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NazivArtikla {
            get {
                return this.NazivArtiklaField;
            }
            set {
                if ((object.ReferenceEquals(this.NazivArtiklaField, value) != true)) {
                    this.NazivArtiklaField = value;
                    this.RaisePropertyChanged("NazivArtikla");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PluFP {
            get {
                return this.PluFPField;
            }
            set {
                if ((this.PluFPField.Equals(value) != true)) {
                    this.PluFPField = value;
                    this.RaisePropertyChanged("PluFP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Proizvodjac {
            get {
                return this.ProizvodjacField;
            }
            set {
                if ((object.ReferenceEquals(this.ProizvodjacField, value) != true)) {
                    this.ProizvodjacField = value;
                    this.RaisePropertyChanged("Proizvodjac");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProizvodjacIme {
            get {
                return this.ProizvodjacImeField;
            }
            set {
                if ((object.ReferenceEquals(this.ProizvodjacImeField, value) != true)) {
                    this.ProizvodjacImeField = value;
                    this.RaisePropertyChanged("ProizvodjacIme");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> Rabat {
            get {
                return this.RabatField;
            }
            set {
                if ((this.RabatField.Equals(value) != true)) {
                    this.RabatField = value;
                    this.RaisePropertyChanged("Rabat");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> SezonaID {
            get {
                return this.SezonaIDField;
            }
            set {
                if ((this.SezonaIDField.Equals(value) != true)) {
                    this.SezonaIDField = value;
                    this.RaisePropertyChanged("SezonaID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Sifra {
            get {
                return this.SifraField;
            }
            set {
                if ((this.SifraField.Equals(value) != true)) {
                    this.SifraField = value;
                    this.RaisePropertyChanged("Sifra");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SifraKodDobavljaca {
            get {
                return this.SifraKodDobavljacaField;
            }
            set {
                if ((object.ReferenceEquals(this.SifraKodDobavljacaField, value) != true)) {
                    this.SifraKodDobavljacaField = value;
                    this.RaisePropertyChanged("SifraKodDobavljaca");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> SlobodnaCena {
            get {
                return this.SlobodnaCenaField;
            }
            set {
                if ((this.SlobodnaCenaField.Equals(value) != true)) {
                    this.SlobodnaCenaField = value;
                    this.RaisePropertyChanged("SlobodnaCena");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Tarifa {
            get {
                return this.TarifaField;
            }
            set {
                if ((object.ReferenceEquals(this.TarifaField, value) != true)) {
                    this.TarifaField = value;
                    this.RaisePropertyChanged("Tarifa");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> Tip {
            get {
                return this.TipField;
            }
            set {
                if ((this.TipField.Equals(value) != true)) {
                    this.TipField = value;
                    this.RaisePropertyChanged("Tip");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Velicina {
            get {
                return this.VelicinaField;
            }
            set {
                if ((object.ReferenceEquals(this.VelicinaField, value) != true)) {
                    this.VelicinaField = value;
                    this.RaisePropertyChanged("Velicina");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Zemlja {
            get {
                return this.ZemljaField;
            }
            set {
                if ((object.ReferenceEquals(this.ZemljaField, value) != true)) {
                    this.ZemljaField = value;
                    this.RaisePropertyChanged("Zemlja");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ZemljaUvoza {
            get {
                return this.ZemljaUvozaField;
            }
            set {
                if ((object.ReferenceEquals(this.ZemljaUvozaField, value) != true)) {
                    this.ZemljaUvozaField = value;
                    this.RaisePropertyChanged("ZemljaUvoza");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArtikalBarkod", Namespace="http://studiodld.ZaltaRio.Servis")]
    public partial class ArtikalBarkod : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BarkodField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SifraField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Barkod {
            get {
                return this.BarkodField;
            }
            set {
                if ((object.ReferenceEquals(this.BarkodField, value) != true)) {
                    this.BarkodField = value;
                    this.RaisePropertyChanged("Barkod");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Sifra {
            get {
                return this.SifraField;
            }
            set {
                if ((this.SifraField.Equals(value) != true)) {
                    this.SifraField = value;
                    this.RaisePropertyChanged("Sifra");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
