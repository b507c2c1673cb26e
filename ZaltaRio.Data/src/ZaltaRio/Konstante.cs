/*
 * Defines payment types and cash-register change codes as two enums with matching names, plus a
 * static holder of SQL text. The three receipt queries return one row per receipt line, joined to
 * its header, partner, article and tax rate. They compute the gross, discount and tax amounts
 * rounded to 4 places, and they share one column list and order. The stock query needs an @obj
 * parameter and lists the stock rows for that one object.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;

namespace ZaltaRio
{
    /// <summary>
    /// Cash-register change codes, each 210 plus the matching PlacanjeKasa value.
    /// </summary>
    public enum PromeneKasaEnum
    {
        /// <summary>
        /// Each name also appears in PlacanjeKasa. Going by name or by adding 210 gives the same
        /// member. For example, Kartica is 3 there and 213 here.
        /// </summary>
        Racun = 211,
        Gotovina = 212,
        Kartica = 213,
        BusinessCard = 214,
        Porudzba = 215,
        Avans = 216
    }

    /// <summary>
    /// Payment types; keep values aligned with PromeneKasaEnum.
    /// </summary>
    public enum PlacanjeKasa
    {
        /// <summary>
        /// Numbering starts at 1, so 0 has no name, and default(PlacanjeKasa) or an unset column
        /// maps to no payment type.
        /// </summary>
        Racun = 1,
        Gotovina = 2,
        Kartica = 3,
        BusinessCard = 4,
        Porudzba = 5,
        Avans = 6
    }
}

namespace ZaltaRio.Data
{
    /// <summary>
    /// NotMapped is the Entity Framework schema attribute that keeps a type out of the model
    /// mapping.
    /// </summary>
    [NotMapped]
    public static class Konstante
    {
        /// <summary>
        /// An eight-digit text constant. Because it is const, its value is copied into any compiled
        /// code that reads it.
        /// </summary>
        public const string LOYAL_PREFIX = "85330032";

        /// <summary>
        /// Retail receipt from KasaFP/KasaFPSt. Tax is taken out of the discounted gross: 100 * (1
        /// - 1/1.2) = 16.6667 at Stopa 20. The right outer join keeps receipt lines whose Sifra has
        /// no article.
        /// </summary>
        public const string KASAFP_RACUN_MP = "SELECT kst.Broj, kst.RedBroj, a.Artikal, a.Barkod, a.Sifra, a.NazivArtikla, a.JM as Jm, kst.Kolicina, kst.Cena, ROUND(kst.Kolicina * kst.Cena, 4) AS Iznos, Round((kst.Kolicina * kst.Cena) * (1 - kst.Rabat / 100) * (1 - 1 / (1 + kst.Stopa / 100)), 4) AS IznosPoreza, Round((kst.Kolicina * kst.Cena) * (1 - kst.Rabat / 100), 4) AS Ukupno, kst.Rabat, ROUND((kst.Kolicina * kst.Cena) * (kst.Rabat / 100), 4) AS RabatIz, kst.Opis as OpisStavke," +
            "K.Dokument, K.Datum, K.Partner, P.NazivFirme, P.Mesto, P.BrojPoste, P.Ulica, P.PIB, P.RegBroj, P.Mobilni as Telefon, K.Objekat, K.Valuta, K.Opis, kst.Stopa, K.Promena, K.Kasa, K.Zakljucenje, K.Placanje, K.KasaABroj, K.OperaterCode, K.TcrCode, K.BusinessUnitCode, K.QrCode, K.Ikof, K.Jikr, K.DatumFiskal, K.Gotovina, K.Kartica, K.Racun, K.Kredit, K.Avans, K.Porudzba, K.InvoiceFiskType, K.OtpremnicaRacun, '' as TekstPre, '' as TekstPosle " +
            "FROM KasaFP AS K LEFT OUTER JOIN Partneri AS P ON K.Partner = P.Partner INNER JOIN     ArtikliFP AS a RIGHT OUTER JOIN     KasaFPSt AS kst ON a.Sifra = kst.Sifra ON K.Broj = kst.Broj LEFT OUTER JOIN     Tarife AS t ON a.Tarifa = t.Tarifa";

        /// <summary>
        /// Same columns as KASAFP_RACUN_MP, but Dokument comes from K.Faktura.
        /// </summary>
        public const string IZLAZ0_RACUN_MP_LIMO = "SELECT kst.Broj, kst.RedBroj, a.Artikal, a.Barkod, a.Sifra, a.NazivArtikla, a.JM as Jm, kst.Kolicina, kst.Cena, ROUND(kst.Kolicina * kst.Cena, 4) AS Iznos, Round((kst.Kolicina * kst.Cena) * (1 - kst.Rabat / 100) * (1 - 1 / (1 + kst.Stopa / 100)), 4) AS IznosPoreza, Round((kst.Kolicina * kst.Cena) * (1 - kst.Rabat / 100), 4) AS Ukupno, kst.Rabat, ROUND((kst.Kolicina * kst.Cena) * (kst.Rabat / 100), 4) AS RabatIz, kst.Opis as OpisStavke," +
            "K.Faktura as Dokument, K.Datum, K.Partner, P.NazivFirme, P.Mesto, P.BrojPoste, P.Ulica, P.PIB, P.RegBroj, P.Mobilni as Telefon, K.Objekat, K.Valuta, K.Opis, kst.Stopa, K.Promena, K.Kasa, K.Zakljucenje, K.Placanje, K.KasaABroj, K.OperaterCode, K.TcrCode, K.BusinessUnitCode, K.QrCode, K.Ikof, K.Jikr, K.DatumFiskal, K.Gotovina, K.Kartica, K.Racun, K.Kredit, K.Avans, K.Porudzba, K.InvoiceFiskType, K.OtpremnicaRacun, '' as TekstPre, '' as TekstPosle " +
            "FROM KasaFP AS K LEFT OUTER JOIN Partneri AS P ON K.Partner = P.Partner INNER JOIN     ArtikliFP AS a RIGHT OUTER JOIN     KasaFPSt AS kst ON a.Sifra = kst.Sifra ON K.Broj = kst.Broj LEFT OUTER JOIN     Tarife AS t ON a.Tarifa = t.Tarifa";

        /// <summary>
        /// Receipt from Izlaz0/Izlaz with the same column set; payment splits are filled with zeros
        /// and the whole K.Iznos is reported as Racun, so readers expecting the KasaFP shape still
        /// bind.
        /// </summary>
        public const string IZLAZ0_RACUN_MP = "SELECT kst.Broj, kst.RedBroj, a.Artikal, a.Barkod, a.Sifra, a.NazivArtikla, a.JM as Jm, kst.Kolicina, kst.Cena, ROUND(kst.Kolicina * kst.Cena, 4) AS Iznos, Round((kst.Kolicina * kst.Cena) * (1 - kst.Rabat / 100) * (1 - 1 / (1 + kst.Stopa / 100)), 4) AS IznosPoreza, Round((kst.Kolicina * kst.Cena) * (1 - kst.Rabat / 100), 4) AS Ukupno, kst.Rabat, ROUND((kst.Kolicina * kst.Cena) * (kst.Rabat / 100), 4) AS RabatIz, kst.Opis as OpisStavke," +
            "K.Dokument, K.Datum, K.Partner, P.NazivFirme, P.Mesto, P.BrojPoste, P.Ulica, P.PIB, P.RegBroj, P.Mobilni as Telefon, K.Objekat, K.Valuta, K.Opis, kst.Stopa, K.Promena, K.Kasa, 0 as Zakljucenje, K.Placanje, 0 as KasaABroj, K.OperaterCode, K.TcrCode, K.BuCode as BusinessUnitCode, K.QrCode, K.Ikof, K.Jikr, K.DatumFiskal, 0.00 as Gotovina, 0.00 as Kartica, K.Iznos as Racun, 0.00 as Kredit, 0.00 as Avans, 0.00 as Porudzba, K.InvoiceFiskType, K.OtpremnicaRacun, '' as TekstPre, '' as TekstPosle " +
            "FROM Izlaz0 AS K LEFT OUTER JOIN Partneri AS P ON K.Partner = P.Partner INNER JOIN     ArtikliFP AS a RIGHT OUTER JOIN     Izlaz AS kst ON a.Sifra = kst.Sifra ON K.Broj = kst.Broj LEFT OUTER JOIN     Tarife AS t ON a.Tarifa = t.Tarifa";

        /// <summary>
        /// Rows with zero stock are left out, while negative stock is kept. The k.Nivo = 4
        /// condition sits in the WHERE clause, so only articles whose category exists and is at
        /// level 4 come back. Rows are ordered by article Sifra.
        /// </summary>
        public const string LAGER_MP = "Select a.*, a.SifraKodDobavljaca as Sku, s.Zalihe, s.Cena, s.Objekat, k.Ime as KategorijaIme from Artikli a Inner Join Stanje s on a.Sifra = s.Sifra left join Kategorije k on a.Kategorija = k.Kategorija Where s.Objekat = @obj and s.Zalihe <> 0 and k.Nivo = 4 Order by a.Sifra";

    }


}
