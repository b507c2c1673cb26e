/*
 * Drives a fiscal device by exchanging files under c:\HCP. A request is written into KOMANDE,
 * placed in TO_FP, and a CMD.OK flag copied beside it; the code reads the flag's disappearance as
 * the device taking the command, and a same-named .ERR in FROM_FP as failure. Izvrsi, Displej and
 * Depozit build a COMMAND, name it with DajIme and pass it to PosaljiXml, while PosaljiPlu and
 * PosaljiRcp run a similar flow for whole PLU and RECEIPT data sets. DajIme sets _timeOut, and
 * PosaljiXml reads it together with _komanda, so each call on an instance depends on the previous
 * one having finished. All waiting is Thread.Sleep on the calling thread.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using log4net;


namespace ZaltaRio.FP.Best
{
    public class Cmd : ICmd
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Text of the last .ERR file or exception. Success never clears it, so it can hold an
        /// older error.
        /// </summary>
        private string _greska;
        /// <summary>
        /// When false, PosaljiXml returns true right after placing the request in TO_FP, without
        /// raising the flag or looking for a reply.
        /// </summary>
        private bool _slanje = true;

        /// <summary>
        /// Created and disposed around each dialog use, so it is null between calls.
        /// </summary>
        private FormCekajOdgovor frmCekaj = null;

        #region Polja
        /// <summary>
        /// Set by Izvrsi, Displej and Depozit and read by PosaljiXml to pick the extra waits after
        /// the flag clears.
        /// </summary>
        private KomandaHcp _komanda;
        /// <summary>
        /// Milliseconds. DajIme overwrites it for every command, and PosaljiXml sleeps on it and
        /// passes it to the wait dialog.
        /// </summary>
        private int _timeOut = 400;
        #endregion

        #region Properties

        public bool Slanje
        {
            get { return _slanje; }
            set
            {
                _slanje = value;
            }
        }
        public string Greska
        {
            get { return _greska; }
            set
            {
                _greska = value;
            }
        }
        #endregion

        private class Fajlovi
        {
            private string _fajl;

            private string _ok;
            private string _odgovorOk;
            private string _greska;
            public string Fajl
            {
                get { return _fajl; }
                set { _fajl = value; }
            }
            public string OkToFp { get { return @"c:\HCP\TO_FP\CMD.OK"; } }
            public string Ok { get { return @"c:\HCP\KOMANDE\CMD.OK"; } }

        }
        /// <summary>
        /// The member name itself becomes the CMD text via ToString, so renaming a member changes
        /// what is sent to the device.
        /// </summary>
        public enum KomandaHcp
        {
            Z_REPORT,
            X_REPORT,
            SUMMARY_REPORT,
            DELETE_ALL_PLU,
            STORNO_RECEIPT,
            READ_PLU,
            PRINT_PLU_BASE,
            READ_VATS,
            RECEIPT_STATE,
            Z_STATE,
            DEVICE_STATE,
            JOURNAL_READ,
            JOURNAL_DELETE,
            CASH_IN,
            CASH_OUT,
            GLOBAL_SURCHARGE_DISCOUNT,
            BEEP,
            ROLL_PAPER,
            OPEN_DRAWER,
            DISPLAY
        };

        /// <summary>
        /// Exceptions, including ArgumentOutOfRangeException from DajIme, are logged and returned
        /// as false. In offline mode, true is returned before any file work, but _komanda is still
        /// updated.
        /// </summary>
        public bool Izvrsi(KomandaHcp komanda)
        {
            _komanda = komanda;
            if (Opcije.OffLineMod) return true;
            bool komOK = false;
            var command = new COMMAND
            {
                Items = new[]
                {
                    new COMMANDDATA
                    {
                        CMD = komanda.ToString()
                    }
                }
            };

            try
            {
                string ime = DajIme(komanda);
                string fajl = @"c:\HCP\KOMANDE\" + ime;
                if (PosaljiXml(command, fajl, ime)) komOK = true;
            }
            catch (Exception e)
            {
                komOK = false;
                log.Error("Greška - Komanda: " + komanda, e);
            }

            return komOK;
        }
        /// <summary>
        /// Prikaz poruke u displeju
        /// <CMD CMD="DISPLAY" from="E" to="C" ROW_1="drakulaA   1.7" ROW_2="CENA            70" />
        /// </summary>
        /// <param name="red1"></param>
        /// <param name="red2"></param>
        /// <returns></returns>
        public bool Displej(string red1, string red2)
        {
            // Same flow as Izvrsi with ROW_1 and ROW_2 added, except that exceptions are swallowed
            // without logging.
            if (Opcije.OffLineMod) return true;
            _komanda = KomandaHcp.DISPLAY;
            bool komOK = false;
            var command = new COMMAND
            {
                Items = new[]
                {
                    new COMMANDDATA
                    {
                        CMD = _komanda.ToString(),
                        ROW_1 = red1,
                        ROW_2 = red2,
                    }
                }
            };

            try
            {
                string ime = DajIme(_komanda);
                string fajl = @"c:\HCP\KOMANDE\" + ime;
                if (PosaljiXml(command, fajl, ime)) komOK = true;
            }
            catch (Exception)
            {
                komOK = false;
            }

            return komOK;
        }
        /// <summary>
        /// Only CASH_IN and CASH_OUT are accepted. A negative amount is sent as CASH_OUT with its
        /// absolute value, so CASH_IN with -50 sends CASH_OUT with VALUE "50.00".
        /// </summary>
        public bool Depozit(KomandaHcp komanda, double depozit)
        {
            if (Opcije.OffLineMod) return true;
            if (komanda != KomandaHcp.CASH_IN && komanda != KomandaHcp.CASH_OUT) return false;
            // Recorded before the sign check, so a negative CASH_IN leaves _komanda as CASH_IN.
            // Neither command is in PosaljiXml's long-wait lists.
            _komanda = komanda;
            if (depozit < 0)
            {
                depozit = -depozit;
                komanda = KomandaHcp.CASH_OUT;
            }
            bool komOK = false;
            var command = new COMMAND
            {
                Items = new[]
                {
                    new COMMANDDATA
                    {
                        CMD = komanda.ToString(),
                        VALUE = depozit.ToString("0.00", CultureInfo.InvariantCulture)                        
                    }
                }
            };

            try
            {
                string ime = DajIme(komanda);
                string fajl = @"c:\HCP\KOMANDE\" + ime;
                if (PosaljiXml(command, fajl, ime)) komOK = true;
            }
            catch (Exception)
            {
                komOK = false;
            }

            return komOK;
        }
        
        /// <summary>
        /// Returns the path of the template CMD.OK in KOMANDE, creating an empty one if absent.
        /// Callers copy it into TO_FP to raise the flag.
        /// </summary>
        public string DajCmdOk()
        {
            string fajlOkTopFp = @"c:\HCP\KOMANDE\CMD.OK";
            if (File.Exists(fajlOkTopFp))
            {
                return fajlOkTopFp;

            }
            var fs = new FileStream(fajlOkTopFp, FileMode.Create);
            fs.Close();
            return fajlOkTopFp;
        }

        private bool PosaljiXml(COMMAND cmd1, string fajl, string ime)
        {
            if (Opcije.OffLineMod) return true;
            string fajlTopFp = @"c:\HCP\TO_FP\CMD.OK";
            string fajlTp = @"c:\HCP\TO_FP\" + ime;

            // A flag still in TO_FP means the previous command was not taken. Answering Yes
            // abandons this call with nothing sent.
            if (File.Exists(fajlTopFp))
            {
                DialogResult d =
                    MessageBox.Show(
                        @"Prethodna komanda štampaču nije izvršena, da bi nastavili sa radom neophodno je da se ova operacija izvrši. Da prekinem komandu?", @"Problem u komunikaciji sa kasom",
                        MessageBoxButtons.YesNo
                        );
                if (d == DialogResult.Yes)
                {
                    return false;
                }
            }

            // Answering No here keeps the old command and returns false. Answering Yes deletes the
            // flag and every *.xml in TO_FP so the new request starts alone.
            if (File.Exists(fajlTopFp))
            {
                DialogResult d =
                    MessageBox.Show(
                        @"Nije moguće nastaviti sa radom dok se ne otkaže prethodna komanda! Otkaži komandu?", @"Problem u komunikaciji sa kasom",
                        MessageBoxButtons.YesNo
                        );
                if (d == DialogResult.No)
                {
                    return false;
                }

                File.Delete(fajlTopFp);
                foreach (var xmlFajl in Directory.GetFiles(@"c:\HCP\TO_FP\", "*.xml"))
                {
                    File.Delete(xmlFajl);
                }
                log.Info("Izbrisani fajlovi fajlOkTopFp i TOFP/*.xml");
            }

            bool komOK = false;
            if (cmd1 == null) return false;
            // Serialized into KOMANDE and then moved, so the request only appears in TO_FP once it
            // has been fully written.
            var ser = new XmlSerializer(cmd1.GetType());
            using (var writer = new StreamWriter(fajl))
            {
                ser.Serialize(writer, cmd1);
                writer.Close();
                writer.Dispose();
            }
            string fajlOkTopFp = DajCmdOk();

            File.Move(fajl, fajlTp);
            // Clears stale replies with this base name so they cannot be read as this command's
            // result. DajIme always ends names in upper-case ".XML", which these Replace calls
            // rely on.
            File.Delete("c:\\HCP\\FROM_FP\\" + ime.Replace(".XML", ".OK"));
            File.Delete("c:\\HCP\\FROM_FP\\" + ime.Replace(".XML", ".ERR"));

            Thread.Sleep(205);
            if (!Slanje) return true;
            // File.Copy without overwrite needs the flag to be absent, which the prompts above
            // ensure.
            File.Copy(fajlOkTopFp, fajlTopFp);
            Thread.Sleep(205);

            bool isOkCmd = false;

            // After _timeOut ms, the flag is polled every 200 ms. If it is still present after 6
            // polls (about 1.2 s), FormCekajOdgovor.Prikaz is shown. For DISPLAY that is about
            // 205+205+200+1200 ms after the move.
            if (File.Exists(fajlTopFp))
            {
                Thread.Sleep(_timeOut);
                int br = 0;
                bool dugo = false;
                while (File.Exists(fajlTopFp))
                {
                    br++;
                    Thread.Sleep(200);
                    if (br > 5)
                    {
                        dugo = true;
                        break;
                    }
                }
                if (dugo)
                {
                    //Show err and retry
                    frmCekaj = new FormCekajOdgovor();
                    bool ok = frmCekaj.Prikaz(ime);
                    bool greska = frmCekaj.VracaGresku;
                    frmCekaj.Dispose();
                    frmCekaj = null;
                    // On a failed dialog, the request is moved to KOMANDE\Greske, replacing any
                    // file of the same name there, the flag and request are removed, and false is
                    // returned.
                    if (!ok)
                    {
                        string f1 = @"c:\HCP\KOMANDE\Greske\" + ime;
                        File.Delete(f1);
                        if (File.Exists(fajlTp)) File.Move(fajlTp, f1);
                        File.Delete(fajlTopFp);
                        File.Delete(fajlTp);
                        komOK = false;
                        isOkCmd = false;
                        return false;
                    }
                    // This is the only place isOkCmd can become true. A flag that clears during
                    // polling leaves it false, which selects the branch below.
                    isOkCmd = !greska;
                }
            }

            // For JOURNAL_READ, Z_REPORT, JOURNAL_DELETE, DELETE_ALL_PLU and READ_PLU, the code
            // polls every 500 ms for the .OK reply. It stops on .ERR or after 21 tries (about 10.5
            // s), then shows a wait dialog given _timeOut, for example 15000 for DELETE_ALL_PLU.
            if (!isOkCmd)
            {
                if (_komanda == KomandaHcp.JOURNAL_READ || _komanda == KomandaHcp.Z_REPORT || _komanda == KomandaHcp.JOURNAL_DELETE || _komanda == KomandaHcp.DELETE_ALL_PLU || _komanda == KomandaHcp.READ_PLU)
                {
                    int br = 0;
                    while (!File.Exists(@"c:\HCP\FROM_FP\" + ime.Replace(".XML", ".OK")))
                    {
                        br++;
                        Thread.Sleep(500);
                        log.Info(string.Format("Komanda {0} čeka odgovor {1} x", _komanda.ToString(), br));
                        if (File.Exists(@"c:\HCP\FROM_FP\" + ime.Replace(".XML", ".ERR")) || br > 20)
                        {
                            break;
                        }
                    }
                    frmCekaj = new FormCekajOdgovor();
                    frmCekaj.PrikazCekanja(_timeOut, "Sačekajte da se operacija završi...");
                    frmCekaj.Dispose();
                    frmCekaj = null;
                }

            }
            else
            {
                // After a dialog success, only the two journal commands get a further wait, each
                // with its own message.
                if (_komanda == KomandaHcp.JOURNAL_READ || _komanda == KomandaHcp.JOURNAL_DELETE)
                {
                    string poruka = "";
                    if (_komanda == KomandaHcp.JOURNAL_READ)
                    {
                        poruka = "Čitanje žurnala, ova operacija traje malo duže pa vas molim da sačekate.";
                    }
                    else
                    {
                        poruka = "Brisanje žurnala, ova operacija traje malo duže pa vas molim da sačekate.";
                    }
                    frmCekaj = new FormCekajOdgovor();
                    frmCekaj.PrikazCekanja(_timeOut, poruka);
                    frmCekaj.Dispose();
                    frmCekaj = null;
                }
            }

            // The result rests only on the .ERR file: if present, its text goes into Greska and
            // false is returned; if absent, true is returned even when no .OK arrived.
            string isErrFile = "c:\\HCP\\FROM_FP\\" + ime.Replace(".XML", ".ERR");
            if (File.Exists(isErrFile))
            {
                StreamReader reader = File.OpenText(isErrFile);
                Greska = reader.ReadToEnd();
                komOK = false;
            }
            else
            {
                komOK = true;
            }
            return komOK;
        }

        /// <summary>
        /// Builds "CMD_" + tag + ticks + ".XML" and sets _timeOut, 500 ms unless a case changes it.
        /// Z_REPORT gives "CMD_ZREPORT…XML" with 5000, and X_REPORT gives "CMD_…XML" with 500.
        /// Journal timeouts are Opcije seconds times 1000. Values outside the enum throw.
        /// </summary>
        private string DajIme(KomandaHcp komanda)
        {
            string vreme1 = DateTime.Now.Ticks.ToString(CultureInfo.InvariantCulture);
            _timeOut = 500;
            string ime = "";
            switch (komanda)
            {
                case KomandaHcp.Z_REPORT:
                    ime = "ZREPORT";
                    _timeOut = 5000;
                    break;
                case KomandaHcp.X_REPORT:
                    break;
                case KomandaHcp.SUMMARY_REPORT:
                    ime = "sum";
                    break;
                case KomandaHcp.DELETE_ALL_PLU:
                    _timeOut = 15000;
                    ime = "brisi";
                    break;
                case KomandaHcp.STORNO_RECEIPT:
                    _timeOut = 1000;
                    ime = "storno";
                    break;
                case KomandaHcp.PRINT_PLU_BASE:
                    break;
                case KomandaHcp.READ_PLU:
                    _timeOut = 5000;
                    break;
                case KomandaHcp.READ_VATS:
                    ime = "vats";
                    break;
                case KomandaHcp.RECEIPT_STATE:
                    break;
                case KomandaHcp.Z_STATE:
                    break;
                case KomandaHcp.DEVICE_STATE:
                    break;
                case KomandaHcp.JOURNAL_READ:
                    ime = "ZIRNAL";
                    _timeOut = Opcije.BestJurnalReadTimeOut*1000;
                    break;
                case KomandaHcp.JOURNAL_DELETE:
                    ime = "BRISIZIRNAL";
                    _timeOut = Opcije.BestJurnalDeleteTimeOut*1000;
                    break;
                case KomandaHcp.CASH_IN:
                    break;
                case KomandaHcp.CASH_OUT:
                    break;
                case KomandaHcp.GLOBAL_SURCHARGE_DISCOUNT:
                    break;
                case KomandaHcp.BEEP:
                    _timeOut = 200;
                    break;
                case KomandaHcp.ROLL_PAPER:
                    _timeOut = 200;
                    break;
                case KomandaHcp.OPEN_DRAWER:
                    break;
                case KomandaHcp.DISPLAY:
                    _timeOut = 200;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("komanda");
            }
            ime = "CMD_" + ime + vreme1 + ".XML";
            return ime;
        }

        /// <summary>
        /// Ignores OffLineMod and Slanje. The request is copied, not moved, so it also stays in
        /// KOMANDE. There is no prompt for a leftover flag: File.Copy then throws, and the catch
        /// returns false with the exception text in Greska.
        /// </summary>
        public bool PosaljiPlu(PLU plu)
        {
            try
            {
                long vreme1 = DateTime.Now.Ticks;
                string ime = string.Format("PLU_{0}.XML", vreme1);
                string fajl = @"c:\HCP\KOMANDE\" + ime;
                plu.WriteXml(fajl);
                string fajlTp = @"c:\HCP\TO_FP\" + ime;

                File.Delete(@"c:\HCP\FROM_FP\" + ime.Replace(".XML", ".ERR"));
                File.Delete(@"c:\HCP\FROM_FP\" + ime.Replace(".XML", ".OK"));

                File.Copy(fajl, fajlTp);
                string fajlOkTopFp = DajCmdOk();
                string fajlTopFp = @"c:\HCP\TO_FP\CMD.OK";
                File.Copy(fajlOkTopFp, fajlTopFp);

                // Initial wait before the same 6-poll, 205 ms flag check and failure dialog used
                // by PosaljiXml.
                Thread.Sleep(400);

                if (File.Exists(fajlTopFp))
                {
                    int br = 0;
                    bool dugo = false;
                    while (File.Exists(fajlTopFp))
                    {
                        br++;
                        Thread.Sleep(205);
                        if (br > 5)
                        {
                            dugo = true;
                            break;
                        }
                    }
                    if (dugo)
                    {
                        //Show err and retry
                        frmCekaj = new FormCekajOdgovor();
                        bool ok = frmCekaj.Prikaz(ime);
                        frmCekaj.Dispose();
                        frmCekaj = null;
                        if (!ok)
                        {
                            string f1 = @"c:\HCP\KOMANDE\Greske\" + ime;
                            File.Delete(f1);
                            if (File.Exists(fajlTp)) File.Move(fajlTp, f1);
                            File.Delete(fajlTopFp);
                            File.Delete(fajlTp);
                            return false;
                        }
                    }
                }

                // For lists over 100 rows this loop polls every 500 ms for .OK and stops on .ERR or
                // after 21 tries, about 10.5 s. It then waits a further 3 s.
                if (plu.DATA.Count > 100)
                {
                    int br = 0;
                    while (!File.Exists(@"c:\HCP\FROM_FP\" + ime.Replace(".XML", ".OK")))
                    {
                        br++;
                        Thread.Sleep(500);
                        if (File.Exists(@"c:\HCP\FROM_FP\" + ime.Replace(".XML", ".ERR")) || br > 20)
                        {
                            break;
                        }
                    }
                    Thread.Sleep(3000);
                }


                // Lists of 100 rows or fewer reach this check about 0.4–1.6 s after the flag goes
                // up, so a later .ERR is not seen.
                string isErrFile = "c:\\HCP\\FROM_FP\\" + ime.Replace(".XML", ".ERR");
                if (File.Exists(isErrFile))
                {
                    StreamReader reader = File.OpenText(isErrFile);
                    Greska = reader.ReadToEnd();
                    return false;
                }
                
                return true;
            }
            catch (Exception e)
            {

                Greska = e.ToString();
                return false;
            }
        }

        /// <summary>
        /// Same flow as PosaljiPlu for a RECEIPT, with a 450 ms initial wait and no polling for a
        /// .OK reply.
        /// </summary>
        public bool PosaljiRcp(RECEIPT rcp)
        {
            try
            {
                long vreme1 = DateTime.Now.Ticks;
                string ime = string.Format("RCP_{0}.XML", vreme1);
                string fajl = @"c:\HCP\KOMANDE\" + ime;
                rcp.WriteXml(fajl);
                string fajlTp = @"c:\HCP\TO_FP\" + ime;

                File.Delete(@"c:\HCP\FROM_FP\" + ime.Replace(".XML", ".ERR"));
                File.Delete(@"c:\HCP\FROM_FP\" + ime.Replace(".XML", ".OK"));
                File.Copy(fajl, fajlTp);

                string fajlOkTopFp = DajCmdOk();
                string fajlTopFp = @"c:\HCP\TO_FP\CMD.OK";
                File.Copy(fajlOkTopFp, fajlTopFp);
                Thread.Sleep(450);
                if (File.Exists(fajlTopFp))
                {
                    int br = 0;
                    bool dugo = false;
                    while (File.Exists(fajlTopFp))
                    {
                        br++;
                        Thread.Sleep(205);
                        if (br > 5)
                        {
                            dugo = true;
                            break;
                        }
                    }
                    if (dugo)
                    {
                        //Show err and retry
                        frmCekaj = new FormCekajOdgovor();
                        bool ok = frmCekaj.Prikaz(ime);
                        frmCekaj.Dispose();
                        frmCekaj = null;
                        if (!ok)
                        {
                            string f1 = @"c:\HCP\KOMANDE\Greske\" + ime;
                            File.Delete(f1);
                            if (File.Exists(fajlTp)) File.Move(fajlTp, f1);
                            File.Delete(fajlTopFp);
                            File.Delete(fajlTp);
                            return false;
                        }
                    }
                }

                // The only pause before the .ERR check. An error file written after it leaves the
                // result true.
                Thread.Sleep(500);

                string isErrFile = "c:\\HCP\\FROM_FP\\" + ime.Replace(".XML", ".ERR");
                if (File.Exists(isErrFile))
                {
                    StreamReader reader = File.OpenText(isErrFile);
                    Greska = reader.ReadToEnd();
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {

                Greska = e.ToString();
                return false;
            }
        }
    }
}
