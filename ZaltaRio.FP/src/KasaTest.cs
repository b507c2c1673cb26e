/*
 * Implements IKasa over a fiscal printer reached through command objects from GetCmd, with a
 * running day record kept in PareUDanu XML and an article list in ArtikliXml. Many members return
 * fixed values (0, "", false or a new empty object) and send nothing. Receipts flow through
 * ZatvoriRacunSaPlacanjem(double, KasaBlokFP): it checks subtotals, optionally redefines the
 * articles through ArtikalDefin, builds a RECEIPT and, if it is sent, adds the payments to the day
 * record. Z_Izvjestaj reads the closure state through InfoOZakljucenju, runs the Z report, starts
 * a new day record, and then reads and deletes the journal.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Linq;

using log4net;

using ZaltaRio.FP.Best;
using static ZaltaRio.FP.Best.Cmd;

namespace ZaltaRio.FP
{
	public class KasaTest : IKasa
	{
		/// <summary>
		/// The constructor makes sure these folders exist. The vats.xml and articles.xml paths used
		/// below are spelled out in full under the FROM_FP folder rather than built from FROMFP.
		/// </summary>
		public const string TOFP = @"c:\HCP\TO_FP\";
		public const string FROMFP = @"c:\HCP\FROM_FP\";
		public const string KOMANDE_LOK = @"c:\HCP\KOMANDE\";

        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The order of these members is relied on. InfoOZakljucenju maps the n-th PAY row to the
        /// n-th member, and receipt payment rows send the member's int value as the payment code
        /// (Gotovina 0, Kartica 1, Cek 2, Virman 3, Kredit 4). Reordering changes both mappings.
        /// </summary>
        public enum PlacanjeEnum
		{
			Gotovina,
			Kartica,
			Cek,
			Virman,
			Kredit
		}

		/// <summary>
		/// InfoOZakljucenju maps the n-th TAX row to the n-th member. TaxF and any later rows have
		/// no case there, so they only add to Total.
		/// </summary>
		public enum TarifePorezaBestEnum
		{
			TaxA, TaxB, TaxC, TaxD, TaxE, TaxF
		}

		private bool _isOpen;
		private StatusFiskTrans _statusFiskTrans;
		/// <summary>
		/// Set from the closure number each time InfoOZakljucenju succeeds. Read by GetZakljucenje
		/// and Pare_u_danu, and stays 0 until the first successful read.
		/// </summary>
		private short _zakljucenje;
		private StatusBits _statusFp;
		/// <summary>
		/// "0000" marks "not loaded yet" for ZadnjiDokument.
		/// </summary>
		private string _dokument = "0000";
		private bool _operaterPrijavljen;
		private readonly string _fpVerzijaBiosa = string.Empty;
		private string _fpSerijskiBroj = string.Empty;
		private string _fpFmBroj = string.Empty;
		private string _pib;
		private string _statusFpStr = "111111";
		private string _posOdgovor = " ";
		/// <summary>
		/// Holds the subtotal taken by the last call to ZatvoriRacunSaPlacanjem(double,
		/// KasaBlokFP). All three MedjuZbir overloads return it without recomputing.
		/// </summary>
		private SubTotal _medjuZbir;
		/// <summary>
		/// Assigned only here, so ZahtjevZaSatom reports the time this object was created, not the
		/// current time.
		/// </summary>
		private DateTime _datumVreme = DateTime.Now;

        public event Kasa.PorukaEventHandler Poruka;

        protected virtual void OnPoruka(string sporuka)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null reference.
            var handler = Poruka;
            if (handler != null) handler(sporuka);
        }

        public event Kasa.StatusEventHandler Status;
		public event KasaEventHandler KasaProgress;

		/// <summary>
		/// Directory.CreateDirectory also creates missing parent folders. The Greske subfolder
		/// lives under KOMANDE.
		/// </summary>
		public KasaTest()
		{
			_statusFiskTrans = new StatusFiskTrans();
			_statusFp = new StatusBits();
			if (!Directory.Exists(@"C:\HCP")) Directory.CreateDirectory(@"C:\HCP");
			if (!Directory.Exists(TOFP)) Directory.CreateDirectory(TOFP);
			if (!Directory.Exists(FROMFP)) Directory.CreateDirectory(FROMFP);
			if (!Directory.Exists(KOMANDE_LOK)) Directory.CreateDirectory(KOMANDE_LOK);
			if (!Directory.Exists(@"c:\HCP\KOMANDE\Greske")) Directory.CreateDirectory(@"c:\HCP\KOMANDE\Greske");
		}

		/// <summary>
		/// Each call builds a new command object. Methods that issue several commands in sequence,
		/// such as Z_Izvjestaj and ArtikalBrisi, keep one in a local.
		/// </summary>
		private ICmd GetCmd()
		{
			return new CmdTest();
		}

		public string FP_VerzijaBiosa
		{
			get { return _fpVerzijaBiosa; }
		}

		public string FP_SerijskiBroj
		{
			get { return _fpSerijskiBroj; }
		}

		public string FP_FMBroj
		{
			get { return _fpFmBroj; }
		}

		public StatusBits StatusFP
		{
			// Every read replaces _statusFp with a new object that has four flags set, and raises
			// Status with the literal "111111". Reading the property, including through
			// Uzmi_status, therefore always fires the event.
			get
			{
				_statusFp = new StatusBits();
				_statusFp.ProgramiraniJeSerBrojFM = true;
				_statusFp.ZadateSuPoreskeStope = true;
				_statusFp.StampacJeUFiskalnomRadu = true;
				_statusFp.FiskalnaMemorijaFormatirana = true;

				var status = "111111";
				if(Status != null) Status(_statusFp, status);
				return _statusFp;
			}
		}
		public string StatusFpStr
		{
			get { return _statusFpStr; }
		}

		public string PosOdgovor
		{
			get { return _posOdgovor; }
		}

		public bool OperaterPrijavljen
		{
			get { return _operaterPrijavljen; }
		}

		public bool FiskalniOtvoren
		{
			get { return false; }
		}

		public bool GreskaFiskalneMemorije
		{
			get { return false; }
		}

		public bool PosGStatusKomunikacije
		{
			get { return false; }
		}

		public string FP_PosOdgovor
		{
			get { return PosOdgovor; }
		}

		public string PosStatus
		{
			get { return StatusFpStr; }
		}

		public bool Malopapira
		{
			get { return false; }
		}

		public bool StatusPapira
		{
			get { return false; }
		}

		public bool NemaPapira
		{
			get { return false; }
		}

		public int Pauza_ms
		{
			get { return 0; }
			// Assignments are ignored and the getter always returns 0.
			set { }
		}

		/// <summary>
		/// Forwards with zero discount and empty texts. The full overload returns 0 without sending
		/// anything.
		/// </summary>
		public int ZatvoriRacunSaPlacanjem(double dIznos, ref Placanje tPlacanje)
		{
			return ZatvoriRacunSaPlacanjem(dIznos, ref tPlacanje, 0, "", "");
		}

		public int ZatvoriRacunSaPlacanjem(double dIznos, ref Placanje tPlacanje, double dPopust, string tekst1, string tekst2)
		{
			return 0;
		}

		/// <summary>
		/// sPlu must parse as an Int32: Convert.ToInt32 throws otherwise, before anything is sent.
		/// Price and stock are written with invariant "0.00", so 12.5 becomes "12.50". The method
		/// returns 0 whatever PosaljiPlu returns.
		/// </summary>
		public int DodajArtikal(string sPlu, string sNaziv, string sTarifa, double dCena, double dZaliha)
		{
			var plu = new PLU();
			var iSifra = System.Convert.ToInt32(sPlu);
			sTarifa = Artikal.TarifaToVat(sTarifa);
			sNaziv = NazivKasa(sNaziv);
			plu.DATA.AddDATARow(sPlu, sTarifa, "0", "1", sNaziv, dCena.ToString("0.00", CultureInfo.InvariantCulture),
				dZaliha.ToString("0.00", CultureInfo.InvariantCulture), dZaliha.ToString("0.00", CultureInfo.InvariantCulture));
			GetCmd().PosaljiPlu(plu);
			return 0;
		}

		public int OtvoriRacun(string opCode)
		{
			return 0;
		}

		public int OtvoriRacun(string opCode, string OpPwd)
		{
			return 0;
		}

		public int OtvoriRacun(string opCode, string OpPwd, string TillNmb)
		{
			return 0;
		}

		/// <summary>
		/// Both overloads look the article up in the local ArtikliXml list through OArtiklu, not on
		/// the printer.
		/// </summary>
		public Artikal ArtikalInfo(int iPlu)
		{
			return OArtiklu(iPlu.ToString(CultureInfo.InvariantCulture));
		}

		public Artikal ArtikalInfo(string sPlu)
		{
			return OArtiklu(sPlu);
		}

		/// <summary>
		/// Izvrsi's success is mapped to 0 and failure to 1. IspisSvihArtikala and X_Izvjestaj use
		/// the same mapping, while ArtikalDefin(string...) returns 1 on success.
		/// </summary>
		public int StornoRacuna()
		{
			return !GetCmd().Izvrsi(KomandaHcp.STORNO_RECEIPT) ? 1 : 0;
		}

		public int OtvaranjeLadice()
		{
			return !GetCmd().Izvrsi(KomandaHcp.OPEN_DRAWER) ? 1 : 0;
		}

		/// <summary>
		/// tipispisa is not used. The whole PLU base is always printed.
		/// </summary>
		public int IspisSvihArtikala(string tipispisa)
		{
			return !GetCmd().Izvrsi(KomandaHcp.PRINT_PLU_BASE) ? 1 : 0;
		}

		public int IspisPeriodicnogIzvjestaja(DateTime DatumOD, DateTime DatumDO)
		{
			return 0;
		}

		public int ProdajaPoDatumuDetaljni()
		{
			return 0;
		}

		public int ProdajaPoBrojuDetaljni()
		{
			return 0;
		}

		public int ProdajaPoBrojuDetaljni1(int lBrOd)
		{
			return 0;
		}


		public int ProdajaPoDatumuZbirni()
		{
			return 0;
		}

		public int ProdajaPoBrojuZbirni()
		{
			return 0;
		}

		public int CashShiftReport(string sKasir)
		{
			return 0;
		}

		public int X_Izvjestaj(string opt)
		{
			return !GetCmd().Izvrsi(KomandaHcp.X_REPORT) ? 1 : 0;
		}

		/// <summary>
		/// The closure state is read before Z_REPORT is issued, and that same report object is
		/// returned on every path, including when the Z report or the journal read fails.
		/// JOURNAL_DELETE runs only after a successful JOURNAL_READ, and its result is not checked.
		/// int.Parse throws if the stored closure number is not an integer.
		/// </summary>
		public DnevniIzvestaj Z_Izvjestaj()
		{
			var izvestaj = InfoOZakljucenju();
			var cmd = GetCmd();
			log.Info("Z_REPORT start");
			var ra = cmd.Izvrsi(KomandaHcp.Z_REPORT);
			if (ra)
			{
				var pd = new PareUDanu();
				// After a successful Z report, a new day record takes the stored closure number
				// raised by one and a receipt count of 0. For example, a stored "41" becomes "42".
				pd.Zakljucenje = (int.Parse(PareUDanu.FromXml().Zakljucenje) + 1).ToString(CultureInfo.InvariantCulture);
				pd.Broj = 0;
				pd.ToXml();
				log.Info("JURNAL_READ start");
				if (cmd.Izvrsi(KomandaHcp.JOURNAL_READ))
				{ 
					log.Info("JURNAL_READ kraj, početak JOURNAL_DELETE");
                    cmd.Izvrsi(KomandaHcp.JOURNAL_DELETE);
					log.Info("JURNAL_DELETE KRAJ");
					return izvestaj;
				}
				log.Info("JURNAL_READ neispravan");
				return izvestaj;
			}
			log.Info("Z_REPORT neispravan");
			return izvestaj;
		}

		public DnevniIzvestaj ZakljucenjeDana()
		{
			return Z_Izvjestaj();
		}

		/// <summary>
		/// Both flags are ignored. The call behaves exactly like the parameterless overload.
		/// </summary>
		public DnevniIzvestaj ZakljucenjeDana(bool BrisiOperater, bool BrisiArtikle)
		{
			return Z_Izvjestaj();
		}

		/// <summary>
		/// The amount comes from the form's DepozitPlus. Nothing changes unless it is positive and
		/// CASH_IN succeeds. The returned Depozit holds only this entry, while the stored day
		/// deposit carries the running total.
		/// </summary>
		public Depozit UnosGotovine()
		{
			var stanje = new Depozit();
			var pd = PareUDanu.FromXml();

			var formunos = new FormUnosGotovine();
			var iznos = formunos.DepozitPlus(0);

			if (iznos > 0 && GetCmd().Depozit(KomandaHcp.CASH_IN, iznos))
			{
				stanje.Ulaz += iznos;
				stanje.CashIn += iznos;
				stanje.CashSum = stanje.CashIn - stanje.CashOut;
				pd.Depozit += (decimal)iznos;
				pd.ToXml();
			}
			return stanje;
		}

		/// <summary>
		/// Unlike the form overload, the returned Depozit first takes in the stored deposit. For
		/// example, with 100 stored and 50 accepted, Ulaz and CashIn rise by 100 and then by 50,
		/// and the file then holds 150.
		/// </summary>
		public Depozit UnosGotovine(double dIznos)
		{
			var stanje = new Depozit();
			var pd = PareUDanu.FromXml();
			stanje.Ulaz += (double)pd.Depozit;
			stanje.CashIn += (double)pd.Depozit;
			stanje.CashSum = stanje.CashIn - stanje.CashOut;

			double iznos = dIznos;

			if (iznos > 0 && GetCmd().Depozit(KomandaHcp.CASH_IN, iznos))
			{
				stanje.Ulaz += iznos;
				stanje.CashIn += iznos;
				stanje.CashSum = stanje.CashIn - stanje.CashOut;
				pd.Depozit += (decimal)iznos;
				pd.ToXml();
			}
			return stanje;
		}

		public Depozit IznosGotovine()
		{
			var pd = PareUDanu.FromXml();
			var stanje = new Depozit();

			var formunos = new FormUnosGotovine();
			var iznos = formunos.DepozitMinus();

			// A non-positive amount or a failed CASH_OUT returns an untouched Depozit and leaves
			// the stored deposit as it was. Only the second CashSum assignment takes effect.
			if (iznos > 0 && GetCmd().Depozit(KomandaHcp.CASH_OUT, iznos))
			{
				stanje.Izlaz = iznos;
				pd.Depozit -= (decimal)iznos;
				pd.ToXml();
				stanje.CashSum = iznos;
				stanje.CashSum = stanje.CashIn - stanje.CashOut;
			}
			return stanje;
		}

		/// <summary>
		/// Like the parameterless overload, this one lowers the stored day's deposit.
		/// </summary>
		public Depozit IznosGotovine(double dIznos)
		{
			var stanje = new Depozit();
			var pd = PareUDanu.FromXml();

			double iznos = dIznos;

			// If the amount is not positive or CASH_OUT fails, the Depozit comes back untouched
			// and the file is not rewritten.
			if (iznos > 0 && GetCmd().Depozit(KomandaHcp.CASH_OUT, iznos))
			{
				stanje.Izlaz = iznos;
				pd.Depozit -= (decimal)iznos;
				pd.ToXml();
			}
			return stanje;
		}

		/// <summary>
		/// Both arguments are ignored, and one ROLL_PAPER command is sent. PomeriPapir and
		/// SeciPapir send the same command.
		/// </summary>
		public int Feed(int iLinija, string opt)
		{
			GetCmd().Izvrsi(KomandaHcp.ROLL_PAPER);
			return 0;
		}

		public int PomeriPapir(int iLinija)
		{
			return Feed(1, "");
		}

		public int PostaviSat(int Godina, int Mesec, int Datum, int Sati, int Minuta, int Sekundi)
		{
			return 0;
		}

		public int SinhronizujSat()
		{
			return 0;
		}

		public int Beep()
		{
			GetCmd().Izvrsi(KomandaHcp.BEEP);
			return 0;
		}

		public string PostaviHeader(string sTekst, string sRed = "", bool bProcitaj = false)
		{
			return "";
		}

		public DateTime ZahtjevZaSatom()
		{
			SpremiPort1();
			return _datumVreme;
		}

		/// <summary>
		/// Each entry in svi is replaced by the entry at the same index in zamjene, so the two
		/// arrays must stay the same length and order. Converting to ASCII then turns any other
		/// non-ASCII character into '?', which becomes a space. The result is padded or cut to
		/// exactly 30 characters. Example: "Čaj, šećer" becomes "Caj  secer" followed by 20 spaces.
		/// </summary>
		public string NazivKasa(string naziv)
		{
			string[] svi = {"Š", "Đ", "Č", "Ć", "Ž", ",", "š", "đ", "č", "ć", "ž", "?", "'", "\""};
			string[] zamjene = {"S", "Dj", "C", "C", "Z", " ", "s", "dj", "c", "c", "z", " ", "", ""};

			for (int s = 0; s < svi.Length; s++)
			{
				naziv = naziv.Replace(svi[s], zamjene[s]);
			}

			byte[] arr = Encoding.Default.GetBytes(naziv);
			byte[] res = Encoding.Convert(Encoding.Default, Encoding.ASCII, arr);
			naziv = Encoding.Default.GetString(res);
			naziv = naziv.Replace('?', ' '); //Zamenjuje se ?
			return naziv.PadRight(30).Substring(0, 30);
		}

		public string OpisGreske(int ErrCode)
		{
			return "";
		}

		#region Statusi

		public bool IsPaperOut()
		{
			return false;
		}

		public bool IsMaloPapira()
		{
			return false;
		}

		/// <summary>
		/// _isOpen is only ever set to false here, in ZatvoriPort1, so IsOpen and IsOnLine return
		/// false.
		/// </summary>
		public bool IsOpen()
		{
			return _isOpen;
		}

		public bool IsOnLine()
		{
			return IsOpen();
		}

		public void ZatvoriPort1()
		{
			_isOpen = false;
		}

		#endregion

		public int BrisiDisplej()
		{
			GetCmd().Displej("", "");
			return 0;
		}

		public int DisplejDole(string tekst)
		{
			GetCmd().Displej("", tekst);
			return 0;
		}

		public int DisplejGore(string tekst)
		{
			GetCmd().Displej(tekst, "");
			return 0;
		}

		/// <summary>
		/// The bottom line shows two-digit day, month and year with 24-hour time.
		/// </summary>
		public int DisplejVreme()
		{
			GetCmd().Displej("ZaltaRio", DateTime.Now.ToString("dd.MM.yy HH:mm"));
			return 0;
		}

		/// <summary>
		/// Text of up to 16 characters goes on the top line alone. Longer text splits into 16
		/// characters on top and characters 16 to 31 below, indented by four spaces. Padding to 60
		/// keeps Substring from running past the end. For example, "ABCDEFGHIJKLMNOPQRST" gives
		/// "ABCDEFGHIJKLMNOP" and "    QRST". Characters past 32 are dropped, and a null tekst
		/// throws.
		/// </summary>
		public int CeoDisplej(string tekst)
		{
			var cmd = GetCmd();
			string g, d;
			if (tekst.Length > 16)
			{
				g = tekst.Substring(0, 16);
				d = "    " + tekst.PadRight(60).Substring(16, 16).TrimEnd();
			} else {
				g = tekst;
				d = "";
			}
			cmd.Displej(g, d);
			return 0;
		}

		public int StampajDijagnostiku()
		{
			return 0;
		}

		public int SeciPapir()
		{
			GetCmd().Izvrsi(KomandaHcp.ROLL_PAPER);
			return 0;
		}

		public int DuplikatRacuna()
		{
			return 0;
		}

		public int PorStope(DateTime ODDatuma, DateTime DODatuma, string sOdgovor)
		{
			return 0;
		}

		/// <summary>
		/// The article count comes from the local ArtikliXml list. MaxDuzina and MaxPLU are fixed
		/// values, not read from the printer.
		/// </summary>
		public BrojArtikala ArtikliBrojDefinisanih()
		{
			var n = ArtikliXml.FindAll().Count;
			return new BrojArtikala { BrojArt = n, MaxDuzina = 25, MaxPLU = 16000 };
		}

		/// <summary>
		/// ArtikalFirst and ArtikalNext walk the ArtikliXml list, while the Prod variants return a
		/// new empty Artikal.
		/// </summary>
		public Artikal ArtikalFirst()
		{
			return ArtikliXml.First();
		}

		public Artikal ArtikalFirstProd()
		{
			return new Artikal();
		}

		public Artikal ArtikalNext()
		{
			return ArtikliXml.Next();
		}

		public Artikal ArtikalNextProd()
		{
			return new Artikal();
		}

		public int PromeniCenu(string sPLU, string sCena)
		{
			return 0;
		}

		public int PromeniZalihe(string sPlu, string sKolicina)
		{
			return 0;
		}

		public int ArtikliStanje()
		{
			return 0;
		}

		public Artikal OArtiklu(string sPlu)
		{
			return ArtikliXml.FindOne(sPlu);
		}

		/// <summary>
		/// The row goes into ArtikliXml before sending, so it stays there even if PosaljiPlu fails.
		/// Only the exact strings "0" and "0.00" become "1.00", so "0.0" passes unchanged. The
		/// method returns 1 on a successful send and 0 otherwise.
		/// </summary>
		public int ArtikalDefin(string sPorStopa, string sPlu, string sCena, string sNaziv, string sKolicina)
		{
			var plu = new PLU();
			sPorStopa = Artikal.TarifaToVat(sPorStopa);
			sNaziv = NazivKasa(sNaziv);
			if (sKolicina.Equals("0") || sKolicina.Equals("0.00")) sKolicina = "1.00";
			ArtikliXml.Add(
				plu.DATA.AddDATARow(sPlu, sPorStopa, "0", "1",
				sNaziv, sCena, "1", sKolicina));
			if (GetCmd().PosaljiPlu(plu))
				return 1;
			return 0;
		}

		/// <summary>
		/// Sends all valid articles in one PLU batch and returns how many were accepted, or 0 if
		/// the send fails. Articles with a price of 0 or less are skipped. Articles with stock of 0
		/// or less are sent with a stock of 1.
		/// </summary>
		public int ArtikalDefin(Artikal[] artLista)
		{
			var pluDov = new PLU();
			var dobro = 0;
			foreach (var a in artLista)
			{
				// Skipped articles are not counted in dobro, but ArtikliXml.AddAll still receives
				// the whole input array. Zaliha is changed on the caller's own objects.
				if (a.Cena <= 0) continue; if (a.Zaliha <= 0) { a.Zaliha = 1; }
				var stopa = a.Vat;
				var naziv = NazivKasa(a.Naziv).TrimEnd();
				// Rows.Find matches an earlier article in this same batch with the same Sifra, so
				// the later one overwrites that row. dobro still counts both: two articles with
				// Sifra 5 give one row and a result of 2.
				var row = pluDov.DATA.Rows.Find(a.Sifra.ToString(CultureInfo.InvariantCulture));
				var ltmp = a.Zaliha.ToString("0.00", CultureInfo.InvariantCulture);
				var ctmp = a.Cena.ToString("0.00", CultureInfo.InvariantCulture);

				if (row != null)
				{
					var r = (PLU.DATARow)row;
					r.BeginEdit();
					r.DSC = naziv;
					r.DEP = "1";
					r.MES = a.JmBest;
					r.PRC = ctmp;
					r.VAT = stopa;
					r.AMN = "1";
					r.LGR = ltmp;
					r.EndEdit();
				} else {
					pluDov.DATA.AddDATARow(a.Sifra.ToString(CultureInfo.InvariantCulture), stopa, a.JmBest, "1",
						naziv, ctmp, "1", ltmp);
				}
				dobro++;
			}
			if (GetCmd().PosaljiPlu(pluDov))
			{
				ArtikliXml.AddAll(artLista);
				return dobro;
			}
			return 0;
		}

		public int ArtikalBrisi(string sPlu)
		{
			return 0;
		}

		/// <summary>
		/// Both arguments are ignored, and every article is deleted.
		/// </summary>
		public int ArtikalBrisi(string sPlu, string sDoPlua)
		{
			return ArtikalBrisi("0", "999999", true);
		}

		/// <summary>
		/// The local list is reset before the printer command, so it is cleared even if
		/// DELETE_ALL_PLU fails. articles.xml is deleted only on success, and the method returns 0
		/// either way.
		/// </summary>
		public int ArtikalBrisi(string sPlu, string sDoPlua, bool bBrisiSveArtikle)
		{
			var cmd = GetCmd();
			ArtikliXml.Reset();
			if (cmd.Izvrsi(KomandaHcp.DELETE_ALL_PLU))
			{
				File.Delete(@"c:\HCP\FROM_FP\articles.xml");
			}
			return 0;
		}

		public int PIBZadaj(string sPib)
		{
			return 0;
		}

		public int ZadajVreme(DateTime dDatum)
		{
			return 0;
		}

		public int PostaviOperatera(string sCode, string sPwd, string sName)
		{
			return 0;
		}

		public int NulirajOperatera(string sCode, string sPwd)
		{
			return 0;
		}

		public int PromeniLozinku(string sCode, string sOldPwd, string sNewPwd)
		{
			return 0;
		}

		public int ProdanoUDanu(string Tip)
		{
			return 0;
		}

		public int PerFiskalni(DateTime ODDatuma, DateTime DODatuma)
		{
			return 0;
		}

		public int IzvestajPoOperaterima()
		{
			return 0;
		}

		/// <summary>
		/// Issues a fresh Z_STATE query through InfoOZakljucenju and copies four of its fields.
		/// </summary>
		public ZadnjiDnevni ZadnjiDnevniIzvestaj()
		{
			var izvestaj = InfoOZakljucenju();
			return new ZadnjiDnevni() { Closure = izvestaj.Closure, Datum = izvestaj.Datum, Porez = izvestaj.Porez, Total = izvestaj.Total };
		}

		/// <summary>
		/// Porezi U Danu
		/// </summary>
		public PoreziUDanu Porezi_u_danu()
		{
			return new PoreziUDanu();
		}

		public NaplateUDanu Naplate_u_danu()
		{
			return new NaplateUDanu();
		}

		public JosDnevnih Jos_dnevnih()
		{
			return new JosDnevnih();
		}

		public StatusBits Uzmi_status()
		{
			return StatusFP;
		}

		public StatusFiskTrans Status_fisk_transakcije()
		{
			return _statusFiskTrans;
		}

		public DiagInform Diag_Inform()
		{
			return new DiagInform();
		}

		public void PoreskeStopePostavi()
		{
		}

		public bool PostaviStope(TrenPorez clsNoveStope)
		{
			return false;
		}

		/// <summary>
		/// With NumberStyles.Any and the invariant culture, '.' is the decimal point and ',' a
		/// group separator, so "12,5" yields 125, not 12.5. Null or unparsable input gives 0, and
		/// StrToSingle and StrToInt follow the same rule.
		/// </summary>
		public static double StrToDouble(string sIznos)
		{
			double dIznos;
			if (!double.TryParse(sIznos, NumberStyles.Any, CultureInfo.InvariantCulture, out dIznos))
				dIznos = 0;
			return dIznos;
		}

		public static float StrToSingle(string sIznos)
		{
			float fIznos;
			if (!float.TryParse(sIznos, NumberStyles.Any, CultureInfo.InvariantCulture, out fIznos))
				fIznos = 0;
			return fIznos;
		}

		public static int StrToInt(string sIznos)
		{
			int lIznos;
			if (!int.TryParse(sIznos, NumberStyles.Any, CultureInfo.InvariantCulture, out lIznos))
				lIznos = 0;
			return lIznos;
		}

		/// <summary>
		/// vats.xml acts as a cache: READ_VATS is sent only when the file is missing. Rates come
		/// from the first DATA row's PS0 to PS5, and the last two of the eight slots stay 0. The
		/// fixed rates apply only if the file still does not exist after the command. DATA[0]
		/// throws if the file has no rows.
		/// </summary>
		public TrenPorez TrenPorez()
		{
			var t = new TrenPorez();
			t.Decimala = 1;
			if (!File.Exists(@"c:\HCP\FROM_FP\vats.xml")) GetCmd().Izvrsi(KomandaHcp.READ_VATS);
			if (File.Exists(@"c:\HCP\FROM_FP\vats.xml"))
			{
				var dt = new VATS();
				dt.ReadXml(@"c:\HCP\FROM_FP\vats.xml");
				var p = new double[8];
				var d = dt.DATA[0];
				p[0] = StrToDouble(d.PS0);
				p[1] = StrToDouble(d.PS1);
				p[2] = StrToDouble(d.PS2);
				p[3] = StrToDouble(d.PS3);
				p[4] = StrToDouble(d.PS4);
				p[5] = StrToDouble(d.PS5);
				t.SetPorez(p, 0);
			} else {
				t.SetPorez(new[] { 21.0, 7, 0, 0, 0, 0, 0, 0 } , 0);
			}
			return t;
		}

		public string PIBUzmi()
		{
			return _pib;
		}

		public TekuciIsecak TekuciBon()
		{
			return new TekuciIsecak();
		}

		/// <summary>
		/// Starts from the stored record, sets the closure from _zakljucenje when it is positive,
		/// and then lets a non-empty Z_STATE closure replace the closure and the four payment
		/// totals. The result is written back to XML on every call. Kartice goes into Kredit and
		/// Kredit into Debit, matching the receipt totals.
		/// </summary>
		public PareUDanu Pare_u_danu()
		{
			var z = InfoOZakljucenju();
			var pd = PareUDanu.FromXml();
			
			if (_zakljucenje > 0)
				pd.Zakljucenje = _zakljucenje.ToString(CultureInfo.InvariantCulture);
			
			if (z != null && !string.IsNullOrEmpty(z.Closure))
			{
				pd.Zakljucenje = z.Closure;
				pd.Kes = z.Gotovina;
				pd.Cek = z.Cek;
				pd.Kredit = z.Kartice;
				pd.Debit = z.Kredit;
			}
			
			pd.ToXml();
			return pd;
		}

		public string IzvestajKasira(string opCode)
		{
			return "";
		}

		/// <summary>
		/// Also copies the value into Opcije.Zakljucenje. Returns 0 until InfoOZakljucenju has
		/// succeeded once.
		/// </summary>
		public short GetZakljucenje()
		{
			Opcije.Zakljucenje = _zakljucenje;
			return _zakljucenje;
		}

		/// <summary>
		/// The number is loaded once through Pare_u_danu, which also issues Z_STATE and rewrites
		/// the day record, and is then never refreshed. If BrojSledecegRacuna is itself "0000", the
		/// next call loads it again.
		/// </summary>
		public string ZadnjiDokument()
		{
			if (_dokument.Equals("0000"))
			{
				var pd = Pare_u_danu();
				_dokument = pd.BrojSledecegRacuna;
			}
			return _dokument;
		}

		/// <summary>
		/// If Z_STATE fails, an empty report is returned with Closure unset, which Pare_u_danu
		/// checks for. short.Parse throws when NO is not a number that fits in a short.
		/// </summary>
		public DnevniIzvestaj InfoOZakljucenju()
		{
			var d = new DnevniIzvestaj();
			if (GetCmd().Izvrsi(KomandaHcp.Z_STATE))
			{
				var stats = new ZStates();
				if (stats.Z_STATE.Rows.Count == 0)
				{
					OnPoruka("Ne postoji dnevni izveštaj");
					return d;
				}
				d.Closure = stats.Z_STATE[0].NO;
				_zakljucenje = short.Parse(d.Closure);
				var i = 0;
				foreach (var a in stats.PAY)
				{
					var j = (PlacanjeEnum)i;
					// Amounts arrive in hundredths: "12345" becomes 123.45.
					var iznos = StrToDouble(a.AMOUNT) / 100;
					switch (j)
					{
						case PlacanjeEnum.Gotovina:
							d.Gotovina = iznos;
							break;
						case PlacanjeEnum.Cek:
							d.Cek = iznos;
							break;
						case PlacanjeEnum.Kartica:
							d.Kartice = iznos;
							break;
						// Virman is added to Cek. This relies on the Cek row (index 2) coming
						// before it (index 3), since the Cek case assigns rather than adds.
						case PlacanjeEnum.Virman:
							d.Cek += iznos;
							break;
						case PlacanjeEnum.Kredit:
							d.Kredit = iznos;
							break;
					}
					i++;
				}
				i = 0;
				foreach (var a in stats.TAX)
				{
					var j = (TarifePorezaBestEnum)i;
					var iznos = StrToDouble(a.AMOUNT) / 100;
					// Every TAX row adds to Total, including rows with no case below.
					d.Total += iznos;
					switch (j)
					{
						case TarifePorezaBestEnum.TaxA:
							d.Porez.TaxA = iznos;
							break;
						case TarifePorezaBestEnum.TaxB:
							d.Porez.TaxB = iznos;
							break;
						case TarifePorezaBestEnum.TaxC:
							d.Porez.TaxC = iznos;
							break;
						case TarifePorezaBestEnum.TaxD:
							d.Porez.TaxD = iznos;
							break;
						case TarifePorezaBestEnum.TaxE:
							d.Porez.TaxE = iznos;
							break;
					}
					i++;
				}
			}
			return d;
		}

		public int OtvNefisk()
		{
			return 0;
		}

		public int ZatvNefisk()
		{
			return 0;
		}

		public void StampaSlobodnogTeksta(string tekst)
		{ }

		public void StampaSlobodnogFiskalnogTeksta(string tekst)
		{
		}

		public int ProdajUzPrikaz(int Plu, decimal kolicina, decimal Cena, decimal Popust)
		{
			return 0;
		}

		public int ProdajUzPrikaz(string znak, string Plu, string kolicina, string Cena, string Popust, string diskontA, string Dodatak)
		{
			return 0;
		}

		public SubTotal MedjuZbir()
		{
			return _medjuZbir;
		}

		public SubTotal MedjuZbir(string sPrikazi)
		{
			return _medjuZbir;
		}

		public SubTotal MedjuZbir(string sPrikazi, string sPopust)
		{
			return _medjuZbir;
		}

		public PodaciZaKasira PodaciZa_Kasira(string sOperater)
		{
			return new PodaciZaKasira();
		}

		public void Pauza()
		{ }

		public bool SpremiPort()
		{
			IsOnLine();
			return true;
		}

		public bool SpremiPort1()
		{
			return SpremiPort();
		}

		public void ZatvoriPort()
		{ }

		public string KomandaFP(KodFp550 cmd)
		{
			return "";
		}

		public string KomandaFP(KodFp550 cmd, string PAR)
		{
			return "";
		}

		public string KomandaFP(KodFp550 cmd, string PAR, bool bVratiOdgovor)
		{
			return "";
		}

		public void PrikaziStatus()
		{ }

		public void FormaPeriod(ref string sOdDatuma, ref string sDoDatuma)
		{ }

		public void FormaBrojevi(ref int lOdBroja, ref int lDoBroja)
		{ }

		public void Dispose()
		{ }

		public void Dispose(bool disposing)
		{ }

		#region Internal functions

		/// <summary>
		/// p is not read. The subtotal is taken before and after ProveriDuplikate, and a change of
		/// more than 0.01 stops the receipt with a message. Unless OtvoriArtikalKodUnosaStavkeBest
		/// is set, every item is first redefined through ArtikalDefin, which also turns a quantity
		/// of 0 or less into a stock of 1. The send result is returned whether or not it succeeded.
		/// </summary>
		public bool ZatvoriRacunSaPlacanjem(double p, KasaBlokFP kasaBlokFP)
		{
			_medjuZbir = kasaBlokFP.MedjuZbir();
			if (kasaBlokFP.ProveriDuplikate())
			{
				var medjuZbir = kasaBlokFP.MedjuZbir();
				if (Math.Abs(_medjuZbir.Total - medjuZbir.Total) > 0.01)
				{
					OnPoruka("Postoje duplikati u računu. Nije moguće štampati fiskalni blok!");
					return false;
				}
			}
			if (!Opcije.OtvoriArtikalKodUnosaStavkeBest)
			{
				var artikli = kasaBlokFP.Stavke.Select(a => new Artikal
				{
					Plu = a.Plu.ToString(CultureInfo.InvariantCulture), 
					Sifra = a.Sifra,
					JM = a.JM, Stopa = a.Tarifa, 
					Cena = (double)a.Cena, 
					Naziv = a.Naziv, 
					Zaliha = (double)a.Kolicina, 
					Vrednost = 0
				}).ToArray();

				ArtikalDefin(artikli);
			}
			var rcp = new RECEIPT();
			var dt = rcp.DATA;
			foreach (var stavka in kasaBlokFP.Stavke)
			{
				// Items with a quantity of 0 or less and cancelled items are left off the receipt,
				// though they were still passed to ArtikalDefin above.
				if (stavka.Kolicina <= 0 || stavka.Storno) continue;
				var jm = Artikal.JmToBest(stavka.JM);
				var tarifa = Artikal.TarifaToVat(stavka.Tarifa);
				var popust = stavka.Popust;
				var popustp = stavka.Popust.ToString("0", CultureInfo.InvariantCulture);
				// The name is padded to 35 before taking 30 characters, so short names never make
				// Substring throw. Quantity uses three decimals, so 1.5 becomes "1.500". The three
				// discount columns are filled only for a nonzero discount.
				dt.AddDATARow(stavka.Sifra.ToString(CultureInfo.InvariantCulture), tarifa, jm, "0", 
					stavka.Naziv.PadRight(35).Substring(0, 30).TrimEnd(), 
					stavka.Cena.ToString("0.00", CultureInfo.InvariantCulture), 
					stavka.Kolicina.ToString("0.000", CultureInfo.InvariantCulture),
					(popust!=0) ? popustp : null,
					(popust!=0) ? "true" : null,
					(popust != 0) ? "" : null, null
				);
			}
			// Payment rows carry only an amount and a PlacanjeEnum code, and zero amounts are
			// skipped. Racun is sent with the Virman code.
			if (kasaBlokFP.Gotovina != 0)
			{
				dt.AddDATARow(null, null, null, null, null, null, 
					kasaBlokFP.Gotovina.ToString("0.00", CultureInfo.InvariantCulture), 
					 null, null, null, ((int)PlacanjeEnum.Gotovina).ToString(CultureInfo.InvariantCulture));
			}
			if (kasaBlokFP.Kartica != 0)
			{
				dt.AddDATARow(null, null, null, null, null, null,
					kasaBlokFP.Kartica.ToString("0.00", CultureInfo.InvariantCulture),
					null, null, null, ((int)PlacanjeEnum.Kartica).ToString(CultureInfo.InvariantCulture));
			}
			if (kasaBlokFP.Racun != 0)
			{
				dt.AddDATARow(null, null, null, null, null, null,
					kasaBlokFP.Racun.ToString("0.00", CultureInfo.InvariantCulture),
					null, null, null, ((int)PlacanjeEnum.Virman).ToString(CultureInfo.InvariantCulture));
			}
			if (kasaBlokFP.Kredit != 0)
			{
				dt.AddDATARow(null, null, null, null, null, null,
					kasaBlokFP.Kredit.ToString("0.00", CultureInfo.InvariantCulture),
					null, null, null, ((int)PlacanjeEnum.Kredit).ToString(CultureInfo.InvariantCulture));
			}
			var r = GetCmd().PosaljiRcp(rcp);
			if (r)
			{
				// The stored totals are loaded, then this receipt's payments are added.
				// Racun adds to Cek, Kartica to Kredit, and Kredit to Debit.
				var pd = PareUDanu.FromXml();
				pd.Broj = pd.Broj + 1;
				pd.Kes = pd.Kes + (double)kasaBlokFP.Gotovina;
				pd.Cek = pd.Cek + (double)kasaBlokFP.Racun;
				pd.Kredit = pd.Kredit + (double)kasaBlokFP.Kartica;
				pd.Debit = pd.Debit + (double)kasaBlokFP.Kredit;
				pd.ToXml();
			}
			return r;
		}

		#endregion

		#region To Delete
		/// <summary>
		/// Both journal methods return null, not an empty string, so callers must check for null.
		/// </summary>
		public string JurnalPrint(string komanda)
		{
			return null;
		}
		public string JurnalRead(string komanda)
		{
			return null;
		}


		public int ProdajaTest()
		{
			return 0;
		}
		#endregion
	}
}
