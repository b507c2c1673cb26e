using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Dld.Util;
using ZaltaRio.FP.Best;
using log4net;
using String = System.String;
using Math = System.Math;
using Int32 = System.Int32;
using Double = System.Double;
using System.Windows.Forms;

namespace ZaltaRio.FP {
    public class KasaBest : IKasa {
        static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Komande za Best-POS

        public const string TOFP = @"c:\HCP\TO_FP\";
        public const string FROMFP = @"c:\HCP\FROM_FP\";
        public const string KOMANDE_LOK = @"c:\HCP\KOMANDE\";

        #endregion Komande za Best-POS

        //---------------------------------------

        /// <summary>
        /// Pauza preko Komunikacionog porta sa fiskalnom trakom (ms)
        /// </summary>
        public int Pauza_ms {
            get { return 0; }
            set { }
        }

        #region Realizacija interfejsa IKasa

        // PORUKE prema fiskalnom blok
        public event Kasa.PorukaEventHandler Poruka;
        protected virtual void OnPoruka(String sporuka) {
            Kasa.PorukaEventHandler handler = Poruka;
            if (handler != null) handler(sporuka);
        }

        public event Kasa.StatusEventHandler Status;
        public event KasaEventHandler KasaProgress;

        bool _isOpen;
        StatusFiskTrans _statusFiskTrans;
        short _zakljucenje;
        StatusBits _statusFp;
        #endregion Realizacija interfejsa IKasa

        /// <summary>
        /// Broj tekuće fiskalne transakcije
        /// </summary>
        string _dokument = "0000";

        /// <summary>
        /// Odgovor poslednje komande
        /// </summary>
        string _posOdgovor = " ";

        /// <summary>
        /// Poslednji indentifikovan aktuelni status štampača kao svih bitova u stringu
        /// Inicijalna vrednost postavljena na sve bitove uključene.
        /// </summary>
        string _statusFpStr = "111111";

        /// <summary>
        /// Status operatera da li je prjavljen ili ne
        /// </summary>
        bool _operaterPrijavljen;

        readonly string _fpVerzijaBiosa = String.Empty;
        string _fpSerijskiBroj = String.Empty;
        string _fpFmBroj = String.Empty;

        string _pib;

        DateTime _datumVreme = DateTime.Now;
        SubTotal _medjuZbir;

        public KasaBest() {
            _statusFiskTrans = new StatusFiskTrans();
            _statusFp = new StatusBits();

            // All folders used to exchange command files are created up front, so later writes
            // into TO_FP, FROM_FP and KOMANDE never fail because a folder is missing.
            if (!Directory.Exists(@"C:\HCP"))
                Directory.CreateDirectory(@"C:\HCP");
            if (!Directory.Exists(TOFP))
                Directory.CreateDirectory(TOFP);
            if (!Directory.Exists(FROMFP))
                Directory.CreateDirectory(FROMFP);
            if (!Directory.Exists(KOMANDE_LOK))
                Directory.CreateDirectory(KOMANDE_LOK);
            if (!Directory.Exists(KOMANDE_LOK + "Greske"))
                Directory.CreateDirectory(KOMANDE_LOK + "Greske");

        }

        // Verzija biosa
        public string FP_VerzijaBiosa {
            get { return _fpVerzijaBiosa; }
        }

        // Serijski broj
        public string FP_SerijskiBroj {
            get { return _fpSerijskiBroj; }
        }

        /// <summary>
        /// FM broj
        /// </summary>
        public string FP_FMBroj {
            get { return _fpFmBroj; }
        }

        // Status fiskalnog računa
        public StatusBits StatusFP {
            get {
                // Each read builds a fresh status with these four flags set and raises Status with
                // the string "111111". The device itself is not queried.
                _statusFp = new StatusBits {
                    ProgramiraniJeSerBrojFM = true,
                    ZadateSuPoreskeStope = true,
                    StampacJeUFiskalnomRadu = true,
                    FiskalnaMemorijaFormatirana = true
                };

                string statusStr = "111111";

                if(Status != null) Status(_statusFp, statusStr);

                return _statusFp;
            }
        }

        /// <summary>
        /// string poslednji status kao string iz odgovora
        /// </summary>
        public String StatusFpStr {
            get {
                return _statusFpStr;
            }
        }

        /// <summary>
        /// Odgovor poslednje komande u stampacu
        /// </summary>
        public string PosOdgovor {
            get { return _posOdgovor; }
        }

        /// <summary>
        /// Fiskalni štampač da li je operaterPrijavljen
        /// </summary>
        public bool OperaterPrijavljen {
            get { return _operaterPrijavljen; }
        }

        /// <summary>
        /// Da li je otovren fiskalni račun
        /// </summary>
        public bool FiskalniOtvoren {
            get { return false; }
        }

        /// <summary>
        /// Da li je došlo do greške fiskalne memorije
        /// </summary>
        public bool GreskaFiskalneMemorije {
            get { return false; }
        }

        /// <summary>
        /// Da li je ispravna komunikacija sa FP
        /// </summary>
        public bool PosGStatusKomunikacije {
            get { return false; }
        } // statusKomunikacije

        /// <summary>
        /// Odgovor poslednje komande
        /// </summary>
        public string FP_PosOdgovor {
            get { return PosOdgovor; }
        }

        /// <summary>
        /// Konvertovan status u stampacu na svaki bit posebno u stringu
        /// </summary>
        public String PosStatus {
            get { return StatusFpStr; }
        }

        /// <summary>
        /// Fiskalni štampač da li ima malo papira
        /// </summary>
        public bool Malopapira {
            get { return false; }
        }

        /// <summary>
        /// Status papira na fiskalnom štampaču
        /// </summary>
        public bool StatusPapira {
            get { return false; }
        }

        public bool NemaPapira {
            get { return false; }
        }

        // Zaključuje račun i vraća iznos, 0-success i negativan iznos
        public int ZatvoriRacunSaPlacanjem(double dIznos, ref Placanje tPlacanje) {
            return ZatvoriRacunSaPlacanjem(dIznos, ref tPlacanje, 0, "", "");
        }

        /// <summary>
        /// Zaključuje račun i vraća iznos, 0-success i negativan iznos
        /// </summary>
        /// <param name="dIznos"></param>
        /// <param name="tPlacanje"></param>
        /// <param name="dPopust"> </param>
        /// <param name="tekst1"> </param>
        /// <param name="tekst2"> </param>
        /// <returns></returns>
        public int ZatvoriRacunSaPlacanjem(double dIznos, ref Placanje tPlacanje, double dPopust, String tekst1, String tekst2) {
            return 0;
        }

        #region Artikli

