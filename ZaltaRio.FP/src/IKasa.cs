/*
 * Declares what a fiscal cash register offers the rest of the program. That covers opening and
 * closing receipts with payment, selling and defining items, daily and periodic reports, cash
 * entry, display text, paper, clock, operators, tax rates and raw device commands keyed by
 * KodFp550. Device state is read through properties and status-query methods, and is pushed to
 * listeners through the Poruka, Status and KasaProgress events. Many operations return an int,
 * while queries return result objects such as DnevniIzvestaj, Depozit or Artikal. The port is
 * handled explicitly through SpremiPort, SpremiPort1, ZatvoriPort, ZatvoriPort1 and Dispose.
 */
using System;

namespace ZaltaRio.FP
{
    /// <summary>
    /// IKasa does not inherit IDisposable even though it declares Dispose methods, so a using
    /// statement on an IKasa-typed variable will not compile and callers have to call Dispose
    /// themselves.
    /// </summary>
    public interface IKasa
    {
        /// <summary>
        /// Poruka and Status use delegate types nested in the Kasa class, while KasaProgress uses
        /// KasaEventHandler, whose arguments are a KasaCancelEventArgs.
        /// </summary>
        event Kasa.PorukaEventHandler Poruka;
        event Kasa.StatusEventHandler Status;
        event KasaEventHandler KasaProgress;

        string FP_VerzijaBiosa { get; }			//vraca verziju F.P. 
        string FP_SerijskiBroj { get; }			//vraca serijski broj F. P.
        string FP_FMBroj { get; }				//vraca broj fiskalne memorije
        StatusBits StatusFP { get; }			//Trenutno stanje F. P.
        string StatusFpStr { get; }				//Trenutno stanje F. P. u string-u
        string PosOdgovor { get; }
        bool OperaterPrijavljen { get; }
        bool FiskalniOtvoren { get; }
        bool GreskaFiskalneMemorije { get; }
        bool PosGStatusKomunikacije { get; }
        string FP_PosOdgovor { get; }
        string PosStatus { get; }
        /// <summary>
        /// Paper state is offered twice, as these properties and as the IsPaperOut and IsMaloPapira
        /// methods further down.
        /// </summary>
        bool Malopapira { get; }
        bool StatusPapira { get; }
        bool NemaPapira { get; }
        /// <summary>
        /// Pauza_ms is the only property here with a setter, so it is the one value callers can
        /// change through a property.
        /// </summary>
        int Pauza_ms { get; set; }

        #region public int X ZatvoriRacunSaParacanjem(double dIznos, ref Placanje tPlacanje)
        /// <summary>
        /// tPlacanje is passed by ref, so the implementation can replace the caller's Placanje
        /// variable as well as change the object it refers to; the argument has to be an assignable
        /// variable, not an expression.
        /// </summary>
        int ZatvoriRacunSaPlacanjem(double dIznos, ref Placanje tPlacanje);
        #endregion public int X ZatvoriRacunSaParacanjem(double dIznos, ref Placanje tPlacanje)

        #region public int ZatvoriRacunSaPlacanjem(Double dIznos, ref Placanje tPlacanje, Double dPopust, String tekst1, String tekst2)
        /// <summary>
        /// Extends the two-argument close with a discount and two text lines, with the same ref
        /// rule for tPlacanje.
        /// </summary>
        int ZatvoriRacunSaPlacanjem(double dIznos, ref Placanje tPlacanje, double dPopust, string tekst1, string tekst2);
        #endregion public int ZatvoriRacunSaPlacanjem(Double dIznos, ref Placanje tPlacanje, Double dPopust, String tekst1, String tekst2)

        #region public int X DodajArtikal(string tArtikal)
        /// <summary>
        /// Unlike ArtikalDefin, which takes every field as a string, price and stock are doubles
        /// here.
        /// </summary>
        int DodajArtikal(string sPlu, string sNaziv, string sTarifa, double dCena, double dZaliha);
        #endregion public int X DodajArtikal(string tArtikal)

        #region public int X OtvoriRacun(string opPwd)
        /// <summary>
        /// The three overloads add the operator password and then the till number to the operator
        /// code.
        /// </summary>
        int OtvoriRacun(string opCode);
        int OtvoriRacun(string opCode, string opPwd);
        int OtvoriRacun(string opCode, string opPwd, string tillNmb);
        #endregion public int X OtvoriRacun(string opPwd)

        #region public Artikal ArtikalInfo(Int32 iPlu)
        Artikal ArtikalInfo(int iPlu);
        Artikal ArtikalInfo(string sPlu);
        #endregion public Artikal ArtikalInfo(Int32 iPlu)

        #region public Int32 X StornoRacuna()
        int StornoRacuna();
        #endregion public Int32 X StornoRacuna()

        #region public Int32 X OtvaranjeLadice()
        int OtvaranjeLadice();
        #endregion public Int32 X OtvaranjeLadice()

