/*
 * Holds one header record with many nullable fields and three child collections, and computes
 * totals from its KasaFpSt lines. The constructor sets starting values, and Ukupno and
 * UkupnoPopust sum the lines on each read, with nothing cached. GetZbir reads Ukupno and then
 * raises PropertyChanged for it, because Ukupno has no setter that could raise the event.
 * SetArtikliLista must run before any line logic that needs ArtikliFp, since it fills in the
 * missing article links.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Fiskalizacija.Models;

namespace ZaltaRio.Data;

public class KasaFp : INotifyPropertyChanged
{
    /// <summary>
    /// SysDatum takes the local clock time at construction. Datum, Valuta, Kasa, Partner and the
    /// other string fields except Objekat are not set here and stay null.
    /// </summary>
    public KasaFp()
    {
        Iznos = 0;
        IznosPdv = 0;
        Placanje = 1;
        Promena = 211;
        Knjizeno = false;
        Ok = false;
        Operater = 0;
        Objekat = "1";
        Zakljucenje = 0;
        SysDatum = DateTime.Now;
        Iznos2 = 0;
        Gotovina = 0;
        Kartica = 0;
        Racun = 0;
        Kredit = 0;
        Porudzba = 0;
        PoslatNaFp = false;
        ZakljucenDan = false;
        Zamena = false;
        BrojRata = 0;
        PopustNaRacun = 0;
        Stornirano = false;
        Poslato = false;
        
        Avans = 0;
    }
    [NotMapped]
    public decimal Ukupno
    {
        get
        {
            // Returns 0 when there are no lines. Otherwise it sums Iznos over every line and
            // rounds the sum to two decimals with Math.Round's default to-even rule. For example,
            // 1.005 + 1.12 gives 2.125, which becomes 2.12, not 2.13.
            decimal iznos = 0;
            if(KasaFpSts.Any())
            {
                iznos += KasaFpSts.Sum(st => st.Iznos);
                iznos = Math.Round(iznos, 2);
                return iznos;
            }

            return 0;
        }
    }

    /// <summary>
    /// The value is captured before the event is raised, so handlers that read Ukupno again get a
    /// freshly computed sum.
    /// </summary>
    public decimal GetZbir()
    {
        decimal ukupno = Ukupno;
         OnPropertyChanged("Ukupno");
        return ukupno;
    }
    [NotMapped]
    public decimal UkupnoPopust
    {
        get
        {
            // Works like Ukupno but sums IznosPopust: 0 for no lines, otherwise the sum rounded to
            // two decimals, half to even.
            decimal iznos = 0;
            if(KasaFpSts.Any())
            {
                iznos += KasaFpSts.Sum(st => st.IznosPopust);
                iznos = Math.Round(iznos, 2);
                return iznos;
            }

            return 0;
        }
    }

    public void SetArtikliLista(IList<ArtikliFp> listaArtilala)
    {
        // Only lines whose ArtikliFp is null are looked up. Each takes the first article in the
        // list whose Sifra equals the line's Sifra. When no article matches, null is passed to
        // SetArtikal.
        foreach(KasaFpSt st in KasaFpSts)
        {
            if(st.ArtikliFp == null)
            {
                ArtikliFp? pomR = listaArtilala.FirstOrDefault(a => a.Sifra == st.Sifra);
                st.SetArtikal(pomR);

            }
            if(st.ArtikliFp == null)
            {
                continue;
            }
        }
    }

    public virtual int Broj { get; set; }

    public virtual InvoiceFiskType InvoiceFiskType { get; set; }

    public virtual string Dokument { get; set; }

    public virtual DateTime? Datum { get; set; }

    public virtual decimal? Iznos { get; set; }

    public virtual decimal? IznosPdv { get; set; }

    public virtual int? Placanje { get; set; }

    public virtual int? Promena { get; set; }

    public virtual string Partner { get; set; }

    public virtual DateTime? Valuta { get; set; }

    public virtual int? Protokol { get; set; }

    public virtual bool Knjizeno { get; set; }

    public virtual bool Ok { get; set; }

    public virtual short? Operater { get; set; }

    public virtual string Objekat { get; set; }

    public virtual string Kasa { get; set; }

    public virtual short? Zakljucenje { get; set; }

    public virtual DateTime? SysDatum { get; set; }

    public virtual decimal? Iznos2 { get; set; }

    public virtual decimal? Gotovina { get; set; }

    public virtual decimal? Kartica { get; set; }

    public virtual decimal? Racun { get; set; }

    public virtual decimal? Kredit { get; set; }

    public virtual string Opis { get; set; }

    public virtual string Faktura { get; set; }

    public virtual int? ExterniBroj { get; set; }

    public virtual string ExterniDokument { get; set; }

    public virtual short? ExterniPromena { get; set; }

    public virtual short? CardId { get; set; }

    public virtual bool? PoslatNaFp { get; set; }

    public virtual bool? ZakljucenDan { get; set; }

    public virtual string BrojKartice { get; set; }

    public virtual short? PosTerminal { get; set; }

    public virtual bool? Zamena { get; set; }

    public virtual bool? Povrat { get; set; }

    public virtual short? BrojRata { get; set; }

    public virtual decimal? PopustNaRacun { get; set; }

    public virtual string PartnerPopust { get; set; }

    public virtual bool? Stornirano { get; set; }

    public virtual bool? Poslato { get; set; }

    public virtual int? ValidacijaId { get; set; }

    public virtual int? KasaABroj { get; set; }

    public virtual string Putnik { get; set; }

    public virtual decimal? Avans { get; set; }


    public virtual string OperaterCode { get; set; }

    public virtual string TcrCode { get; set; }

    public virtual string BusinessUnitCode { get; set; }

    public virtual string Ikof { get; set; }

    public virtual string QrCode { get; set; }

    public virtual string Jikr { get; set; }

    public virtual int? BrojCash { get; set; }

    public virtual int? BrojNoCash { get; set; }

    public virtual string InvNum { get; set; }

    public virtual DateTime? DatumFiskal { get; set; }

    public virtual string TaxPeriod { get; set; }

    public virtual decimal? Porudzba { get; set; }

    public virtual short? NaknadnaDostava { get; set; }

    public virtual string IkofRef { get; set; }

    public virtual string OrderIkofRef { get; set; }

    public virtual string BrojKarte { get; set; }

    public virtual bool OtpremnicaRacun { get; set; }
    public virtual bool OrderZatvoren { get; set; }

    /// <summary>
    /// Starting each collection as an empty list lets Ukupno, UkupnoPopust and SetArtikliLista run
    /// on a new instance that has no loaded lines.
    /// </summary>
    public virtual ICollection<KasaFpSt> KasaFpSts { get; set; } = new List<KasaFpSt>();

    public virtual ICollection<RacunIkofRef> RacunIkofRefs { get; set; } = new List<RacunIkofRef>();

    public virtual ICollection<Rezervacija> Rezervacije { get; set; } = new List<Rezervacija>();
    /// <summary>
    /// Excluded from mapping. Nothing in this class reads or writes it.
    /// </summary>
    [NotMapped] public bool Modifikovan { get; set; }
    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
        // Copying the delegate to a local means a subscriber removed between the null check and
        // the call cannot turn the call into a null invocation.
        PropertyChangedEventHandler handler = PropertyChanged;
        if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
    }
}
