/*
 * Header record whose constructor supplies starting values and an empty line collection, with each
 * Izlaz line pointing back through its own Izlaz0 property. The property initializers on
 * InvoiceFiskType and OtpremnicaRacun run before the constructor body, so these two start at 0 and
 * false. Nullable fields the constructor skips, such as Valuta, Doplata and the fiscal text
 * fields, start null.
 */
using System;
using System.Collections.Generic;

namespace ZaltaRio.Data;

public class Izlaz0
{
    public Izlaz0()
    {
        Broj = 0;
        Iznos = 0;
        // Partner is a string, so this default is the literal text of three zero characters, not a
        // number.
        Partner = "000";
        // Datum and SysDatum each read the clock separately, so they can differ slightly; both
        // hold local time.
        Datum = DateTime.Now;
        Placanje = 1;
        SysDatum = DateTime.Now;
        Placeno = false;
        Operater = 1;
        Protokol = 0;
        Knjizeno = false;
        Promena = 206;
        Kurs = 0;
        Ok = false;
        Smena = 0;
       
        TipkPdv = 0;
        TipuPdv = 0;
       
        Avans = 0;

        // Starting with an empty ObservableListSource lets callers add lines without a null check.
        Izlazs = new ObservableListSource<Izlaz>();
    }

    public int Broj { get; set; }

    public decimal? Iznos { get; set; }

    public string Partner { get; set; }

    public DateTime? Datum { get; set; }

    public DateTime? Valuta { get; set; }

    public int? Placanje { get; set; }

    public DateTime? SysDatum { get; set; }

    public string Objekat { get; set; }

    public bool Placeno { get; set; }

    public short? Operater { get; set; }

    public int? Protokol { get; set; }

    public bool Knjizeno { get; set; }

    public string Dokument { get; set; }

    public int? Promena { get; set; }

    public decimal? Kurs { get; set; }

    public string SifraValute { get; set; }

    public string TekstPre { get; set; }

    public bool Ok { get; set; }

    public short? Smena { get; set; }

    public string TekstPosle { get; set; }

    public string Opis { get; set; }

    public string NacinOtpreme { get; set; }

    public byte? TipkPdv { get; set; }

    public byte? TipuPdv { get; set; }

    public string Kasa { get; set; }

    public string BrojBona { get; set; }

    public decimal? Doplata { get; set; }

    public string Putnik { get; set; }

    public byte? Prenet { get; set; }

    public byte? StatusD { get; set; }

    public decimal? Avans { get; set; }

    public string Ikof { get; set; }
    public string QrCode { get; set; }

    public string Jikr { get; set; }

    public string OperaterCode { get; set; }

    public string BuCode { get; set; }

    public string TcrCode { get; set; }

    public DateTime? DatumFiskal { get; set; }

    public string IkofRef { get; set; }
    public int? InvoiceFiskType { get; set; } = 0;

    public bool? OtpremnicaRacun { get; set; } = false;

    public virtual ICollection<Izlaz> Izlazs { get; set; }
}
