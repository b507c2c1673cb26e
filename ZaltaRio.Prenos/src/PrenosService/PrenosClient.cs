using System.Collections.Generic;
using System.ServiceModel;
using ZaltaRio.Prenos.Data;

namespace ZaltaRio.Prenos.PrenosService
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class PrenosClient : System.ServiceModel.ClientBase<IPrenos>, IPrenos
    {

        public PrenosClient()
        {
        }

        public PrenosClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public PrenosClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public PrenosClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public PrenosClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public bool Test(int value)
        {
            return base.Channel.Test(value);
        }

        public System.Collections.Generic.List<Transakcija> PrimiKalkulacije(Transakcija transakcija)
        {
            return base.Channel.PrimiKalkulacije(transakcija);
        }

        public System.Collections.Generic.List<Transakcija> PrimiKalkulaciju1(Transakcija transakcija)
        {
            return base.Channel.PrimiKalkulaciju1(transakcija);
        }

        public System.Collections.Generic.List<Transakcija> PrimiNivelacije(Transakcija transakcija)
        {
            return base.Channel.PrimiNivelacije(transakcija);
        }

        public System.Collections.Generic.List<Transakcija> PrimiNivelaciju1(Transakcija transakcija)
        {
            return base.Channel.PrimiNivelaciju1(transakcija);
        }

        public System.Collections.Generic.List<Transakcija> PrimiPopis(Transakcija transakcija)
        {
            return base.Channel.PrimiPopis(transakcija);
        }

        public System.Collections.Generic.List<Transakcija> PrimiPopis1(Transakcija transakcija)
        {
            return base.Channel.PrimiPopis1(transakcija);
        }

        public System.Collections.Generic.List<Transakcija> PrimiArtikle(Transakcija transakcija)
        {
            return base.Channel.PrimiArtikle(transakcija);
        }

        public System.Collections.Generic.List<Transakcija> PrimiArt3X(Transakcija transakcija)
        {
            return base.Channel.PrimiArt3X(transakcija);
        }

        public Transakcija PrimiTarife(Transakcija transakcija)
        {
            return base.Channel.PrimiTarife(transakcija);
        }

        public System.Collections.Generic.List<Transakcija> PrimiPartnere(Transakcija transakcija)
        {
            return base.Channel.PrimiPartnere(transakcija);
        }

        public Transakcija PrimiKategorije(Transakcija transakcija)
        {
            return base.Channel.PrimiKategorije(transakcija);
        }

        public System.Collections.Generic.List<Transakcija> PrimiCenovnik(Transakcija transakcija)
        {
            return base.Channel.PrimiCenovnik(transakcija);
        }

        public CenovnikPrenos VidiCenu(CenovnikPrenos cenovnik)
        {
            return base.Channel.VidiCenu(cenovnik);
        }

        public bool PosaljiPopis(Transakcija transakcija)
        {
            return base.Channel.PosaljiPopis(transakcija);
        }

        public bool PosaljiPopis0(Transakcija transakcija, Popis0Dto popis0)
        {
            return base.Channel.PosaljiPopis0(transakcija, popis0);
        }

        public bool PosaljiNivelaciju(Transakcija transakcija)
        {
            return base.Channel.PosaljiNivelaciju(transakcija);
        }

        public bool SetNivelacija(Transakcija transakcija)
        {
            return base.Channel.SetNivelacija(transakcija);
        }

        public bool SetKalkulacija(Transakcija transakcija)
        {
            return base.Channel.SetKalkulacija(transakcija);
        }

        public bool SetPopis(Transakcija transakcija)
        {
            return base.Channel.SetPopis(transakcija);
        }

        public bool SetIzlaz(Transakcija transakcija)
        {
            return base.Channel.SetIzlaz(transakcija);
        }

        public bool PosaljiKasaFP(Transakcija transakcija)
        {
            return base.Channel.PosaljiKasaFP(transakcija);
        }

        public bool PosaljiProdaju(Transakcija transakcija)
        {
            return base.Channel.PosaljiProdaju(transakcija);
        }

        public bool PosaljiKalkulaciju(Transakcija transakcija)
        {
            return base.Channel.PosaljiKalkulaciju(transakcija);
        }

        public bool PosaljiZakljucenja(Transakcija transakcija)
        {
            return base.Channel.PosaljiZakljucenja(transakcija);
        }

        public ArtikliPrenos ArtikliInfo(int sifra)
        {
            return base.Channel.ArtikliInfo(sifra);
        }

        public ArtikliPrenos ArtikliInfoBarkod(string barkod)
        {
            return base.Channel.ArtikliInfoBarkod(barkod);
        }

        public ArtikalBarkod ArtikalBarkodInfo(int sifra)
        {
            return base.Channel.ArtikalBarkodInfo(sifra);
        }

        public Transakcija Barkodovi(Transakcija transakcija)
        {
            return base.Channel.Barkodovi(transakcija);
        }
    }
}