        /// <summary>
        /// Unosi nov artikal
        /// </summary>
        /// <param name="sPlu"></param>
        /// <param name="sNaziv"></param>
        /// <param name="sTarifa"></param>
        /// <param name="dCena"></param>
        /// <param name="dZaliha"></param>
        /// <returns></returns>
        public int DodajArtikal(string sPlu, string sNaziv, string sTarifa, double dCena, double dZaliha) {
            PLU plu = new PLU();
            // ReSharper disable once UnusedVariable
            int prc = Convert.ToInt32(sPlu);
            sTarifa = Artikal.TarifaToVat(sTarifa);
            sNaziv = NazivKasa(sNaziv);
            // The price and both stock fields are written with a point as decimal separator and
            // two decimals, for example 5 becomes "5.00". The result of sending is ignored, and 0
            // is always returned.
            plu.DATA.AddDATARow(sPlu, sTarifa, "0", "1", sNaziv, dCena.ToString("0.00", CultureInfo.InvariantCulture),
                    dZaliha.ToString("0.00", CultureInfo.InvariantCulture), dZaliha.ToString("0.00", CultureInfo.InvariantCulture));

            Cmd cmd = new Cmd();
            // ReSharper disable once UnusedVariable
            bool pok = cmd.PosaljiPlu(plu);
            return 0;
        }

        #endregion Artikli


        public int OtvoriRacun(String opCode) {
            return 0;
        }

        public int OtvoriRacun(String opCode, String opPwd) {
            return 0;
        }

        public int OtvoriRacun(String opCode, String opPwd, String tillNmb) {
            return 0;
        }

