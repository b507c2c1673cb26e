// Stand-in for the maker's Fiskalizacija.Models library, which is not available here: the two
// enums the program stores (as int columns) and reports on. Names that stand for the same code in
// the library's older and newer versions share one value.
namespace Fiskalizacija.Models
{
    /// <summary>Kind of a fiscal invoice; stored as KasaFP.InvoiceFiskType (int).</summary>
    public enum InvoiceFiskType
    {
        Normal = 0,
        NormalInvoice = 0,
        Correction = 1,
        AdvanceInvoice = 2,
        Kopija = 3,
        FinalInvoice = 4,
        TraineeInvoice = 5
    }

    /// <summary>Fiscal payment method, codes 0 to 10 as the reports walk them.</summary>
    public enum PaymentFiskMethodType
    {
        Gotovina = 0,
        Cash = 0,
        PlatnaKarticaKesh = 1,
        KarticaDebit = 1,
        Payment = 1,
        OstaleGotovinskeTransakcije = 2,
        OstalaGotovina = 2,
        UgovorBoraveku = 3,
        BiznisKarta = 3,
        Poravnanje = 4,
        Kredit = 4,
        Voucher = 4,
        Porudzbina = 5,
        Transfer = 5,
        Avans = 6,
        Advance = 6,
        OstaliBeskontaniInstrumenti = 7,
        Faktura = 7,
        BC = 7,
        Vaucer = 8,
        Bon = 8,
        Faktoring = 9,
        OstaloBeskontano = 10,
        Drugo = 10
    }
}