        #region public Int32 X IspisSvihArtikala()
        int IspisSvihArtikala(string tipispisa);
        #endregion public Int32

        #region public Int32 X IspisPeriodicnogIzvjestaja(DateTime DatumOD, DateTime DatumDO)
        int IspisPeriodicnogIzvjestaja(DateTime DatumOD, DateTime DatumDO);
        #endregion public Int32

        /// <summary>
        /// Of these sales reports only ProdajaPoBrojuDetaljni1 takes an argument, lBrOd.
        /// </summary>
        int ProdajaPoDatumuDetaljni();
        int ProdajaPoBrojuDetaljni();
        int ProdajaPoBrojuDetaljni1(int lBrOd);
        int ProdajaPoDatumuZbirni();
        int ProdajaPoBrojuZbirni();

        #region public Int32 X IspisKasirovogPazara()
        int CashShiftReport(string sKasir);
        #endregion public Int32 X IspisKasirovogPazara()

        #region public Int32 X XIzvjestaj()
        int X_Izvjestaj(string opt);
        #endregion public Int32 X XIzvjestaj()

        #region public DnevniIzvestaj Z_Izvjestaj()
        /// <summary>
        /// Z_Izvjestaj returns a DnevniIzvestaj object rather than an int, as do both
        /// ZakljucenjeDana overloads and InfoOZakljucenju.
        /// </summary>
        DnevniIzvestaj Z_Izvjestaj();
        #endregion public DnevniIzvestaj Z_Izvjestaj()

        DnevniIzvestaj ZakljucenjeDana();
        /// <summary>
        /// BrisiOperater and BrisiArtikle are handed to the implementation; which values the
        /// parameterless overload uses is not fixed by this interface.
        /// </summary>
        DnevniIzvestaj ZakljucenjeDana(bool BrisiOperater, bool BrisiArtikle);
        /// <summary>
        /// Cash entry and cash amount each come in a form without an amount and one with a double
        /// amount, all returning a Depozit.
        /// </summary>
        Depozit UnosGotovine();
        Depozit UnosGotovine(double dIznos);
        Depozit IznosGotovine();
        Depozit IznosGotovine(double dIznos);
        #region public Int32 X Feed(Int32 iLinija, String opt)
        int Feed(int iLinija, string opt);
        #endregion public Int32 X Feed(Int32 iLinija, String opt)

        #region public Int32 X PomeriPapir(Int32 iLinija)
        int PomeriPapir(int iLinija);
        #endregion public Int32 X PomeriPapir(Int32 iLinija)

        #region public Int32 X PostaviSat(Int32 iSat)
        int PostaviSat(int Godina, int Mesec, int Datum, int Sati, int Minuta, int Sekundi);
        #endregion public Int32 X PostaviSat(Int32 iSat)

        #region public Int32 X SinhronizujSat()
        int SinhronizujSat();
        #endregion public Int32 X SinhronizujSat() 

        #region public Int32 X Beep()
        int Beep();
        #endregion public Int32 X Beep()

