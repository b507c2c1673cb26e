/*
 * Holds one fiscal receipt line for display and editing, and raises change notifications when its
 * stored fields change. Each notifying setter returns early on an equal value; otherwise it stores
 * the value and calls OnPropertyChanged, which also sets Modifikovan. Iznos, IznosBruto,
 * IznosPopust and Ukupno are computed on every read from Kolicina, Cena and Rabat, treating null
 * as zero. FromKasaFpSt and ToKasaFpSt copy the same eleven stored fields between this class and
 * KasaFpSt; the article fields filled by SetArtikal are not part of either copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;

namespace ZaltaRio.Data.ViewModel
{
    /// <summary>
    /// Predstavlja jednu stavku fiskalnog racuna, koristi se za prikaz u tabeli.
    /// </summary>
    [NotMapped]
    public class KasaFpStavkaViewModel : INotifyPropertyChanged
    {
        private int _broj;

        public int Broj
        {
            get { return _broj; }
            set
            {
                // The early return means assigning the current value neither notifies nor marks
                // the line as modified; for nullable fields, null equal to null also counts as
                // unchanged.
                if (value == _broj)
                {
                    return;
                }

                _broj = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Unlike its neighbours, this auto-property raises no notification and never sets
        /// Modifikovan.
        /// </summary>
        public int RedBroj { get; set; }
        private int _sifra;

        public int Sifra
        {
            get { return _sifra; }
            set
            {
                if (value == _sifra)
                {
                    return;
                }

                _sifra = value;
                OnPropertyChanged();
            }
        }

        private decimal? _kolicina;

        public decimal? Kolicina
        {
            get { return _kolicina; }
            set
            {
                if (value == _kolicina)
                {
                    return;
                }

                _kolicina = value;
                OnPropertyChanged();
            }
        }

        private decimal? _cena;

        public decimal? Cena
        {
            get { return _cena; }
            set
            {
                if (value == _cena)
                {
                    return;
                }

                _cena = value;
                OnPropertyChanged();
            }
        }

        private decimal? _rabat;

        public decimal? Rabat
        {
            get { return _rabat; }
            set
            {
                if (value == _rabat)
                {
                    return;
                }

                _rabat = value;
                OnPropertyChanged();
            }
        }

        private string _tarifaA;

        public string TarifaA
        {
            get { return _tarifaA; }
            set
            {
                if (value == _tarifaA)
                {
                    return;
                }

                _tarifaA = value;
                OnPropertyChanged();
            }
        }

        private decimal? _stopa;

        public decimal? Stopa
        {
            get { return _stopa; }
            set
            {
                if (value == _stopa)
                {
                    return;
                }

                _stopa = value;
                OnPropertyChanged();
            }
        }

        private bool? _storno;

        public bool? Storno
        {
            get { return _storno; }
            set
            {
                if (value == _storno)
                {
                    return;
                }

                _storno = value;
                OnPropertyChanged();
            }
        }

        private string _kasa;

        public string Kasa
        {
            get { return _kasa; }
            set
            {
                if (value == _kasa)
                {
                    return;
                }

                _kasa = value;
                OnPropertyChanged();
            }
        }

        private short? _zakljucenje;

        public short? Zakljucenje
        {
            get { return _zakljucenje; }
            set
            {
                if (value == _zakljucenje)
                {
                    return;
                }

                _zakljucenje = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Filled only by SetArtikal; these properties raise no notification and do not change
        /// Modifikovan.
        /// </summary>
        [NotMapped]
        public ArtikliFp ArtikliFp { get; set; }

        [NotMapped]
        public int Plu { get; set; }

        [NotMapped]
        public string NazivArtikla { get; set; }

        [NotMapped]
        public string Jm { get; set; }

        [NotMapped]
        public string Barkod { get; set; }

        /// <summary>
        /// ArtikliFp is assigned before any member is read, so a null argument throws on the Plu
        /// line after ArtikliFp is already set to null. A null Plu becomes 0.
        /// </summary>
        public void SetArtikal(ArtikliFp artikliFp )
        {
            this.ArtikliFp = artikliFp;
            this.Plu = artikliFp.Plu.GetValueOrDefault();
            this.NazivArtikla = artikliFp.NazivArtikla;
            this.Jm = artikliFp.Jm;
            this.Barkod = artikliFp.Barkod;

        }

        /// <summary>
        /// Ukupno mirrors Iznos exactly.
        /// </summary>
        public decimal Ukupno => Iznos;


        /// <summary>
        /// Rabat is a percentage. Example: Kolicina 2, Cena 10.5, Rabat 10 gives 2 × 10.5 × 0.9 =
        /// 18.9, rounded to four decimals with banker's rounding. A null Rabat means no discount,
        /// and a null Kolicina or Cena gives 0. Changing an input does not raise a notification for
        /// this property.
        /// </summary>
        public decimal Iznos => Math.Round(Kolicina.GetValueOrDefault() * Cena.GetValueOrDefault() * (1 - Rabat.GetValueOrDefault() / 100), 4, MidpointRounding.ToEven);

        /// <summary>
        /// The gross amount is rounded first, then the discount share is taken and rounded again;
        /// with the example above, 21 × 0.1 = 2.1.
        /// </summary>
        public decimal IznosPopust => Math.Round(Math.Round(Kolicina.GetValueOrDefault() * (Cena.GetValueOrDefault()), 4, MidpointRounding.ToEven) * (Rabat.GetValueOrDefault() /100), 4, MidpointRounding.ToEven);

        public decimal IznosBruto => Math.Round(Kolicina.GetValueOrDefault() * (Cena.GetValueOrDefault()), 4, MidpointRounding.ToEven);

        /// <summary>
        /// Set true by every notifying setter that sees a new value.
        /// </summary>
        public bool Modifikovan { get; set; }

        /// <summary>
        /// Each assignment goes through its setter, and the field defaults differ from these
        /// values, so each one sets Modifikovan. The final line resets it to false, so it must stay
        /// last.
        /// </summary>
        public KasaFpStavkaViewModel()
        {
            this.Kolicina = 0;
            this.Cena = 0;
            this.Rabat = 0;
            this.TarifaA = "A";
            this.Stopa = 21;
            this.Storno = false;
            this.Zakljucenje = 0 ;
            this.Modifikovan = false;
        }


        /// <summary>
        /// The initializer runs after the constructor, so any copied value that differs from the
        /// constructor defaults passes through its setter and leaves Modifikovan true on the
        /// returned object.
        /// </summary>
        public static KasaFpStavkaViewModel FromKasaFpSt(KasaFpSt stav)
        {
            return new KasaFpStavkaViewModel()
            {
                Broj = stav.Broj,
                RedBroj = stav.RedBroj,
                Sifra =stav.Sifra,
                Kolicina = stav.Kolicina,
                Cena = stav.Cena,
                TarifaA = stav.TarifaA,
                Stopa = stav.Stopa, 
                Storno = stav.Storno,
                Kasa = stav.Kasa,
                Rabat = stav.Rabat,
                Zakljucenje = stav.Zakljucenje

            };
        }

        /// <summary>
        /// Only the stored fields are copied; Modifikovan and the article fields are not carried
        /// over.
        /// </summary>
        public static KasaFpSt ToKasaFpSt(KasaFpStavkaViewModel stav)
        {
            return new KasaFpSt()
            {
                Broj = stav.Broj,
                RedBroj = stav.RedBroj,
                Sifra = stav.Sifra,
                Kolicina = stav.Kolicina,
                Cena = stav.Cena,
                TarifaA = stav.TarifaA,
                Stopa = stav.Stopa,
                Storno = stav.Storno,
                Kasa = stav.Kasa,
                Rabat = stav.Rabat,
                Zakljucenje = stav.Zakljucenje

            };
        }




        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling property's name. Modifikovan is set after the
        /// handlers run, so a handler still reads its previous value.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            Modifikovan = true;
        }
    }
}