        /// <summary>
        /// Vraća u klasi Artikal informaciju o artiklu na osnovu zadatog plu-a
        /// </summary>
        /// <param name="iPlu"></param>
        /// <returns></returns>
        public Artikal ArtikalInfo(int iPlu) {
            return OArtiklu(iPlu.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Vraća u klasi Artikal informaciju o artiklu na osnovu zadatog plu-a
        /// </summary>
        /// <param name="sPlu"></param>
        /// <returns></returns>
        public Artikal ArtikalInfo(string sPlu) {
            return OArtiklu(sPlu);
        }

        /// <summary>
        /// Vrši stornoR, ili otkazuje štampanje računa
        /// </summary>
        /// <returns></returns>
        public int StornoRacuna()
        {
            Cmd cmd = new Cmd();
            return cmd.Izvrsi(Cmd.KomandaHcp.STORNO_RECEIPT) ? 0 : 1;
        }

        public int OtvaranjeLadice() {
            Cmd cmd = new Cmd();
            return cmd.Izvrsi(Cmd.KomandaHcp.OPEN_DRAWER) ? 0 : 1;
        }


        /// <summary>
        /// Ispisuje izveštaj o definisanim artiklima
        /// </summary>
        /// <param name="tipispisa">Postavljeni parametar "Detaljni" ili "Zbirni" štampa zbirni ili detaljni izveštaj</param>
        /// <returns></returns>
        public int IspisSvihArtikala(string tipispisa) {
            Cmd cmd = new Cmd();
            return cmd.Izvrsi(Cmd.KomandaHcp.PRINT_PLU_BASE) ? 0 : 1;
        }


        public int IspisPeriodicnogIzvjestaja(DateTime DatumOD, DateTime DatumDO) {
            return 0;
        }

        public int ProdajaPoDatumuDetaljni() {
            return 0;
        }
        public int ProdajaPoBrojuDetaljni() {
            return 0;
        }
        public int ProdajaPoBrojuDetaljni1(Int32 lBrOd) {
            return 0;
        }
        public int ProdajaPoDatumuZbirni() {
            return 0;
        }
        public int ProdajaPoBrojuZbirni() {
            return 0;
        }
        public int CashShiftReport(String sKasir) {
            return 0;
        }

        public int X_Izvjestaj(string opt) {
            Cmd cmd = new Cmd();
            return cmd.Izvrsi(Cmd.KomandaHcp.X_REPORT) ? 0 : 1;
        }

        public DnevniIzvestaj Z_Izvjestaj() {
            // Totals are read before the Z report runs, so the returned report describes the day
            // being closed. It is returned the same way whether or not the later steps succeed.
            DnevniIzvestaj izv = InfoOZakljucenju();
            Cmd cmd = new Cmd();
            log.Info("Z_REPORT start");
            if (cmd.Izvrsi(Cmd.KomandaHcp.Z_REPORT)) {
                    PareUDanu pdd = new PareUDanu();
                    // A new day record with the next closure number and the receipt counter reset
                    // is saved as soon as Z_REPORT succeeds, whatever the journal steps return.
                    // The saved Zakljucenje must hold an integer string, or int.Parse throws.
                    pdd.Zakljucenje = (int.Parse(PareUDanu.FromXml().Zakljucenje) + 1).ToString(CultureInfo.InvariantCulture);
                    pdd.Broj = 0;
                    pdd.ToXml();
                log.Info("JURNAL_READ start");
                if (cmd.Izvrsi(Cmd.KomandaHcp.JOURNAL_READ)) {
                    log.Info("JURNAL_READ kraj, početak JOURNAL_DELETE");
                    // The journal is deleted only after it has been read successfully. The result
                    // of the delete is not checked.
                    cmd.Izvrsi(Cmd.KomandaHcp.JOURNAL_DELETE);
                    log.Info("JURNAL_DELETE KRAJ");
                    return izv;
                } else {
                    log.Info("JURNAL_READ neispravan");
                    return izv;
                }
            } else {
                log.Info("Z_REPORT neispravan");
                return izv;
            }
        }

        public DnevniIzvestaj ZakljucenjeDana() {
            return Z_Izvjestaj();
        }

        public DnevniIzvestaj ZakljucenjeDana(bool BrisiOperater, bool BrisiArtikle) {
            return Z_Izvjestaj();
        }

        public Depozit UnosGotovine() {
            Depozit dep = new Depozit();
            PareUDanu pareUDanu = PareUDanu.FromXml();
            FormUnosGotovine sfrm = new FormUnosGotovine();
            double iznos = sfrm.DepozitPlus(0);
            // Zero and negative amounts send nothing. The saved day record is updated only after
            // the printer accepts CASH_IN.
            if (iznos > 0) {
                if (new Cmd().Depozit(Cmd.KomandaHcp.CASH_IN, iznos)) {
                    dep.Ulaz += iznos;
                    dep.CashIn += iznos;
                    dep.CashSum = dep.CashIn - dep.CashOut;
                    pareUDanu.Depozit += (decimal)iznos;
                    pareUDanu.ToXml();
                }
            }
            return dep;
        }

        /// <summary>
        /// Unosi se novac u kasu - operacija Depozit(CASH_IN)
        /// </summary>
        /// <param name="dIznos"></param>
        /// <returns></returns>
        public Depozit UnosGotovine(double dIznos) {
            Depozit dep = new Depozit();
            PareUDanu pareUDanu = PareUDanu.FromXml();
            // The deposit saved so far today is added to the returned figures first, so the result
            // shows the day's cumulative cash-in, not just this amount.
            dep.Ulaz += (double)pareUDanu.Depozit;
            dep.CashIn += (double)pareUDanu.Depozit;
            dep.CashSum = dep.CashIn - dep.CashOut;
            double iznos = dIznos;
            if (iznos > 0) {
                if (new Cmd().Depozit(Cmd.KomandaHcp.CASH_IN, iznos)) {
                    dep.Ulaz += iznos;
                    dep.CashIn += iznos;
                    dep.CashSum = dep.CashIn - dep.CashOut;
                    pareUDanu.Depozit += (decimal)iznos;
                    pareUDanu.ToXml();
                }
            }
            return dep;
        }

        public Depozit IznosGotovine() {
            PareUDanu pareUDanu = PareUDanu.FromXml();
            Depozit dep = new Depozit();
            FormUnosGotovine sfrm = new FormUnosGotovine();
            double iznos = sfrm.DepozitMinus();
            if (iznos > 0) {
                if (new Cmd().Depozit(Cmd.KomandaHcp.CASH_OUT, iznos)) {
                    dep.Izlaz = iznos;
                    pareUDanu.Depozit -= (decimal)iznos;
                    pareUDanu.ToXml();
                    dep.CashSum = iznos;
                    // This line overwrites the value set on the line above. CashIn and CashOut are
                    // never set in this method, so CashSum is whatever a new Depozit gives for
                    // CashIn − CashOut.
                    dep.CashSum = dep.CashIn - dep.CashOut;
                }
            }
            return dep;
        }

        /// <summary>
        /// Isplaćuje se novac iz kase - operacija Depozit(CASH_OUT)
        /// </summary>
        /// <param name="dIznos"></param>
        /// <returns></returns>
        public Depozit IznosGotovine(double dIznos) {
            Depozit dep = new Depozit();
            PareUDanu pareUDanu = PareUDanu.FromXml();
            double iznos = dIznos;
            if (iznos > 0) {
                // Like the parameterless overload, this one lowers the saved day
                // deposit.
                if (new Cmd().Depozit(Cmd.KomandaHcp.CASH_OUT, iznos)) {
                    dep.Izlaz = iznos;
                    pareUDanu.Depozit -= (decimal)iznos;
                    pareUDanu.ToXml();
                }
            }
            return dep;
        }

        /// <summary>
        /// Proteže papir na štampaču
        /// </summary>
        /// <param name="iLinija"></param>
        /// <param name="opt"></param>
        /// <returns></returns>
        public int Feed(Int32 iLinija, String opt) {
            Cmd cmd = new Cmd();
            cmd.Izvrsi(Cmd.KomandaHcp.ROLL_PAPER);
            return 0;
        }


        public int PomeriPapir(Int32 iLinija) {
            return Feed(1, "");
        }

        /// <summary>
        /// Podešavanje datuma i vremena na štampaču
        /// </summary>
        /// <param name="Godina"></param>
        /// <param name="Mesec"></param>
        /// <param name="Datum"></param>
        /// <param name="Sati"></param>
        /// <param name="Minuta"></param>
        /// <param name="Sekundi"></param>
        /// <returns></returns>
        public int PostaviSat(int Godina, int Mesec, int Datum, int Sati, int Minuta, int Sekundi) {
            return 0;
        }

        /// <summary>
        /// Datum u PC podešava na vreme iz fiskalne memorije
        /// </summary>
        /// <returns></returns>
        public int SinhronizujSat() {
            return 0;
        }

        public int Beep() {
            Cmd cmd = new Cmd();
            cmd.Izvrsi(Cmd.KomandaHcp.BEEP);
            return 0;
        }

        /// <summary>
        /// Postavlja header koji sluzi u svrhu idetifikacije kase.
        /// </summary>
        /// <param name="sTekst"></param>
        /// <param name="sRed"></param>
        /// <param name="bProcitaj"></param>
        /// <returns></returns>
        public string PostaviHeader(string sTekst, string sRed = "", bool bProcitaj = false) {
            return "";
        }


        /// <summary>
        /// Vraća datum i vreme očitano sa štampača komandom DEVICE_STATE
        /// </summary>
        /// <returns></returns>
        public DateTime ZahtjevZaSatom() {
            SpremiPort1();
            return _datumVreme;
        }


        #region Opšte funkcije za fiskalni štampač

        /// <summary>
        /// Sređuje naziv za fiskalni štampač: zamenjuje naša slova i nedozvoljene znake i svodi naziv na 30 ASCII znakova
        /// </summary>
        /// <returns></returns>
        public string NazivKasa(string naziv) {
            // metar and kasa are parallel arrays and must keep the same length and order. Each
            // character in metar is replaced by the entry at the same index in kasa; for example,
            // "Đ" becomes "Dj".
            string[] metar = { "Š", "Đ", "Č", "Ć", "Ž", ",","š","đ","č","ć","ž","?","'","\"" };
            string[] kasa = { "S", "Dj", "C", "C", "Z", " ","s","dj","c","c","z"," ","","" };
            for(int i = 0; i < metar.Length; i++) {
                naziv = naziv.Replace(metar[i], kasa[i]);
            }
            // Konvertuje srpski u default format i iz default u ASCII
            byte[] defaultBytes = System.Text.Encoding.Default.GetBytes(naziv);
            // After the conversion to ASCII, any character with no ASCII form becomes '?'. The
            // Replace below turns those into spaces.
            byte[] asciiBytes = System.Text.Encoding.Convert(System.Text.Encoding.Default, System.Text.Encoding.ASCII, defaultBytes);
            naziv = System.Text.Encoding.Default.GetString(asciiBytes);
            // The result is always exactly 30 characters: short names are padded with spaces and
            // long ones are cut.
            return naziv.Replace('?',' ').PadRight(30).Substring(0,30);
        }

        /// <summary>
        /// Genepríše poruku greške fiskalnog štampača
        /// </summary>
        /// <param name="ErrCode"></param>
        /// <returns></returns>
        public string OpisGreske(int ErrCode) {
            return "";
        }


        /// <summary>
        /// Vraća da li je nestalo papira
        /// </summary>
        /// <returns></returns>
        public bool IsPaperOut() {
            return false;
        }

        /// <summary>
        /// Vraća da li je malo papira
        /// </summary>
        /// <returns></returns>
        public bool IsMaloPapira() {
            return false;
        }

        /// <summary>
        /// Za Best POS komanda PC PRINTER
        /// </summary>
        /// <returns></returns>
        public bool IsOpen() {
            return _isOpen;
        }

        /// <summary>
        /// Za Best POS komanda PC PRINTER
        /// </summary>
        /// <returns></returns>
        public bool IsOnLine() {
            return IsOpen();
        }

        /// <summary>
        /// Označava komunikacioni port kao zatvoren.
        /// </summary>
        public void ZatvoriPort1() {
            _isOpen = false;
        }

        /// <summary>
        /// BrisiDisplej
        /// </summary>
        /// <returns></returns>
        public int BrisiDisplej() {
            Cmd cmd = new Cmd();
            cmd.Displej("", "");
            return 0;
        }

        /// <summary>
        /// Ispisuje tekst u donjoj liniji na LCD displeju
        /// </summary>
        /// <param name="tekst"></param>
        /// <returns></returns>
        public int DisplejDole(string tekst) {
            Cmd cmd = new Cmd();
            cmd.Displej("", tekst);
            return 0;
        }

        /// <summary>
        /// Ispisuje tekst u gornjoj liniji na LCD displeju
        /// </summary>
        /// <param name="tekst"></param>
        /// <returns></returns>
        public int DisplejGore(string tekst) {
            Cmd cmd = new Cmd();
            cmd.Displej(tekst, "");
            return 0;
        }

        public int DisplejVreme() {
            Cmd cmd = new Cmd();
            cmd.Displej("ZaltaRio", DateTime.Now.ToString("dd.MM.yy HH:mm"));
            return 0;
        }

        public int CeoDisplej(string tekst) {
            Cmd cmd = new Cmd();
            string gore, dole;
            // The upper line takes the first 16 characters. The lower line takes the next 16,
            // indented by 4 spaces, and any text past 32 characters is dropped. PadRight(60) keeps
            // Substring from throwing when the text is shorter than 32. A null tekst throws.
            if(tekst.Length > 16) {
                gore = tekst.Substring(0, 16);
                dole = "    "+tekst.PadRight(60).Substring(16,16).TrimEnd();
            } else {
                gore = tekst;
                dole = "";
            }
            cmd.Displej(gore, dole);
            return 0;
        }

        /// <summary>
        /// Stampa dijagnostiku na fiskalnom stampacu
        /// </summary>
        /// <returns></returns>
        public int StampajDijagnostiku() {
            return 0;
        }

        public int SeciPapir() {
            Cmd cmd = new Cmd();
            cmd.Izvrsi(Cmd.KomandaHcp.ROLL_PAPER);
            return 0;
        }

        public int DuplikatRacuna() {
            return 0;
        }

        public int PorStope(DateTime ODDatuma, DateTime DODatuma, String sOdgovor) {
            return 0;
        }

        #endregion Opšte funkcije za fiskalni štampač

        // Artikli
        #region "Artikli"



        /// <summary>
        /// Broj definisanih artikala.
        /// Broj definisanih artikala u Best POS.
        /// Za Best POS vraća broj artikala iz definicionog fajla articles.xml
        /// </summary>
        /// <returns>broj definisanih artikala</returns>
        public BrojArtikala ArtikliBrojDefinisanih() {
            // The count of article records is reported as BrojArt. MaxDuzina and MaxPLU are fixed
            // limits reported to callers.
            int najveci = ArtikliXml.FindAll().Count;
            return new BrojArtikala {BrojArt = najveci, MaxDuzina = 25, MaxPLU = 16000};
        }

        /// <summary>
        /// Vraća prvi artikal
        /// </summary>
        /// <returns></returns>
        public Artikal ArtikalFirst() {
            return ArtikliXml.First();
        }

        public Artikal ArtikalFirstProd() {
            return new Artikal();
        }

        /// <summary>
        /// Vraća sledeći artikal
        /// </summary>
        public Artikal ArtikalNext() {
            return ArtikliXml.Next();
        }

        public Artikal ArtikalNextProd() {
            return new Artikal();
        }


        public Int32 PromeniCenu(String sPLU, String sCena) {
            return 0;
        }

        public Int32 PromeniZalihe(String sPlu, String sKolicina) {
            return 0;
        }

        /// <summary>
        /// Stanje artikala
        /// </summary>
        /// <returns></returns>
        public Int32 ArtikliStanje() {
            return 0;
        }

        /// <summary>
        /// Vraća informacije o zadatom artiklu
        /// </summary>
        /// <param name="sPlu"></param>
        /// <returns></returns>
        public Artikal OArtiklu(String sPlu) {
            return ArtikliXml.FindOne(sPlu);
        }

        /// <summary>
        /// Definiše artikal na Best POS
        /// </summary>
        /// <param name="sPorStopa"> </param>
        /// <param name="sPlu"></param>
        /// <param name="sCena"></param>
        /// <param name="sNaziv"></param>
        /// <param name="sKolicina"></param>
        /// <returns></returns>
        public int ArtikalDefin(string sPorStopa, string sPlu, string sCena, string sNaziv, string sKolicina) {
            PLU plu = new PLU();
            sPorStopa = Artikal.TarifaToVat(sPorStopa);
            sNaziv = NazivKasa(sNaziv);
            // A zero quantity is replaced by 1.00, but only for the exact strings "0" and "0.00";
            // forms like "0.0" pass through unchanged. The call returns 1 on success and 0 on
            // failure.
            if(sKolicina.Equals("0") || sKolicina.Equals("0.00"))
                sKolicina = "1.00";
            ArtikliXml.Add(plu.DATA.AddDATARow(sPlu, sPorStopa, "0", "1", sNaziv, sCena, "1", sKolicina));
            Cmd cmd = new Cmd();
            return cmd.PosaljiPlu(plu) ? 1 : 0;
        }

        /// <summary>
        /// Prenosi definicije artikala u registar FP(Fiskalne Trake)
        /// </summary>
        /// <param name="artLista"></param>
        /// <returns></returns>
        public int ArtikalDefin(Artikal[] artLista) {
            PLU plu = new PLU();
            int ncnt = 0;
            foreach(var article in artLista) {
                // Articles with price 0 or less are skipped. Articles with stock 0 or less have
                // Zaliha set to 1 in the caller's array and are sent with that stock.
                if(article.Cena <= 0.0) {
                    continue;
                }
                if(article.Zaliha <= 0) {
                    article.Zaliha = 1;
                }

                string stopa = article.Vat;
                string naziv = NazivKasa(article.Naziv).TrimEnd();
                // plu starts empty in this method, so Find only returns a row when an earlier item
                // in artLista had the same Sifra. In that case the later item overwrites the
                // earlier row instead of adding a duplicate key.
                DataRow row = plu.DATA.Rows.Find(article.Sifra.ToString(CultureInfo.InvariantCulture));
                string lgr = article.Zaliha.ToString("0.00", CultureInfo.InvariantCulture);
                string prc = article.Cena.ToString("0.00", CultureInfo.InvariantCulture);
                string amn = "1";

                if(row != null) {
                    PLU.DATARow currRow = (PLU.DATARow) row;
                    currRow.BeginEdit();
                    currRow.DSC = naziv;
                    currRow.DEP = "1";
                    currRow.MES = article.JmBest;
                    currRow.PRC = prc;
                    currRow.VAT = stopa;
                    currRow.AMN = amn;
                    currRow.LGR = lgr;
                    currRow.EndEdit();
                } else {
                    plu.DATA.AddDATARow(article.Sifra.ToString(CultureInfo.InvariantCulture),
                        stopa, article.JmBest, "1", naziv, prc, amn, lgr);
                }
                ncnt++;
            }

            Cmd cmd = new Cmd();
            // The local article file is updated only when the host accepts the batch. The return
            // value counts the articles sent, not the number in artLista.
            if(cmd.PosaljiPlu(plu)) {
                ArtikliXml.AddAll(artLista);
                return ncnt;
            }
            // Returns 0 both on failure and when every article was skipped.
            return 0;
        }

        public Int32 ArtikalBrisi(String sPlu, String sDoPlua) {
            // The arguments are ignored. This always deletes all articles.
            return ArtikalBrisi("0", "999999", true);
        }

        /// <summary>
        /// Briše artikal ili grupu artikala
        /// </summary>
        /// <param name="sPlu"></param>
        /// <param name="sDoPlua"></param>
        /// <param name="bBrisiSveArtikle"></param>
        /// <returns></returns>
        public Int32 ArtikalBrisi(String sPlu, String sDoPlua, Boolean bBrisiSveArtikle) {
            Cmd cmd = new Cmd();
            // The local article list is reset before the device command runs, even if the command
            // then fails. The file is deleted only on success.
            ArtikliXml.Reset();
            if(cmd.Izvrsi(Cmd.KomandaHcp.DELETE_ALL_PLU)) {
                // brisanje fajla sa artiklima
                File.Delete(@"c:\HCP\FROM_FP\articles.xml");
            }
            return 0;
        }


        #endregion "Artikli"

        #region "Fisk.Komande"


        public Int32 PIBZadaj(String sPib) {
            return 0;
        }

        public Int32 ZadajVreme(DateTime dDatum) {
            return 0;
        }

        public Int32 PostaviOperatera(String sCode, String sPwd, String sName) {
            return 0;
        }

        public Int32 NulirajOperatera(String sCode, String sPwd) {
            return 0;
        }

        public Int32 PromeniLozinku(String sCode, String sOldPwd, String sNewPwd) {
            return 0;
        }


        public int ProdanoUDanu(string Tip) {
            return 0;
        }

        public int PerFiskalni(DateTime ODDatuma, DateTime DODatuma) {
            return 0;
        }

        /// <summary>
        /// Ispisuje izveštaj za prodaju po operaterima
        /// </summary>
        /// <returns></returns>
        public int IzvestajPoOperaterima() {
            return 0;
        }

        #endregion "Fisk.Komande"

        #region "Fisk.Info"

        public ZadnjiDnevni ZadnjiDnevniIzvestaj() {
            DnevniIzvestaj izvestaj = InfoOZakljucenju();
            return new ZadnjiDnevni { Closure = izvestaj.Closure, Datum = izvestaj.Datum, Porez = izvestaj.Porez, Total = izvestaj.Total };
        }

        // Daje informacije o prodaji po poreskim stopama od prethodnog dnevnog izvestaja
        public PoreziUDanu Porezi_u_danu() {
            return new PoreziUDanu();
        }

        public NaplateUDanu Naplate_u_danu() {
            return new NaplateUDanu();
        }

        public JosDnevnih Jos_dnevnih() {
            return new JosDnevnih();
        }

        // Daje informacije o statusu štampača
        public StatusBits Uzmi_status() {
            return StatusFP;
        }

        // Daje informacije o transakciji koja je u toku
        public StatusFiskTrans Status_fisk_transakcije() {
            return _statusFiskTrans;
        }

        // Daje informacije o poslednjoj grešci
        public DiagInform Diag_Inform() {
            return new DiagInform();
        }

        /// <summary>
        /// Ponovo inicijalizuje štampač da ostane u PC-PRINTER modu.
        /// Pošto je za PC-PRINTER inicijalizacija zbog čitanja postavki fiskevice završena u
        /// konstruktoru klase, to ovde nema šta pa novo da se inicijalizuje
        /// </summary>
        public void PoreskeStopePostavi() {
        }

        /// <summary>
        /// Reinicijalizuje štampač iz PC-PRINTER modu i cita poreske stope.
        /// Pošto je za PC-PRINTER inicijalizacija zbog čitanja postavki fiskevice završena u
        /// konstruktoru klase, to ovde nema šta pa novo da se inicijalizuje
        /// </summary>
        public bool PostaviStope(TrenPorez clsNoveStope) {
            return false;
        }

        /// <summary>
        /// Konvertuje string u double
        /// </summary>
        /// <param name="sIznos"></param>
        /// <returns></returns>
        public static double StrToDouble(String sIznos) {
            double chouseholds = 0.0;
            // NumberStyles.Any with the invariant culture accepts a point as decimal separator as
            // well as thousands separators and currency signs. Text that cannot be parsed yields
            // 0, so a bad value and a real zero look the same.
            if(!Double.TryParse(sIznos, NumberStyles.Any, CultureInfo.InvariantCulture, out chouseholds)) {
                chouseholds = 0.0;
            }
            return chouseholds;
        }

        /// <summary>
        /// Konvertuje string u float
        /// </summary>
        /// <param name="sIznos"></param>
        /// <returns></returns>
        public static float StrToSingle(String sIznos) {
            float chouseholds = 0;
            if(!Single.TryParse(sIznos, NumberStyles.Any, CultureInfo.InvariantCulture, out chouseholds)) {
                chouseholds = 0f;
            }
            return chouseholds;
        }

        /// <summary>
        /// Konvertuje string u int
        /// </summary>
        /// <param name="sIznos"></param>
        /// <returns></returns>
        public static int StrToInt(String sIznos) {
            int chouseholds = 0;
            if(!Int32.TryParse(sIznos, NumberStyles.Any, CultureInfo.InvariantCulture, out chouseholds)) {
                chouseholds = 0;
            }
            return chouseholds;
        }

        /// <summary>
        /// Vraća klasu u kojoj su info o tekućim poreskim stopama na fiskalnom štampaču
        /// </summary>
        /// <returns></returns>
        public TrenPorez TrenPorez() {
            TrenPorez trenporez = new TrenPorez();
            trenporez.Decimala = 1;
            // vats.xml is requested from the device only when it is missing, so rates stay cached
            // in the file until it is removed.
            if(!File.Exists(@"c:\HCP\FROM_FP\vats.xml")) {
                Cmd cmd = new Cmd();
                cmd.Izvrsi(Cmd.KomandaHcp.READ_VATS);
            }
            if(File.Exists(@"c:\HCP\FROM_FP\vats.xml")) {
                VATS vatsr = new VATS();
                vatsr.ReadXml(@"c:\HCP\FROM_FP\vats.xml");
                double[] postos = new double[8];
                // Only the first DATA row is read; an empty table throws. PS0–PS5 fill six of the
                // eight slots, and the last two stay 0.
                VATS.DATARow vrRow = vatsr.DATA[0];
                postos[0] = StrToDouble(vrRow.PS0);
                postos[1] = StrToDouble(vrRow.PS1);
                postos[2] = StrToDouble(vrRow.PS2);
                postos[3] = StrToDouble(vrRow.PS3);
                postos[4] = StrToDouble(vrRow.PS4);
                postos[5] = StrToDouble(vrRow.PS5);
                trenporez.SetPorez(postos, 0);
            } else {
                // If the device gives no vats.xml, these fixed rates are used.
                trenporez.SetPorez(new[] {17d, 7d, 17d, 0, 0, 0, 0, 0}, 0);
            }
            return trenporez;
        }

        // Vraća PIB definisan na štampaču
        public String PIBUzmi() {
            return _pib;
        }

        /// <summary>
        /// Sadrji aktuelne stavke tekućeg fiskalnog isječka
        /// </summary>
        /// <returns></returns>
        public TekuciIsecak TekuciBon() {
            return new TekuciIsecak();
        }

        // Daje info o prometu po kasirima
        public PareUDanu Pare_u_danu() {
            DnevniIzvestaj izvestaj = InfoOZakljucenju();
            PareUDanu pareUDanu = PareUDanu.FromXml();
            // This closure number is immediately overwritten whenever InfoOZakljucenju returns a
            // report. Since that method always returns a non-null object, the fields below are
            // always assigned, even with empty values.
            if(_zakljucenje > 0) {
                pareUDanu.Zakljucenje = _zakljucenje.ToString(CultureInfo.InvariantCulture);
            }
            if(izvestaj != null) {
                pareUDanu.Zakljucenje = izvestaj.Closure;
                pareUDanu.Kes = izvestaj.Gotovina;
                pareUDanu.Cek = izvestaj.Cek;
                pareUDanu.Kredit = izvestaj.Kartice;
                pareUDanu.Debit = izvestaj.Kredit;
            }
            pareUDanu.ToXml();
            return pareUDanu;
        }

        public string IzvestajKasira(string opCode) {
            return "";
        }

        public short GetZakljucenje() {
            Opcije.Zakljucenje = _zakljucenje;
            return _zakljucenje;
        }

        /// <summary>
        /// Vraća na osnovu Pare u danu štampan broj dokumenta u danu
        /// </summary>
        /// <returns></returns>
        public string ZadnjiDokument() {
            // "0000" means no document number has been read yet. The number is read once from the
            // day record and then kept for the life of this object.
            if(_dokument.Equals("0000")) {
                PareUDanu pareUDanu = Pare_u_danu();
                _dokument = pareUDanu.BrojSledecegRacuna;
            }
            return _dokument;
        }

        public enum PlacanjeEnum { Gotovina, Kartica, Cek, Virman, Kredit }
        public enum TarifePorezaBestEnum { TaxA, TaxB, TaxC, TaxD, TaxE, TaxF }
        /// <summary>
        /// Runs Z_STATE and reads z_state.xml. On command failure or an empty Z_STATE table, an
        /// empty report is returned; an empty table also raises Poruka.
        /// </summary>
        public DnevniIzvestaj InfoOZakljucenju() {
            DnevniIzvestaj izvestaj = new DnevniIzvestaj();
            Cmd cmd = new Cmd();
            if(cmd.Izvrsi(Cmd.KomandaHcp.Z_STATE)) {
                ZStates stats = new ZStates();
                stats.ReadXml(FROMFP + "z_state.xml");
                if(stats.Z_STATE.Rows.Count == 0) {
                    OnPoruka("Ne postoji dnevni izveštaj");
                    return izvestaj;
                }
                izvestaj.Closure = stats.Z_STATE[0].NO;
                // short.Parse throws on a non-numeric or out-of-range NO, and the exception
                // reaches the caller. The parsed value becomes the cached closure number that
                // GetZakljucenje and Pare_u_danu use.
                _zakljucenje = short.Parse(izvestaj.Closure);
                int index = 0;
                // PAY rows are matched to payment kinds by position only: row 0 is cash, 1 card, 2
                // cheque, 3 transfer, 4 credit. A sixth or later row gets an enum value with no
                // case and is ignored.
                foreach(ZStates.PAYRow r in stats.PAY) {
                    PlacanjeEnum placanje = (PlacanjeEnum)index;
                    // Amounts come in hundredths, so an AMOUNT of "12345" becomes 123.45. A
                    // non-numeric amount becomes 0 through StrToDouble.
                    double iznos = StrToDouble(r.AMOUNT) / 100;
                    switch(placanje) {
                        case PlacanjeEnum.Gotovina:
                            izvestaj.Gotovina = iznos;
                            break;
                        case PlacanjeEnum.Cek:
                            izvestaj.Cek = iznos;
                            break;
                        case PlacanjeEnum.Kartica:
                            izvestaj.Kartice = iznos;
                            break;
                        case PlacanjeEnum.Virman:
                            // Transfer payments are added into Cek, so Cek holds cheque plus
                            // transfer. This only holds while the cheque row comes before the
                            // transfer row.
                            izvestaj.Cek += iznos;
                            break;
                        case PlacanjeEnum.Kredit:
                            izvestaj.Kredit = iznos;
                            break;
                    }
                    index++;
                }
                index = 0;
                // TAX rows are also positional, from TaxA upward. Total adds up every row,
                // including a sixth (TaxF) and any later row that has no switch case, so Total can
                // be larger than the sum of the TaxA–TaxE fields.
                foreach(ZStates.TAXRow r in stats.TAX) {
                    TarifePorezaBestEnum tarifePorezaBest = (TarifePorezaBestEnum)index;
                    double iznos = StrToDouble(r.AMOUNT) / 100;
                    izvestaj.Total += iznos;
                    switch(tarifePorezaBest) {
                        case TarifePorezaBestEnum.TaxA:
                            izvestaj.Porez.TaxA = iznos;
                            break;
                        case TarifePorezaBestEnum.TaxB:
                            izvestaj.Porez.TaxB = iznos;
                            break;
                        case TarifePorezaBestEnum.TaxC:
                            izvestaj.Porez.TaxC = iznos;
                            break;
                        case TarifePorezaBestEnum.TaxD:
                            izvestaj.Porez.TaxD = iznos;
                            break;
                        case TarifePorezaBestEnum.TaxE:
                            izvestaj.Porez.TaxE = iznos;
                            break;
                    }
               
                    index++;
                }
                foreach(ZStates.NTAXRow r in stats.NTAX) {
                }
            }
            return izvestaj;
        }
        /// <summary>
        /// Otvara se nefiskalni racun.
        /// </summary>
        /// <returns></returns>
        public int OtvNefisk() {
            return 0;
        }

        /// <summary>
        /// Zatvara se nefiskalni racun
        /// </summary>
        /// <returns></returns>
        public int ZatvNefisk() {
            return 0;
        }

        /// <summary>
        /// Stampa se slobodni tekst kao nefiskalni tekst.
        /// </summary>
        /// <param name="tekst"></param>
        public void StampaSlobodnogTeksta(string tekst) {
        }

        /// <summary>
        /// Stampa se slobodni tekst u fiskalnom računu.
        /// </summary>
        /// <param name="tekst"></param>
        public void StampaSlobodnogFiskalnogTeksta(string tekst) {
        }

        /// <summary>
        /// Prodaju sa plu i kolicinom
        /// </summary>
        /// <param name="Plu"></param>
        /// <param name="kolicina"></param>
        /// <param name="Cena"> </param>
        /// <param name="Popust"> </param>
        /// <returns></returns>
        public int ProdajUzPrikaz(int Plu, decimal kolicina, decimal Cena, decimal Popust) {
            return 0;
        }
        public int ProdajUzPrikaz(string znak, string Plu, string kolicina, string Cena, string Popust, string diskontA, string Dodatak) {
            return 0;
        }

        /// <summary>
        /// Vraća poslednji MedjuZbir
        /// </summary>
        /// <returns></returns>
        public SubTotal MedjuZbir() {
            return _medjuZbir;
        }

        /// <summary>
        /// MedjuZbir sa tekstom '*Prikazi'
        /// </summary>
        /// <param name="sPrikazi"></param>
        /// <returns></returns>
        public SubTotal MedjuZbir(string sPrikazi) {
            return _medjuZbir;
        }

        /// <summary>
        /// MedjuZbir sa popustom
        /// </summary>
        /// <param name="sPrikazi"></param>
        /// <param name="sPopust"></param>
        /// <returns></returns>
        public SubTotal MedjuZbir(string sPrikazi, string sPopust) {
            return _medjuZbir;
        }

        public PodaciZaKasira PodaciZa_Kasira(string sOperater) {
            return new PodaciZaKasira();
        }


        /// <summary>
        /// Pauza u radu sa komunikacionim portom
        /// </summary>
        public void Pauza() {
        }

        /// <summary>
        /// Priprema vezu sa štampačem i čita njegovo stanje preko
        /// PC PRINTERa na komandi DEVICE_STATE
        /// </summary>
        /// <returns></returns>
        public bool SpremiPort() {
            // Once a DEVICE_STATE read has succeeded, _isOpen stays true and later calls return
            // here without re-reading the device. The serial number, PIB, closure number and clock
            // therefore stay at their first values until ZatvoriPort1 clears the flag.
            if(IsOnLine()) {
                return true;
            }
            Cmd cmd = new Cmd();
            bool ret = cmd.Izvrsi(Cmd.KomandaHcp.DEVICE_STATE);
            string fn = @"c:\HCP\FROM_FP\register_state.xml";
            if(File.Exists(fn)) {
                string pom = File.ReadAllText(fn);
                // The file's text is re-encoded as UTF-8 and every 0xEF and 0xBF byte is dropped,
                // which strips a byte order mark and any U+FFFD replacement characters before
                // LoadXml parses it. This also drops those bytes wherever they appear inside other
                // multi-byte characters, and the cleaned bytes are written back over the file.
                byte[] fileBytes = Encoding.UTF8.GetBytes(pom).Where(z => z != 0xef).Where(z => z != 0xbf).ToArray();
                File.WriteAllBytes(fn, fileBytes);
                string startupPath = Encoding.UTF8.GetString(fileBytes);
                System.Xml.XmlDocument oXmldoc = new System.Xml.XmlDocument();
                oXmldoc.LoadXml(startupPath);
                System.Xml.XmlNodeList oNodelist = oXmldoc.GetElementsByTagName("DEVICE_STATE");
                if(oNodelist.Count > 0) {
                    // A missing attribute throws NullReferenceException, and a bad TIME throws
                    // FormatException; both are swallowed. Fields assigned before the failing
                    // attribute keep their new values, the rest keep their old ones, and ret still
                    // reports success.
                    try {
                        _fpSerijskiBroj = oNodelist[0].Attributes["IBFM"].Value;
                        _pib = oNodelist[0].Attributes["PIB"].Value;
                        string iZakljucenje = oNodelist[0].Attributes["Z_NO"].Value;
                        _zakljucenje = (short)StrToInt(iZakljucenje);
                        string time = oNodelist[0].Attributes["TIME"].Value;
                        // TIME separates date and time with a comma, and the comma is turned into
                        // a space so DateTime.Parse can read it. The text is parsed with the
                        // current culture, so the date order must match the Windows regional
                        // settings.
                        _datumVreme = DateTime.Parse(time.Replace(",", " "), CultureInfo.CurrentCulture);
                    } catch(Exception) {
                    }
                } else {
                    // Only a file that parses but has no DEVICE_STATE element forces failure. If
                    // the file is absent, the result of the command itself is returned.
                    ret = false;
                }
            }
            // The open flag follows the last DEVICE_STATE attempt, and IsOpen and IsOnLine report
            // this value.
            _isOpen = ret;
            return ret;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool SpremiPort1() {
            return SpremiPort();
        }

        public void ZatvoriPort() {
        }

        // General functions
        public String KomandaFP(KodFp550 cmd) {
            return "";
        }

        public String KomandaFP(KodFp550 cmd, string PAR) {
            return "";
        }

        public String KomandaFP(KodFp550 cmd, string PAR, bool bVratiOdgovor) {
            return "";
        }

        public void PrikaziStatus() {
        }

        /// <summary>
        /// Vraća period za štampu na fiskalnom stampaču
        /// </summary>
        /// <param name="sOdDatuma"></param>
        /// <param name="sDoDatuma"></param>
        public void FormaPeriod(ref string sOdDatuma, ref string sDoDatuma) {
        }

        /// <summary>
        /// Vraća opseg brojeva fiskalnih računa za štampu na fiskalnom stampaču
        /// </summary>
        /// <param name="lOdBroja"></param>
        /// <param name="lDoBroja"></param>
        public void FormaBrojevi(ref int lOdBroja, ref int lDoBroja) {
        }

        public void Dispose() {
        }

        public void Dispose(bool disposing) {
        }
        /// <summary>
        /// Realizuje štampu fiskalnog bloka u fiskalnom RAČUNU preko Best POS
        /// Fiskalni račun se štampa 
        /// </summary>
        /// <param name="p"></param>
        /// <param name="kasaBlokFP"></param>
        /// <returns></returns>
        public bool ZatvoriRacunSaPlacanjem(double p, KasaBlokFP kasaBlokFP) {
            // The subtotal is taken before the duplicate check so it can be compared with the
            // subtotal taken after it. If the two differ by more than 0.01, ProveriDuplikate
            // changed the items, and the receipt is refused.
            _medjuZbir = kasaBlokFP.MedjuZbir();
            if(kasaBlokFP.ProveriDuplikate()) {
                SubTotal lza = kasaBlokFP.MedjuZbir();
                if(Math.Abs(_medjuZbir.Total - lza.Total) > 0.01) {
                    OnPoruka("Postoje duplikati u računu. Nije moguće štampati fiskalni blok!");
                    return false;
                }
            }
            // artikli se pre štampe računa definišu na Best POS
            if(!Opcije.OtvoriArtikalKodUnosaStavkeBest) {
                Artikal[] arts = kasaBlokFP.Stavke.Select(a =>
                                                          new Artikal {
                                                              Plu = a.Plu.ToString(CultureInfo.InvariantCulture),
                                                              Sifra = a.Sifra,
                                                              JM = a.JM,
                                                              Stopa = a.Tarifa,
                                                              Cena = (double)a.Cena,
                                                              Naziv = a.Naziv,
                                                              Zaliha = (double)a.Kolicina,
                                                              Vrednost = 0
                                                          }).ToArray();
                ArtikalDefin(arts);
            }
            RECEIPT rcp = new RECEIPT();
            var stek = rcp.DATA;
            foreach(StavkaFP a in kasaBlokFP.Stavke) {
                // Only positive, non-cancelled quantities go onto the receipt. Cancelled and zero
                // or negative lines are left out entirely.
                if(a.Kolicina > 0 && !a.Storno) {
                    // JM i tarifa iz Best POS
                    string jmbest = Artikal.JmToBest(a.JM);
                    string stopa = Artikal.TarifaToVat(a.Tarifa);
                    decimal dPopust = a.Popust;
                    // Format "0" rounds the discount to a whole number, so a 12.5 discount is sent
                    // as "13" (away from zero).
                    string sPopust = a.Popust.ToString("0", CultureInfo.InvariantCulture);
                    // Padding to 35 keeps Substring(0, 30) from throwing on short names. Names are
                    // cut to 30 characters and trailing spaces are removed. Discount fields are
                    // null when the discount is zero, which leaves those XML attributes out.
                    stek.AddDATARow(a.Sifra.ToString(CultureInfo.InvariantCulture), stopa, jmbest, "0", a.Naziv.PadRight(35).Substring(0, 30).TrimEnd(),
                        a.Cena.ToString("0.00", CultureInfo.InvariantCulture), a.Kolicina.ToString("0.000", CultureInfo.InvariantCulture),
                        dPopust != 0 ? sPopust : null, dPopust != 0 ? "true" : null, dPopust != 0 ? "" : null, null);
                }

            }

            // Each non-zero payment becomes its own row, with only the amount and the payment-kind
            // code set. The codes are PlacanjeEnum indices, the same order InfoOZakljucenju uses
            // when reading PAY rows.
            if(kasaBlokFP.Gotovina != 0) {
                stek.AddDATARow(null, null, null, null, null, null,
                    kasaBlokFP.Gotovina.ToString("0.00", CultureInfo.InvariantCulture), null, null, null, ((int)PlacanjeEnum.Gotovina).ToString(CultureInfo.InvariantCulture));
            }
            if(kasaBlokFP.Kartica != 0) {
                stek.AddDATARow(null, null, null, null, null, null,
                    kasaBlokFP.Kartica.ToString("0.00", CultureInfo.InvariantCulture), null, null, null, ((int)PlacanjeEnum.Kartica).ToString(CultureInfo.InvariantCulture));
            }
            // The Racun amount is sent as a transfer payment (Virman).
            if(kasaBlokFP.Racun != 0) {
                stek.AddDATARow(null, null, null, null, null, null,
                    kasaBlokFP.Racun.ToString("0.00", CultureInfo.InvariantCulture), null, null, null, ((int)PlacanjeEnum.Virman).ToString(CultureInfo.InvariantCulture));
            }
            if(kasaBlokFP.Kredit != 0) {
                stek.AddDATARow(null, null, null, null, null, null,
                    kasaBlokFP.Kredit.ToString("0.00", CultureInfo.InvariantCulture), null, null, null, ((int)PlacanjeEnum.Kredit).ToString(CultureInfo.InvariantCulture));
            }

            Cmd cmd = new Cmd();
            if(cmd.PosaljiRcp(rcp)) {
                // The saved totals are loaded, then the amounts of this receipt are added.
                PareUDanu pareUDanu = PareUDanu.FromXml();
                pareUDanu.Broj += 1;
                pareUDanu.Kes += (double)kasaBlokFP.Gotovina;
                pareUDanu.Cek += (double)kasaBlokFP.Racun;
                // The card amount is added into Kredit and the credit amount into Debit. This
                // matches the field mapping in Pare_u_danu, where Kartice goes to Kredit and
                // Kredit goes to Debit.
                pareUDanu.Kredit += (double)kasaBlokFP.Kartica;
                pareUDanu.Debit += (double)kasaBlokFP.Kredit;
                pareUDanu.ToXml();
                return true;
            }
            return false;
        }
        #endregion //Fisk.Info

        public String JurnalPrint(String komanda) {
            return null;
        }

        public String JurnalRead(String komanda) {
            return null;
        }

        /// <summary>
        /// Testira prodaju u BestPOS
        /// </summary>
        /// <returns></returns>
        public int ProdajaTest() {
            return 0;
        }

        public int ArtikalBrisi(string sPlu) {
            return 0;
        }
    }


}
