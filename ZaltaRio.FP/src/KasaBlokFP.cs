using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using Norvovik.Util.Forme;
using Norvovik.Util;

namespace ZaltaRio.FP
{
    /// <summary>
    /// XmlSerializer writes the public read/write properties, so Stavke and the payment fields are
    /// saved, while Kasa1 is excluded by XmlIgnore and the get-only IznosPoreza and PlacanjeFP are
    /// left out.
    /// </summary>
    [Serializable]
    public class KasaBlokFP : IDisposable
    {
        /// <summary>
        /// Receives operator-facing status and error text; OnPoruka raises it only when there is a
        /// subscriber, and otherwise the text is dropped.
        /// </summary>
        public delegate void PorukaCallBack(string sPoruka);
        public event PorukaCallBack Poruka;
        /// <summary>
        /// The bool is true when the receipt ended in an error, a void or an operator abort, and
        /// false when it was closed (or, for FiskalniServis, accepted without printer calls).
        /// </summary>
        public delegate void ZavrsenRacunCallBack(KasaBlokFP sender, bool e);
        public event ZavrsenRacunCallBack ZavrsenRacun;
        /// <summary>
        /// Raised by OnError with the shared ee arguments; when nothing is subscribed, OnError
        /// shows the text in a MsgBox.Greska dialog instead.
        /// </summary>
        public event KasaBlokEventHandler KasaBlokError;

        /// <summary>
        /// The setter attaches Kasa1_KasaProgress, which is the only way fpErr gets filled, so the
        /// printer has to be assigned through this property before Stampa or
        /// ZatvoriOtvoreniFiskalniRacun run.
        /// </summary>
        [XmlIgnore]
        public IKasa Kasa1
        {
            get { return _kasa1; }
            set
            {
                _kasa1 = value;
                _kasa1.KasaProgress += Kasa1_KasaProgress;
            }
        }

        /// <summary>
        /// Set only by the two closing methods from StopePoreza.Izracunaj; it stays zero until a
        /// receipt has been closed.
        /// </summary>
        public decimal IznosPoreza
        {
            get { return _iznosPoreza; }
        }

        /// <summary>
        /// The payment split after the closing methods have reconciled it against the printer's
        /// amount; null before a receipt is closed.
        /// </summary>
        public Placanje PlacanjeFP
        {
            get { return _placanjeFP; }
        }

        #region Polja

        private IKasa _kasa1;
        private int _broj;
        private int _brojKasaFp;
        /// <summary>
        /// Replaced by the fiscal receipt number from ZatvorenRacun.FiscReceipt when a receipt
        /// closes.
        /// </summary>
        private string _dokument = "0000";
        private string _partner = "0000";
        private int _promena = 212;
        /// <summary>
        /// The closing methods compare this to 2: that value closes with only the paid amount (plus
        /// an Avans line), any other value also passes Opis and Partner to the printer.
        /// </summary>
        private int _placanje = 2;
        private string _objekat;
        private string _kasa;
        private string _faktura;
        /// <summary>
        /// Overwritten with the printer's clock, or local time when that call fails, after a
        /// receipt is closed.
        /// </summary>
        private DateTime _datum = DateTime.Now;
        private int _externiBroj;
        /// <summary>
        /// Kept as double; Zbir sets it from the line amounts, and it is the price of the single
        /// line in Zamena mode.
        /// </summary>
        private double _total;
        private decimal _iznos;
        private bool _storno;
        /// <summary>
        /// The amount handed to ZatvoriRacunSaPlacanjem when the receipt is closed, and the bound
        /// that decides whether cash is raised to the printer's amount.
        /// </summary>
        private double _ukupnoPlaceno;
        private decimal _gotovina;
        private decimal _kartica;
        private decimal _racun;
        private decimal _kredit;
        private int _brojRata;
        private decimal _popustNaRacun;
        private string _partnerPopust = "";
        private decimal _popustIznos;
        private decimal _iznosPoreza;
        private decimal _iznosPdv;
        private decimal _iznos2;
        private short _cardId;
        private string _brojKartice;
        private string _opis;
        private int _validacijaId;
        private DateTime _valuta;
        private short _zakljucenje;
        private bool _zamena;
        private bool _poslatNaFp;
        private List<StavkaFP> _stavke;
        /// <summary>
        /// Error from the most recent KasaProgress event; null means that event carried no error.
        /// ResiGresku clears it at the start of each dialog round.
        /// </summary>
        FPError fpErr;
        /// <summary>
        /// A single argument object reused for every KasaBlokError, so Akcija and fpError set by
        /// one call are still present in later raises unless overwritten.
        /// </summary>
        KasaBlokCancelEventArgs ee;
        /// <summary>
        /// Collects printer warnings and errors in memory; it is written to disk only by Dispose.
        /// </summary>
        Norvovik.Util.NorvovikEventLog EventLog;
        private Placanje _placanjeFP;

        #endregion

        #region Konstruktor

        /// <summary>
        /// XmlSerializer needs this parameterless constructor, so FromXml creates its blocks
        /// through it; it gives each block an empty line list, a fresh event log and its own event
        /// arguments.
        /// </summary>
        public KasaBlokFP()
        {
            _stavke = new List<StavkaFP>();
            EventLog = new NorvovikEventLog();
            ee = new KasaBlokCancelEventArgs();
        }