        /// <summary>
        /// The defaults for sRed and bProcitaj are compiled into callers that go through IKasa, so
        /// a different default declared in the implementing class only applies when it is called
        /// through the class type.
        /// </summary>
        string PostaviHeader(string sTekst, string sRed = "", bool bProcitaj = false);										//Upisuje Header na fiskalnoj memoriji
        DateTime ZahtjevZaSatom();															//Dohvatam vreme iz ECR-a
        string NazivKasa(string naziv);														//Vraca ime kase
        string OpisGreske(int ErrCode);														//Poruka stanja statusa
        bool IsPaperOut();																	//Da li je stvarno nestalo papira
        bool IsMaloPapira();																//Da li je malo papira
        bool IsOpen();
        bool IsOnLine();																	//Da li je KASA online
        void ZatvoriPort1();
        int BrisiDisplej();
        int DisplejDole(string tekst);
        int DisplejGore(string tekst);
        int DisplejVreme();
        int CeoDisplej(string tekst);
        int StampajDijagnostiku();
        int SeciPapir();
        int DuplikatRacuna();
        int PorStope(DateTime ODDatuma, DateTime DODatuma, string sOdgovor);
        BrojArtikala ArtikliBrojDefinisanih();
        /// <summary>
        /// ArtikalFirst, ArtikalNext and their Prod variants take no arguments, so stepping through
        /// items relies on a position kept inside the implementation.
        /// </summary>
        Artikal ArtikalFirst();
        Artikal ArtikalFirstProd();
        Artikal ArtikalNext();
        Artikal ArtikalNextProd();
        int PromeniCenu(string sPLU, string sCena);
        int PromeniZalihe(string sPlu, string sKolicina);
        int ArtikliStanje();
        Artikal OArtiklu(string sPlu);
        int ArtikalDefin(string sPorStopa, string sPlu, string sCena, string sNaziv, string sKolicina);
        /// <summary>
        /// This overload defines many items from an Artikal array in one call instead of one item
        /// from string fields.
        /// </summary>
        int ArtikalDefin(Artikal[] artLista);
        /// <summary>
        /// Three forms: one PLU, a range ending at sDoPlua, and the range form plus the
        /// bBrisiSveArtikle flag.
        /// </summary>
        int ArtikalBrisi(string sPlu);
        int ArtikalBrisi(string sPlu, string sDoPlua);
        int ArtikalBrisi(string sPlu, string sDoPlua, bool bBrisiSveArtikle);
        int PIBZadaj(string sPib);
        int ZadajVreme(DateTime dDatum);
        int PostaviOperatera(string sCode, string sPwd, string sName);
        int NulirajOperatera(string sCode, string sPwd);
        int PromeniLozinku(string sCode, string sOldPwd, string sNewPwd);
        int ProdanoUDanu(string Tip);
        int PerFiskalni(DateTime ODDatuma, DateTime DODatuma);
        int IzvestajPoOperaterima();
        ZadnjiDnevni ZadnjiDnevniIzvestaj();
        PoreziUDanu Porezi_u_danu();
        NaplateUDanu Naplate_u_danu();
        JosDnevnih Jos_dnevnih();
        StatusBits Uzmi_status();
        StatusFiskTrans Status_fisk_transakcije();
        DiagInform Diag_Inform();
        void PoreskeStopePostavi();
        bool PostaviStope(TrenPorez clsNoveStope);
        /// <summary>
        /// A method named TrenPorez returning the type TrenPorez is legal in C#; the name resolves
        /// to the method or the type by context, and its result is the same type PostaviStope
        /// accepts.
        /// </summary>
        TrenPorez TrenPorez();
        string PIBUzmi();
        TekuciIsecak TekuciBon();
        PareUDanu Pare_u_danu();
        string IzvestajKasira(string opCode);
        /// <summary>
        /// GetZakljucenje is the only member here that returns a short.
        /// </summary>
        short GetZakljucenje();
        string ZadnjiDokument();
        DnevniIzvestaj InfoOZakljucenju();
        int OtvNefisk();
        int ZatvNefisk();
        void StampaSlobodnogTeksta(string tekst);
        void StampaSlobodnogFiskalnogTeksta(String tekst);
        /// <summary>
        /// Funkcija za prodaju artikla pre Placanja
        /// </summary>
        /// <param name="Plu">PLU</param>
        /// <param name="kolicina">Kolicina</param>
        /// <param name="Cena">Cena PLUa</param>
        /// <param name="Popust">Popust artikla</param>
        int ProdajUzPrikaz(int Plu, decimal kolicina, decimal Cena, decimal Popust);
        /// <summary>
        /// The string form adds znak, diskontA and Dodatak and passes every value as text, whereas
        /// the decimal form passes only PLU, quantity, price and discount.
        /// </summary>
        int ProdajUzPrikaz(String znak, String Plu, String kolicina, String Cena,
                                        String Popust, String diskontA, String Dodatak);
        /// <summary>
        /// The overloads add sPrikazi and then sPopust, both as strings.
        /// </summary>
        SubTotal MedjuZbir();
        SubTotal MedjuZbir(string sPrikazi);
        SubTotal MedjuZbir(string sPrikazi, string sPopust);
        PodaciZaKasira PodaciZa_Kasira(string sOperater);
        void Pauza();
        bool SpremiPort();
        bool SpremiPort1();
        void ZatvoriPort();
        /// <summary>
        /// Sends a raw command chosen by a KodFp550 code; the overloads add a PAR parameter string
        /// and a bVratiOdgovor flag, and each returns a string.
        /// </summary>
        string KomandaFP(KodFp550 cmd);
        string KomandaFP(KodFp550 cmd, string PAR);
        string KomandaFP(KodFp550 cmd, string PAR, bool bVratiOdgovor);
        void PrikaziStatus();
        /// <summary>
        /// Both values come in by ref, so the implementation can read the caller's current period
        /// or number range and write new values back into the same variables.
        /// </summary>
        void FormaPeriod(ref string sOdDatuma, ref string sDoDatuma);
        void FormaBrojevi(ref int lOdBroja, ref int lDoBroja);
        /// <summary>
        /// The two Dispose overloads have the shape of the .NET dispose pattern, but both are
        /// public interface members, so callers can invoke Dispose(bool) directly.
        /// </summary>
        void Dispose();
        void Dispose(bool disposing);
        /// <summary>
        /// This close variant returns bool, unlike the int-returning overloads above, and takes a
        /// KasaBlokFP in place of a ref Placanje.
        /// </summary>
        bool ZatvoriRacunSaPlacanjem(double p, KasaBlokFP kasaBlokFP);
        string JurnalPrint(string komanda);
        string JurnalRead(string komanda);

    }
}
