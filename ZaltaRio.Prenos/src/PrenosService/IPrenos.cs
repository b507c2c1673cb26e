using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace ZaltaRio.Prenos.PrenosService {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://studiodld.ZaltaRio.Servis", ConfigurationName="PrenosService.IPrenos")]
    public interface IPrenos {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/Test", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/TestResponse")]
        bool Test(int value);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/PrimiKalkulacije", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/PrimiKalkulacijeResponse")]
        System.Collections.Generic.List<ZaltaRio.Prenos.PrenosService.Transakcija> PrimiKalkulacije(ZaltaRio.Prenos.PrenosService.Transakcija transakcija);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/PrimiKalkulaciju1", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/PrimiKalkulaciju1Response")]
        System.Collections.Generic.List<ZaltaRio.Prenos.PrenosService.Transakcija> PrimiKalkulaciju1(ZaltaRio.Prenos.PrenosService.Transakcija transakcija);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/PrimiNivelacije", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/PrimiNivelacijeResponse")]
        System.Collections.Generic.List<ZaltaRio.Prenos.PrenosService.Transakcija> PrimiNivelacije(ZaltaRio.Prenos.PrenosService.Transakcija transakcija);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/PrimiNivelaciju1", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/PrimiNivelaciju1Response")]
        System.Collections.Generic.List<ZaltaRio.Prenos.PrenosService.Transakcija> PrimiNivelaciju1(ZaltaRio.Prenos.PrenosService.Transakcija transakcija);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/PrimiPopis", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/PrimiPopisResponse")]
        System.Collections.Generic.List<ZaltaRio.Prenos.PrenosService.Transakcija> PrimiPopis(ZaltaRio.Prenos.PrenosService.Transakcija transakcija);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/PrimiPopis1", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/PrimiPopis1Response")]
        System.Collections.Generic.List<ZaltaRio.Prenos.PrenosService.Transakcija> PrimiPopis1(ZaltaRio.Prenos.PrenosService.Transakcija transakcija);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/PrimiArtikle", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/PrimiArtikleResponse")]
        System.Collections.Generic.List<ZaltaRio.Prenos.PrenosService.Transakcija> PrimiArtikle(ZaltaRio.Prenos.PrenosService.Transakcija transakcija);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/PrimiArt3X", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/PrimiArt3XResponse")]
        System.Collections.Generic.List<ZaltaRio.Prenos.PrenosService.Transakcija> PrimiArt3X(ZaltaRio.Prenos.PrenosService.Transakcija transakcija);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/PrimiTarife", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/PrimiTarifeResponse")]
        ZaltaRio.Prenos.PrenosService.Transakcija PrimiTarife(ZaltaRio.Prenos.PrenosService.Transakcija transakcija);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/PrimiPartnere", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/PrimiPartnereResponse")]
        System.Collections.Generic.List<ZaltaRio.Prenos.PrenosService.Transakcija> PrimiPartnere(ZaltaRio.Prenos.PrenosService.Transakcija transakcija);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/PrimiKategorije", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/PrimiKategorijeResponse")]
        ZaltaRio.Prenos.PrenosService.Transakcija PrimiKategorije(ZaltaRio.Prenos.PrenosService.Transakcija transakcija);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/PrimiCenovnik", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/PrimiCenovnikResponse")]
        System.Collections.Generic.List<ZaltaRio.Prenos.PrenosService.Transakcija> PrimiCenovnik(ZaltaRio.Prenos.PrenosService.Transakcija transakcija);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/VidiCenu", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/VidiCenuResponse")]
        ZaltaRio.Prenos.PrenosService.CenovnikPrenos VidiCenu(ZaltaRio.Prenos.PrenosService.CenovnikPrenos cenovnik);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/PosaljiPopis", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/PosaljiPopisResponse")]
        bool PosaljiPopis(ZaltaRio.Prenos.PrenosService.Transakcija transakcija);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/PosaljiPopis0", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/PosaljiPopis0Response")]
        bool PosaljiPopis0(ZaltaRio.Prenos.PrenosService.Transakcija transakcija, ZaltaRio.Prenos.PrenosService.Popis0Dto popis0);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/PosaljiNivelaciju", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/PosaljiNivelacijuResponse")]
        bool PosaljiNivelaciju(ZaltaRio.Prenos.PrenosService.Transakcija transakcija);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/SetNivelacija", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/SetNivelacijaResponse")]
        bool SetNivelacija(ZaltaRio.Prenos.PrenosService.Transakcija transakcija);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/SetKalkulacija", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/SetKalkulacijaResponse")]
        bool SetKalkulacija(ZaltaRio.Prenos.PrenosService.Transakcija transakcija);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/SetPopis", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/SetPopisResponse")]
        bool SetPopis(ZaltaRio.Prenos.PrenosService.Transakcija transakcija);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/SetIzlaz", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/SetIzlazResponse")]
        bool SetIzlaz(ZaltaRio.Prenos.PrenosService.Transakcija transakcija);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/PosaljiKasaFP", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/PosaljiKasaFPResponse")]
        bool PosaljiKasaFP(ZaltaRio.Prenos.PrenosService.Transakcija transakcija);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/PosaljiProdaju", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/PosaljiProdajuResponse")]
        bool PosaljiProdaju(ZaltaRio.Prenos.PrenosService.Transakcija transakcija);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/PosaljiKalkulaciju", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/PosaljiKalkulacijuResponse")]
        bool PosaljiKalkulaciju(ZaltaRio.Prenos.PrenosService.Transakcija transakcija);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/PosaljiZakljucenja", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/PosaljiZakljucenjaResponse")]
        bool PosaljiZakljucenja(ZaltaRio.Prenos.PrenosService.Transakcija transakcija);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/ArtikliInfo", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/ArtikliInfoResponse")]
        ZaltaRio.Prenos.PrenosService.ArtikliPrenos ArtikliInfo(int sifra);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/ArtikliInfoBarkod", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/ArtikliInfoBarkodResponse")]
        ZaltaRio.Prenos.PrenosService.ArtikliPrenos ArtikliInfoBarkod(string barkod);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/ArtikalBarkodInfo", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/ArtikalBarkodInfoResponse")]
        ZaltaRio.Prenos.PrenosService.ArtikalBarkod ArtikalBarkodInfo(int sifra);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://studiodld.ZaltaRio.Servis/IPrenos/Barkodovi", ReplyAction="http://studiodld.ZaltaRio.Servis/IPrenos/BarkodoviResponse")]
        ZaltaRio.Prenos.PrenosService.Transakcija Barkodovi(ZaltaRio.Prenos.PrenosService.Transakcija transakcija);
    }
}