        /// <summary>A receipt's block with its header values; the lines are added to Stavke.</summary>
        public KasaBlokFP(int broj, string dokument, string partner, int promena, int placanje, string partnerPopust, decimal popustNaRacun, decimal kredit, int brojRata, bool zamena) : this()
        {
            _broj = broj;
            _dokument = dokument;
            _partner = partner;
            _promena = promena;
            _placanje = placanje;
            _partnerPopust = partnerPopust;
            _popustNaRacun = popustNaRacun;
            _kredit = kredit;
            _brojRata = brojRata;
            _zamena = zamena;
        }

        #endregion

        /// <summary>
        /// Runs for every progress event from the printer and copies e.Error unconditionally, so an
        /// event without an error resets fpErr to null; only events with the Error action are also
        /// logged.
        /// </summary>
        void Kasa1_KasaProgress(object sender, KasaCancelEventArgs e)
        {
            fpErr = e.Error;
            if (e.Action == KasaAction.Error)
            {
                EventLog.Add(Norvovik.Util.NorvovikEventType.Error, e.Description);
            }

        }




        #region Public interfejs

        /// <summary>
        /// Prints the receipt in order: status checks, void of any open receipt, opening, sending
        /// lines, then closing. Every abort path raises ZavrsenRacun with true, either here or
        /// inside ResiGresku.
        /// </summary>
        public void Stampa()
        {

            // Operator code, password and name come from the global Opcije and are used both for
            // setting the operator and for opening the receipt.
            string sOperater = Opcije.Operater;
            string sPass = Opcije.OperaterPass;
            string sOperaterName = Opcije.OperaterName;
            string sErrPoruka = "";

            // A failed port preparation only adds to the error text; the status checks still run
            // so all problems are reported together.
            if (!_kasa1.SpremiPort1())
            {
                sErrPoruka += "GREŠKA: ŠTAMPAČ NIJE PRAVILNO UKLJUČEN, POGLEDAJ STATUS ŠTAMPAČA\r\n";
            }

            // A receipt left open on the printer would block opening a new one, so it is voided
            // first.
            if (_kasa1.StatusFP.OtvorenFiskalniIsecak)
            {
                _kasa1.StornoRacuna();
            }
            Thread.Sleep(120);

            // One retry after a short pause when the status is missing or shows a general error;
            // the checks that follow read StatusFP on the printer object.
            StatusBits status = _kasa1.Uzmi_status();
            if (status == null || status.OpstaGreska == true)
            {
                Thread.Sleep(120);
                status = _kasa1.Uzmi_status();
            }
            if (_kasa1.StatusFP.OpstaGreska || _kasa1.StatusFP.SintaksnaGreska)
            {
                sErrPoruka += "GREŠKA: ŠTAMPAČ JAVLJA OPŠTU GREŠKU. Nije moguće štampati fiskalni odsečak" + "\r\n";
            }
            if (_kasa1.StatusFP.NemaPapiraObeTreke || _kasa1.StatusFP.NemePapiraKontrolnaTraka)
            {
                sErrPoruka += "GREŠKA: Nema papira! Proverite papir i kontrolnu traku. Nije moguće štampati fiskalni odsečak" + "\r\n";
            }
            if (_kasa1.StatusFP.NijePovezanSaDisplejem)
            {
                sErrPoruka += "GREŠKA: Displej nije povezan. Nije moguće štampati fiskalni odsečak" + "\r\n";
            }
            if (_kasa1.StatusFP.GresakaFiskMemorije)
            {
                sErrPoruka += "GREŠKA fiskalne memorije. Nije moguće štampati fiskalni odsečak" + "\r\n";
            }
            if (_kasa1.StatusFP.NeispravanMehanizam)
            {
                sErrPoruka += "Neispravan mehanizam. Nije moguće štampati fiskalni odsečak" + "\r\n";
            }
            // Any collected problem stops printing before anything is sent: the text goes to
            // Poruka and KasaBlokError (with the Greska action and the last fpErr), and
            // ZavrsenRacun reports failure.
            if (sErrPoruka.Length > 0)
            {
                OnPoruka(sErrPoruka);
                ee.Akcija = KasaBlokAkcija.Greska;
                ee.fpError = fpErr;
                OnError(sErrPoruka);
                OnZavrsenRacun(true);
                return;
            }

            // The operator is set before opening, and the receipt is opened with the same
            // credentials.
            _kasa1.PostaviOperatera(sOperater, sPass, sOperaterName);
            _kasa1.OtvoriRacun(sOperater, sPass, "1");

            status = _kasa1.Uzmi_status();

            // An error raised while opening goes to ResiGresku; printing continues only if the
            // operator picks Nastavi and the printer status is then clear.
            if (fpErr != null)
            {
                ee.fpError = fpErr;
                string tekst = "Fiskalni štampač vraća grešku: " + fpErr.Description + " <br>Račun će biti poništen pa ga morate ponovo naplatiti kad otklonite problem sa FP";
                OnError(tekst);
                if (!ResiGresku(tekst))
                    return;
            }

            // Fp550 and Fp1000 receive the lines one by one here; every other printer type goes
            // straight to closing, with Best first receiving the total and this block in one call.
            switch (Opcije.TipFp)
            {
                case Opcije.TipFpEnum.Fp550:
                case Opcije.TipFpEnum.Fp1000:
                    // Lines with zero quantity are skipped, so they never reach the printer.
                    if (!this.Zamena)
                    {
                        for (int i = 0; i < this.Stavke.Count; i++)
                        {
                            StavkaFP stavkaFP = this.Stavke[i];
                            if (stavkaFP.Kolicina != 0m)
                            {
                                int prodao;
                                // Resends the same line for as long as the printer shows a
                                // general, syntax or paper error after the send and the operator
                                // keeps choosing Nastavi; choosing otherwise ends Stampa entirely.
                                while (true)
                                {

                                    // A negative result means the printer did not accept the line;
                                    // it is logged and shown, but the retry decision depends only
                                    // on the status flags checked next.
                                    if ((prodao = _kasa1.ProdajUzPrikaz(stavkaFP.Plu, stavkaFP.Kolicina, stavkaFP.Cena, stavkaFP.Popust)) < 0)
                                    {
                                        sErrPoruka = "GREŠKA: ARTIKAL NIJE PRAVILNO POSLAT NA FP: " + stavkaFP.Naziv;
                                        EventLog.Add(NorvovikEventType.Warning, string.Format(sErrPoruka + " Račun {0} Artikal {1}", stavkaFP.Broj, stavkaFP.Sifra));
                                        OnPoruka(sErrPoruka);
                                    }
                                    // Leaves the retry loop once none of the four error flags is
                                    // set.
                                    if (!(_kasa1.StatusFP.OpstaGreska || _kasa1.StatusFP.SintaksnaGreska || _kasa1.StatusFP.NemaPapiraObeTreke || _kasa1.StatusFP.NemePapiraKontrolnaTraka))
                                    {
                                        break;
                                    }

                                    EventLog.Add(NorvovikEventType.Warning, string.Format("Opšta Greška stavke računa Račun {0} Artikal {1}", stavkaFP.Broj, stavkaFP.Sifra));

                                    // ResiGresku has already raised ZavrsenRacun (and voided the
                                    // receipt for Storno) when it returns false, so returning here
                                    // needs no further cleanup.
                                    if (!ResiGresku("Fiskalni štampač vraća OPŠTU GREŠKU, proverite papir, displej i kabal.<br> Ako na FP ne svetli crvena lampica pritisnite na <b>Nastavi</b> za nastavak štampe.<br>Ako pritisnete <b>PREKINI</b> štampa računa će biti prekinuta pa račun Morate ponovo poslati preko procedure naplate."))
                                    {
                                        return;
                                    }
                                }

                                // Paper flags found here get a two-button dialog: Prekini voids
                                // the receipt and reports failure, Nastavi refreshes the status
                                // and continues with the next line.
                                if (_kasa1.StatusFP.NemaPapiraObeTreke || _kasa1.StatusFP.NemePapiraKontrolnaTraka)
                                {
                                    EventLog.Add(NorvovikEventType.Warning, string.Format("Nema papira Račun {0} Artikal {1}", stavkaFP.Broj, stavkaFP.Sifra));
                                    DialogResult res1 = MsgBox.Show("NEMA PAPIRA, proverite obe trake. <br>Ako promenite traku pritisnite na <b>Nastavi</b> za nastavak rada. Ako pritisnete <b>Prekini</b> račun neće biti upisan na Fiskalni štampač pa ga Morate ponovo poslati preko procedure naplate.", "Štampa Stavki računa na FP", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, new string[] { "", "Nastavi", "Prekini" });
                                    if (res1 == DialogResult.No)
                                    {
                                        _kasa1.StornoRacuna();
                                        OnPoruka("Račun nije poslat na FP, Ponovo naplatite račun");
                                        OnZavrsenRacun(true);
                                        return;
                                    }
                                    _kasa1.Uzmi_status();
                                }
                            }

                        }
                    }
                    else
                    {
                        OnPoruka("Šaljem račun na fiskali printer kao jednu stavku");
                        // Zamena mode replaces all lines with one: PLU 1, quantity 1, price Total,
                        // no discount.
                        _kasa1.ProdajUzPrikaz(1, 1, (decimal)Total, 0);
                    }

                    try
                    {
                        ZatvoriFiskalniRacun();
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                    break;




                default:
                    // Best is given the whole total and this block before the shared closing;
                    // ZatvoriFiskalniRacun then forces the status amount for that type.
                    if (Opcije.TipFp == Opcije.TipFpEnum.Best)
                    {
                        Kasa1.ZatvoriRacunSaPlacanjem(this.Total, this);
                    }

                    try
                    {
                        ZatvoriFiskalniRacun();
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows a Nastavi/Storno/Izlaz dialog (Yes/No/Cancel) until the printer is clear or the
        /// operator leaves. Izlaz returns false without voiding; after any other button the status
        /// is re-read, and if errors remain the message becomes a "still failing" text with paper
        /// details and the dialog repeats. Storno therefore voids only once the printer reports no
        /// error, then returns false; Nastavi returns true. Every false return has already raised
        /// ZavrsenRacun with true.
        /// </summary>
        bool ResiGresku(string errPoruka)
        {
            DialogResult rezpom = DialogResult.Cancel;
            while (true)
            {
                fpErr = null;
                rezpom = MsgBox.Show(errPoruka, "Štampa Stavki računa na FP", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Hand, new string[] { "Nastavi", "Storno", "Izlaz" });
                if (rezpom == DialogResult.Cancel) //Nema potrebe za storniranjem jer nije poslat na FP
                {
                    OnPoruka("Račun Nije poslat na FP, Ponovo naplatite račun kada otklonite grešku sa fiskalnim štampačem");
                    OnError("<font color=\"#FF0000\"><b>Račun Nije poslat na FP</b></font>, Ponovo naplatite račun kada otklonite grešku sa fiskalnim štampačem");
                    OnZavrsenRacun(true);
                    return false;
                }
                _kasa1.Uzmi_status();
                if (_kasa1.StatusFP.OpstaGreska || _kasa1.StatusFP.SintaksnaGreska || _kasa1.StatusFP.NemaPapiraObeTreke || _kasa1.StatusFP.NemePapiraKontrolnaTraka)
                {
                    errPoruka = "Štampač i dalje vraća grešku, OTKLONITE PROBLEM SA ŠTAMPAČEM";
                    if (_kasa1.StatusFP.NemaPapiraObeTreke)
                    {
                        errPoruka += System.Environment.NewLine;
                        errPoruka += "Nema papira";
                    }
                    if (_kasa1.StatusFP.NemePapiraKontrolnaTraka)
                    {
                        errPoruka += System.Environment.NewLine;
                        errPoruka += "Nema papira Kontrolna Traka";

                    }
                }
                else
                {
                    break;
                }
            }
            if (rezpom == DialogResult.No)
            {
                _kasa1.StornoRacuna();
                OnPoruka("Račun Nije poslat na FP, Ponovo naplatite račun");
                OnZavrsenRacun(true);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Stores the text in the shared ee before raising, so a subscriber reads it from Opis.
        /// </summary>
        private void OnError(string p)
        {
            ee.Opis = p;
            if (KasaBlokError != null)
            {
                KasaBlokError(this, ee);
            }
            else
            {
                MsgBox.Greska(ee.Opis);
            }
        }

        /// <summary>
        /// Closes the receipt opened by Stampa and fills the result fields; every exception is
        /// caught here, reported with ZavrsenRacun(true) and a message box, and not passed on to
        /// the caller.
        /// </summary>
        void ZatvoriFiskalniRacun()
        {
            try
            {
                SubTotal subTotal = null;
                // FiskalniServis makes no printer calls: cash is trimmed so that card, or
                // otherwise credit, plus cash does not exceed Total. Example: Total 100, Kartica
                // 30, Gotovina 100 gives Gotovina 70; a cash-only payment of 120 becomes exactly
                // 100.
                if (Opcije.TipFp == Opcije.TipFpEnum.FiskalniServis)
                {
                    decimal total = (decimal)this.Total;
                    if (Kartica > 0)
                    {
                        if (Kartica + Gotovina > total)
                        {
                            Gotovina = total - Kartica;
                        }
                    }
                    else
                    {
                        if (Kredit > 0)
                        {
                            if (Kredit + Gotovina > total)
                            {
                                Gotovina = total - Kredit;
                            }
                        }
                    }
                    //Ako je plaćeno samo gotovinom, gotovina je ceo iznos
                    if (this.Gotovina != 0.00M && this.Kartica == 0.00M && this.Kredit == 0.00M && this.Racun == 0.00M)
                    {
                        this.Gotovina = total;
                    }
                    OnZavrsenRacun(false);
                    return;
                }
                // Reads the printer's subtotal; on an error the operator resolves it in ResiGresku
                // and the subtotal is read once more.
                subTotal = _kasa1.MedjuZbir("11", "0");
                if (fpErr != null)
                {
                    string errPoruka = "FP vraća grešku, Zaključivanje ovog računa nije moguće. Greška: " + fpErr.Description;
                    MsgBox.Greska(errPoruka);
                    errPoruka = "Otklonite grešku sa fiskalnim štampačem. Izaberite moguću opciju";
                    if (!ResiGresku(errPoruka))
                    {
                        return;
                    }
                    subTotal = _kasa1.MedjuZbir("11", "0");
                }
                // A missing subtotal becomes an empty one, so later code can test its Porez
                // instead of failing on null.
                if (subTotal == null)
                {
                    subTotal = new SubTotal();
                }
                Thread.Sleep(120);
                StatusFiskTrans status = _kasa1.Status_fisk_transakcije();
                // The current receipt's per-tariff tax amounts are kept as a fallback for the tax
                // calculation below.
                TekuciIsecak fisk = _kasa1.TekuciBon();
                // FiskalniServis has already returned above, so in practice this forces the amount
                // and the open flag only for Best.
                if (Opcije.TipFp == Opcije.TipFpEnum.Best || Opcije.TipFp == Opcije.TipFpEnum.FiskalniServis)
                {
                    status.Amount = this.Total;
                    status.Otvoren = "1";
                }
                // An Otvoren value starting with GRESKAO is handled like a reported error; fpErr
                // may be null here, so its description can be empty in the message.
                if ((fpErr != null) || status.Otvoren.StartsWith("GRESKAO"))
                {
                    MsgBox.Greska("FP vraća grešku, Zaključivanje ovog računa nije moguće. Greška: " + fpErr?.Description);
                    if (!ResiGresku("Ako ne ispravite grešku račun će biti storniran. \n\rDa li ste otklonili problem na fiskalnom štampaču (nastavi sa zaključivanjem)"))
                    {

                        return;
                    }
                }
                // Closing happens only when the printer reports an open receipt ("1"); for any
                // other value the method ends without closing, updating fields or raising
                // ZavrsenRacun.
                if (status.Otvoren == "1")
                {
                    Placanje placanje = new Placanje();

                    // The payment is built from the stored split fields, converted from decimal to
                    // double for the printer call.
                    placanje.Kes = Convert.ToDouble(this._gotovina);
                    placanje.Cek = Convert.ToDouble(this._racun);
                    placanje.Kartica = Convert.ToDouble(this._kartica);
                    placanje.Kredit = Convert.ToDouble(this._kredit);
                    // When the printer's amount exceeds the paid amount, cash is raised to the
                    // printer's amount: printer 150, UkupnoPlaceno 100 gives Kes and Gotovina 150.
                    // A nonzero Avans adds an "Iznos Avansa" line with two decimals.
                    if ((int)this.Placanje == 2)
                    {
                        if (status.Amount > UkupnoPlaceno)
                        {
                            placanje.Kes = status.Amount;
                            Gotovina = (decimal)placanje.Kes;
                        }
                        if (this.Avans == 0.00M)
                        {
                            _kasa1.ZatvoriRacunSaPlacanjem(this.UkupnoPlaceno, ref placanje);
                        }
                        else
                        {
                            _kasa1.ZatvoriRacunSaPlacanjem(this.UkupnoPlaceno, ref placanje, 0, String.Format("Iznos Avansa {0:n2}", this.Avans), "");
                        }
                    }
                    else
                    {
                        // Here Partner is passed as well, and a nonzero Avans replaces Opis with
                        // the Avans text.
                        if (this.Avans == 0.00M)
                        {
                            _kasa1.ZatvoriRacunSaPlacanjem(UkupnoPlaceno, ref placanje, 0, Opis, Partner);
                        }
                        else
                        {
                            _kasa1.ZatvoriRacunSaPlacanjem(UkupnoPlaceno, ref placanje, 0, String.Format("Iznos Avansa {0:n2}", this.Avans), Partner);
                        }
                    }
                    DateTime datum;
                    try
                    {
                        // Prefers the printer's clock for Datum and falls back to local time if
                        // the request throws.
                        datum = _kasa1.ZahtjevZaSatom();
                    }
                    catch (Exception)
                    {
                        datum = DateTime.Now;
                    }

                    this._datum = datum;
                    // The status is read again after closing; its amount, when not zero, overrides
                    // the subtotal as the receipt total uk.
                    status = _kasa1.Status_fisk_transakcije();

                    decimal uk = (decimal)subTotal.Total;
                    if (!status.Amount.Equals(0))
                        uk = (decimal)status.Amount;
                    //Ukoliko je uneseno veci iznos na kartici od placenog onda se to umanjuje
                    if (placanje.Kartica > 0)
                    {
                        if (placanje.Kartica + placanje.Kes > (double)uk)
                        {
                            placanje.Kes = (double)uk - placanje.Kartica;
                        }
                    }
                    else
                    {
                        if (placanje.Kredit > 0)
                        {
                            if (placanje.Kredit + placanje.Kes > (double)uk)
                            {
                                placanje.Kes = (double)uk - placanje.Kredit;
                            }
                        }
                    }
                    //Ako je plaćeno samo gotovinom, gotovina je ceo iznos
                    if (placanje.Kes != 0d && placanje.Kartica == 0d && placanje.Kredit == 0d && placanje.Cek == 0d)
                    {
                        placanje.Kes = (double)uk;
                    }

                    // The reconciled split is written back, so Gotovina, Kartica, Racun and Kredit
                    // now describe what the printer recorded.
                    this.Gotovina = (decimal)placanje.Kes;
                    this.Kartica = (decimal)placanje.Kartica;
                    this.Racun = (decimal)placanje.Cek;
                    this.Kredit = (decimal)placanje.Kredit;


                    // The fiscal receipt number from ZatvorenRacun replaces the default Dokument
                    // value.
                    string BrojFis = ZatvorenRacun.FiscReceipt;
                    _dokument = BrojFis;

                    // Index 0 holds the total and 1 to 8 the tax amounts A to H, the same layout
                    // MedjuZbir() builds; it is used when the printer's subtotal has no tax data
                    // or a tax sum of zero.
                    double[] poreskeStope = { (double)uk, fisk.Porez.TaxA, fisk.Porez.TaxB, fisk.Porez.TaxC, fisk.Porez.TaxD, fisk.Porez.TaxE, fisk.Porez.TaxF, fisk.Porez.TaxG, fisk.Porez.TaxH };
                    if (subTotal.Porez == null)
                    {
                        subTotal = new SubTotal(poreskeStope);
                    }
                    else if (Convert.ToDecimal(subTotal.Porez.TaxSum) == 0.00M)
                    {
                        subTotal = new SubTotal(poreskeStope);
                    }
                    // IznosPDV and IznosPoreza receive the same computed value.
                    this._iznos = uk;
                    this._iznosPoreza = (decimal)StopePoreza.Izracunaj(subTotal.Porez);

                    _iznosPdv = _iznosPoreza;
                    // PlacanjeFP and ZavrsenRacun(false) are the last steps, so subscribers see
                    // the block with every result field already filled.
                    this._placanjeFP = placanje;
                    OnZavrsenRacun(false);
                }
            }
            catch (Exception ex)
            {
                OnZavrsenRacun(true);
                MsgBox.Show("Greška kod zatvaranja fiskalnog računa, opis:" + ex.Message);
            }
        }

        /// <summary>
        /// Closes a receipt that is still open on the printer. It follows ZatvoriFiskalniRacun with
        /// these differences: tax rates are read first and stored, there is no FiskalniServis or
        /// Best override and no Avans text, uk falls back to Total instead of the subtotal, and the
        /// reconciled split is not written back to the payment fields.
        /// </summary>
        public void ZatvoriOtvoreniFiskalniRacun() //Kada greni Fp pa prebaci na race ostane otvren
        {
            try
            {
                //uzmi poreske stope iz racuna
                TrenPorez poreski = Kasa1.TrenPorez();
                // An error while reading the rates is reported but does not stop the method; the
                // closing error handling below decides whether to go on.
                if (fpErr != null)
                {
                    OnError("Štampač vraća grešku");
                }
                else
                {
                    // A zero rate for tariff A gets one retry after a short pause.
                    if (poreski.TaxA == 0.0)
                    {
                        Thread.Sleep(120);
                        poreski = Kasa1.TrenPorez();
                    }
                }
                // Rates are stored in StopePoreza only when no error was reported, so an error
                // keeps the previously stored rates.
                if (fpErr == null) //Nije sigurna da vraca dobre stope kada ima ovu gresku
                {
                    StopePoreza.PostaviStope(poreski);
                }
                SubTotal subTotal = _kasa1.MedjuZbir("11", "0");
                if (fpErr != null)
                {
                    string errPoruka = "FP vraća grešku, Zaključivanje ovog računa nije moguće. Greška: " + fpErr.Description;
                    MsgBox.Greska(errPoruka);
                    errPoruka = "Otklonite grešku sa fiskalnim štampačem. Izaberite moguću opciju";
                    if (!ResiGresku(errPoruka))
                    {
                        return;
                    }
                    subTotal = _kasa1.MedjuZbir("11", "0");
                }
                Thread.Sleep(120);
                StatusFiskTrans status = _kasa1.Status_fisk_transakcije();
                TekuciIsecak fisk = _kasa1.TekuciBon();
                if ((fpErr != null) || status.Otvoren.StartsWith("GRESKAO"))
                {
                    MsgBox.Greska("FP vraća grešku, Zaključivanje ovog računa nije moguće. Greška: " + fpErr?.Description);
                    if (!ResiGresku("Ako ne ispravite grešku račun će biti storniran. \n\rDa li ste otklonili problem na fiskalnom štampaču (nastavi sa zaključivanjem)"))
                    {

                        return;
                    }
                }
                if (status.Otvoren == "1")
                {
                    Placanje placanje = new Placanje();

                    placanje.Kes = Convert.ToDouble(this._gotovina);
                    placanje.Cek = Convert.ToDouble(this._racun);
                    placanje.Kartica = Convert.ToDouble(this._kartica);
                    placanje.Kredit = Convert.ToDouble(this._kredit);
                    if ((int)this.Placanje == 2)
                    {
                        if (status.Amount > UkupnoPlaceno)
                        {
                            placanje.Kes = status.Amount;
                            Gotovina = (decimal)placanje.Kes;
                        }
                        // Placanje 2 closes with only the paid amount; other values pass Opis and
                        // Partner.
                        _kasa1.ZatvoriRacunSaPlacanjem(this.UkupnoPlaceno, ref placanje);//gotovina
                    }
                    else
                    {
                        _kasa1.ZatvoriRacunSaPlacanjem(UkupnoPlaceno, ref placanje, 0, Opis, Partner);
                    }
                    DateTime datum;
                    try
                    {
                        datum = _kasa1.ZahtjevZaSatom();
                    }
                    catch (Exception)
                    {
                        datum = DateTime.Now;
                    }
                    this._datum = datum;
                    status = _kasa1.Status_fisk_transakcije();

                    // Total as fallback, replaced by the printer's amount after closing whenever
                    // that is not zero.
                    decimal uk = (decimal)this._total;
                    if (!status.Amount.Equals(0))
                        uk = (decimal)status.Amount;
                    //Ukoliko je uneseno veci iznos na kartici od placenog onda se to umanjuje
                    if (placanje.Kartica > 0)
                    {
                        if (placanje.Kartica + placanje.Kes > (double)uk)
                        {
                            placanje.Kes = (double)uk - placanje.Kartica;
                        }
                    }
                    else
                    {
                        if (placanje.Kredit > 0)
                        {
                            if (placanje.Kredit + placanje.Kes > (double)uk)
                            {
                                placanje.Kes = (double)uk - placanje.Kredit;
                            }
                        }
                    }
                    //Ako je plaćeno samo gotovinom, gotovina je ceo iznos
                    if (placanje.Kes != 0d && placanje.Kartica == 0d && placanje.Kredit == 0d && placanje.Cek == 0d)
                    {
                        placanje.Kes = (double)uk;
                    }
                    string BrojFis = ZatvorenRacun.FiscReceipt;
                    _dokument = BrojFis;

                    double[] poreskeStope = { (double)uk, fisk.Porez.TaxA, fisk.Porez.TaxB, fisk.Porez.TaxC, fisk.Porez.TaxD, fisk.Porez.TaxE, fisk.Porez.TaxF, fisk.Porez.TaxG, fisk.Porez.TaxH };
                    // A missing subtotal or one without tax data is rebuilt from the current
                    // receipt's tax amounts before the tax is computed.
                    if (subTotal == null)
                    {
                        subTotal = new SubTotal(poreskeStope);
                    }
                    if (subTotal.Porez == null)
                    {
                        subTotal = new SubTotal(poreskeStope);
                    }
                    this._iznos = uk;
                    this._iznosPoreza = (decimal)StopePoreza.Izracunaj(subTotal.Porez);

                    _iznosPdv = _iznosPoreza;
                    this._placanjeFP = placanje;
                    OnZavrsenRacun(false);
                }
            }
            catch (Exception ex)
            {
                OnZavrsenRacun(true);
                MsgBox.Show("Greška kod zatvaranja fiskalnog računa, opis:" + ex.Message);
            }
        }

        /// <summary>
        /// Raises Poruka only when something is subscribed; the text is otherwise discarded.
        /// </summary>
        void OnPoruka(string tekst)
        {
            if (Poruka != null)
                Poruka(tekst);
        }
        void OnZavrsenRacun(bool greska)
        {
            if (ZavrsenRacun != null)
                ZavrsenRacun(this, greska);
        }

        #endregion

        #region Properties

        public int Broj
        {
            get { return _broj; }
            set { _broj = value; }
        }

        public int BrojKasaFP
        {
            get { return _brojKasaFp; }
            set { _brojKasaFp = value; }
        }

        public string Dokument
        {
            get { return _dokument; }
            set { _dokument = value; }
        }

        public string Partner
        {
            get { return _partner; }
            set { _partner = value; }
        }

        public int Promena
        {
            get { return _promena; }
            set { _promena = value; }
        }

        public int Placanje
        {
            get { return _placanje; }
            set { _placanje = value; }
        }

        public string Objekat
        {
            get { return _objekat; }
            set { _objekat = value; }
        }

        public string Kasa
        {
            get { return _kasa; }
            set { _kasa = value; }
        }

        public string Faktura
        {
            get { return _faktura; }
            set { _faktura = value; }
        }

        public DateTime Datum
        {
            get { return _datum; }
            set { _datum = value; }
        }

        public int ExterniBroj
        {
            get { return _externiBroj; }
            set { _externiBroj = value; }
        }

        /// <summary>
        /// Set by Zbir to the rounded sum of line amounts; it is the fallback total when closing
        /// and the single line price in Zamena mode.
        /// </summary>
        public double Total
        {
            get { return _total; }
            set { _total = value; }
        }

        public decimal Iznos
        {
            get { return _iznos; }
            set { _iznos = value; }
        }

        public bool Storno
        {
            get { return _storno; }
            set { _storno = value; }
        }

        /// <summary>
        /// The paid amount the closing methods hand to the printer.
        /// </summary>
        public double UkupnoPlaceno
        {
            get { return _ukupnoPlaceno; }
            set { _ukupnoPlaceno = value; }
        }

        /// <summary>
        /// Input for closing, and after closing the cash part as reconciled against the printer's
        /// total.
        /// </summary>
        public decimal Gotovina
        {
            get { return _gotovina; }
            set { _gotovina = value; }
        }

        public decimal Kartica
        {
            get { return _kartica; }
            set { _kartica = value; }
        }

        public decimal Racun
        {
            get { return _racun; }
            set { _racun = value; }
        }

        public decimal Kredit
        {
            get { return _kredit; }
            set { _kredit = value; }
        }

        public int BrojRata
        {
            get { return _brojRata; }
            set { _brojRata = value; }
        }

        public decimal PopustNaRacun
        {
            get { return _popustNaRacun; }
            set { _popustNaRacun = value; }
        }

        /// <summary>
        /// A nonzero value adds an "Iznos Avansa" text line when ZatvoriFiskalniRacun closes the
        /// receipt.
        /// </summary>
        public decimal Avans { get; set; }

        public string PartnerPopust
        {
            get { return _partnerPopust; }
            set { _partnerPopust = value; }
        }

        public decimal PopustIznos
        {
            get { return _popustIznos; }
            set { _popustIznos = value; }
        }

        public decimal IznosPDV
        {
            get { return _iznosPdv; }
            set { _iznosPdv = value; }
        }

        public decimal Iznos2
        {
            get { return _iznos2; }
            set { _iznos2 = value; }
        }

        public short CardID
        {
            get { return _cardId; }
            set { _cardId = value; }
        }

        public string BrojKartice
        {
            get { return _brojKartice; }
            set { _brojKartice = value; }
        }

        public string Opis
        {
            get { return _opis; }
            set { _opis = value; }
        }

        public int ValidacijaID
        {
            get { return _validacijaId; }
            set { _validacijaId = value; }
        }

        public DateTime Valuta
        {
            get { return _valuta; }
            set { _valuta = value; }
        }

        public short Zakljucenje
        {
            get { return _zakljucenje; }
            set { _zakljucenje = value; }
        }

        /// <summary>
        /// When true, Stampa sends Total as one line instead of the items in Stavke.
        /// </summary>
        public bool Zamena
        {
            get { return _zamena; }
            set { _zamena = value; }
        }

        public bool PoslatNaFP
        {
            get { return _poslatNaFp; }
            set { _poslatNaFp = value; }
        }

        public List<StavkaFP> Stavke
        {
            get { return _stavke; }
            set { _stavke = value; }
        }

        public decimal Porudzba { get; set; }

        #endregion

        #region Metode

        /// <summary>
        /// Computes the net and gross totals over every line, voided ones included, each rounded to
        /// two decimals with banker's rounding. Example: Iznos 45.50 and 50.00, IznosBruto 50 and
        /// 55 give 95.50 net and 105.00 gross, so PopustIznos becomes 9.50 and Total 95.5.
        /// </summary>
        public decimal Zbir()
        {
            decimal sum1 = new decimal(0);
            decimal sum2 = new decimal(0);
            sum1 = Math.Round(Stavke.Sum(x => x.Iznos), 2);
            sum2 = (decimal)Stavke.Sum(x => x.IznosBruto);
            sum2 = decimal.Round(sum2, 2);
            _popustIznos = sum2 - sum1;
            _total = (double)sum1;
            return sum1;
        }

        /// <summary>
        /// Writes the block to KasaBlokFP.xml in the current working directory, replacing any
        /// earlier file; FromXml reads the same file back.
        /// </summary>
        public void ToXml()
        {
            try
            {
                XmlSerializer s = new XmlSerializer(this.GetType());
                TextWriter w = new StreamWriter("KasaBlokFP.xml");
                s.Serialize(w, this);
                w.Close();
                w.Dispose();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Reads the block written by ToXml; a missing file throws. The result comes from the
        /// parameterless constructor, so it has a fresh event log and no printer, and Kasa1 must be
        /// set again before printing.
        /// </summary>
        public static KasaBlokFP FromXml()
        {
            try
            {
                string pth = string.Empty;
                pth = "KasaBlokFP.xml";
                if (!File.Exists(pth))
                {
                    throw new Exception("Nije moguće pročitati poslednji kasa blok");
                }
                XmlSerializer s = new XmlSerializer(typeof(KasaBlokFP));
                using (TextReader r = new StreamReader(pth))
                {
                    return (KasaBlokFP)s.Deserialize(r);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Writes any collected printer events to ZaltaRioKasa.log and detaches from the printer. A
        /// failed write is ignored, and the method runs only once.
        /// </summary>
        public void Dispose()
        {
            Dispose(false);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Guards Dispose so the log is written and the handler detached only once.
        /// </summary>
        private bool disposed = false;
        public void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // Errors while writing the log are swallowed so disposal always finishes and
                // detaches the handler.
                if (EventLog != null && EventLog.Events.Count > 0)
                {
                    try
                    {
                        EventLog.WriteToFile("ZaltaRioKasa.log");
                    }
                    catch (Exception)
                    {
                    }
                }
                // Detaches the handler from the currently assigned printer only.
                if (_kasa1 != null)
                {
                    Kasa1.KasaProgress -= Kasa1_KasaProgress;
                }
                disposed = true;
            }
        }

        #endregion

        /// <summary>
        /// Merges non-voided lines that share a Sifra: the first such line gets the summed
        /// quantity, then every line with that code whose quantity differs from the sum is removed,
        /// voided ones included. Example: quantities 2 and 3 for one code leave a single line with
        /// 5. It returns true whenever at least one non-voided line exists, whether or not any code
        /// repeated.
        /// </summary>
        public bool ProveriDuplikate()
        {
            var grupisan =

            Stavke.Where(s => !s.Storno).GroupBy(s => new { s.Sifra }).Select(g => new { Sifra = g.Key.Sifra, Cnt = g.Count(s => !s.Storno), Kol = g.Sum(s => s.Kolicina) }).ToList();


            int duzina = grupisan.Count;
            if (duzina > 0)
            {
                for (int i = 0; i < duzina; i++)
                {
                    int sif = grupisan[i].Sifra;
                    decimal kol = grupisan[i].Kol;
                    // The first line with the code that is not voided holds the sum.
                    StavkaFP pStavka = Stavke.First(s => s.Sifra == sif && !s.Storno);
                    pStavka.Kolicina = kol;
                    Stavke.RemoveAll(p => p.Sifra == sif && p.Kolicina != kol);
                }
            }
            return grupisan.Count > 0;
        }

        /// <summary>
        /// Builds the local subtotal in the layout the printer's subtotal uses: index 0 holds the
        /// total and 1 to 8 the sums for tariffs A to H. Every line is counted, voided ones
        /// included, and only the total is rounded. Example: A lines summing to 100 and B lines to
        /// 20 give 120, 100, 20, then zeros.
        /// </summary>
        public SubTotal MedjuZbir()
        {

            var grupisan =

            Stavke.GroupBy(s => new { s.Tarifa }).Select(g => new { Tarifa = g.Key.Tarifa, Iznos = g.Sum(s => s.Iznos) }).ToList();

            double[] iznosi = new double[9];

            decimal ukupno = 0;
            int duzina = grupisan.Count;
            for (int i = 0; i < duzina; i++)
            {
                ukupno += grupisan[i].Iznos;

                // A tariff other than A to H has no slot but still counts in the total at index 0.
                if (grupisan[i].Tarifa == "A")
                {
                    iznosi[1] = (double)grupisan[i].Iznos;
                }
                if (grupisan[i].Tarifa == "B")
                {
                    iznosi[2] = (double)grupisan[i].Iznos;
                }
                if (grupisan[i].Tarifa == "C")
                {
                    iznosi[3] = (double)grupisan[i].Iznos;
                }
                if (grupisan[i].Tarifa == "D")
                {
                    iznosi[4] = (double)grupisan[i].Iznos;
                }
                if (grupisan[i].Tarifa == "E")
                {
                    iznosi[5] = (double)grupisan[i].Iznos;
                }
                if (grupisan[i].Tarifa == "F")
                {
                    iznosi[6] = (double)grupisan[i].Iznos;
                }
                if (grupisan[i].Tarifa == "G")
                {
                    iznosi[7] = (double)grupisan[i].Iznos;
                }
                if (grupisan[i].Tarifa == "H")
                {
                    iznosi[8] = (double)grupisan[i].Iznos;
                }

            }
            // The total is rounded to 2 decimals.
            iznosi[0] = (double)(Decimal.Round(ukupno, 2));
            return new SubTotal(iznosi);
        }
    }
}
