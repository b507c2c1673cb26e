using System;
using System.Windows.Forms;
using System.IO;
using log4net;
using System.Reflection;

namespace ZaltaRio.FP
{
    /// <summary>
    /// Forma koja se pojavi u slucaju da kasa ne odgovori na zadati zahtev.
    /// Ceka se da se izvrsi operacija i dobije OK signal.
    /// </summary>
    public partial class FormCekajOdgovor : System.Windows.Forms.Form
    {
        private string _fajl;
        private bool _vracaGresku;
        private int _sekundi;
        static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Da li fajl za komandu koji je poslat vraca ERR fajl (nije uspesno zakljucen)
        /// </summary>
        public bool VracaGresku
        {
            // Only timer1_Tick sets this, and only to true, when an .ERR reply is found. Nothing
            // in this form resets it, so a reused instance keeps the earlier value.
            get { return _vracaGresku; }
            set { _vracaGresku = value; }
        }
        private String porukaSek="Sačekajte još: {0} sekundi";
        /// <summary>
        /// Konstruktor
        /// </summary>
        public FormCekajOdgovor()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Prikaz čekanja uz zadati ceo broj sekundi
        /// </summary>
        /// <param name="sekundi">Izračunate sekunde čekanja</param>
        /// <param name="poruka">Poruka koja se pojavljuje na ekranu</param>
        public bool PrikazCekanja(int sekundi, string poruka)
        {
            // Values above 100 are taken as milliseconds: 5000 gives 5 s, 30 stays 30 s, and 0
            // gives 5 s. Values from 101 to 999 give 0, so the dialog closes on the first tick.
            if (sekundi > 100)
                _sekundi = sekundi / 1000;
            else
                _sekundi = sekundi;
            if(sekundi==0)
                _sekundi = 5;
            Application.DoEvents();
            lblSekundi.Text = "Sačekajte ...";
            lblSekundi.Visible=true;
            this.timer1.Enabled = false;
            // timer2 ticks every 1000 ms to count _sekundi down, while timer1's file checks stay
            // off in this mode.
            this.timer2.Enabled = true;
            lblPoruka.Text = poruka;
            this.btnIzlaz.Visible = false;
            ShowDialog();
            // Always returns true; the dialog result is not inspected.
            return true;
        }

        /// <summary>
        /// Prikazuje formu za cekanje odgovora i podešava tajmere tako da reaguje na zahtev
        /// </summary>
        /// <param name="fajl">xml fajl koji se trazi da se zakljuci</param>
         /// <returns>Da li se zatvaranje desilo zbog otkaza operacije ili grešaka u komunikaciji pri slanju</returns>
        public bool Prikaz(string fajl)
        {
            log.Info("Otvorena forma za čekanje odgovora za fajl: "+fajl);
            _fajl = fajl;
            // Completion is signalled by CMD.OK disappearing from TO_FP, and timer1 polls for the
            // same condition as well.
            fileSystemWatcher1.Path  ="c:\\HCP\\TO_FP\\";
            fileSystemWatcher1.Filter = "CMD.OK";
            fileSystemWatcher1.Deleted += new FileSystemEventHandler(OkFajl_Deleted);
            progressBar1.Maximum = 100;
            progressBar1.Value = 50;
            progressBar1.Style = ProgressBarStyle.Marquee;
            progressBar1.Visible = true;
            Application.DoEvents();
            lblPoruka.Text = "Štampač ne daje odgovor na operaciju koja je zadata. Proverite da li je kasa uključena i da li je pokrenut program za komunikaciju sa kasom (HCP). Ako je sve uredu Sačekajte da se operacija završi. Ako traje previše dugo prekinite operaciju.";
            fileSystemWatcher1.EnableRaisingEvents = true;
            this.timer1.Enabled = true;
            Application.DoEvents();
            // The dialog returns OK from the watcher, timer1 or timer2, and Cancel from btnIzlaz
            // or Esc, so false means the user stopped waiting.
            DialogResult result = ShowDialog();
            // Watching and polling stop once the dialog returns, whichever path closed it.
            fileSystemWatcher1.EnableRaisingEvents = false;
            this.timer1.Enabled = false;
            bool  rezultat= (result == DialogResult.OK);
            log.Info("Zatvaranje forme za čekanje odgovora za fajl: " + _fajl + string.Format(" odgovor je: {0}",rezultat));

            return rezultat;
            
        }

        /// <summary>
        /// SynchronizingObject is this form, so the event arrives on the UI thread and can set
        /// DialogResult directly.
        /// </summary>
        private void OkFajl_Deleted(object sender, System.IO.FileSystemEventArgs e)
        {
            log.Info("OkFajl_Deleted");
            this.Cursor = Cursors.Default;
            DialogResult = DialogResult.OK;
        }

      
        /// <summary>
        /// U slucaju da nastane greska sa softverom Kase CMD.OK fajl nece nastati.
        /// Proverava prisustvo OK i ERR fajlova.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // The three checks are not exclusive, and the .ERR check runs last. An ERR reply
            // therefore sets VracaGresku even in a tick that already closed for another reason.
            // Because an error also closes with OK, callers must read VracaGresku.
            if (!File.Exists("c:\\HCP\\TO_FP\\CMD.OK"))
            {
                this.timer1.Enabled = false;
                 this.Cursor = Cursors.Default;
                DialogResult = DialogResult.OK;
                log.Info("timer1 ne postoji fajl TOFP/CMD.OK");
            }
            // The reply name replaces ".XML" case-sensitively, e.g. "CMD001.XML" looks for
            // "CMD001.OK" in FROM_FP. A name ending in lower-case ".xml" is left unchanged.
            if (File.Exists("c:\\HCP\\FROM_FP\\"+_fajl.Replace(".XML",".OK")))
            {
                this.timer1.Enabled = false;
                 this.Cursor = Cursors.Default;
                DialogResult = DialogResult.OK;
                log.Info("timer1 vraćen fajl FROPFP/CMD.OK");
            }
            if (File.Exists("c:\\HCP\\FROM_FP\\"+_fajl.Replace(".XML", ".ERR")))
            {
                this.timer1.Enabled = false;
                this.Cursor = Cursors.Default;
                _vracaGresku = true;
                DialogResult = DialogResult.OK;
                log.Info("timer1 _vracaGresku");
            }
            Application.DoEvents();
        }

        /// <summary>
        /// The button's DialogResult of Cancel, set in the designer, is what closes the dialog;
        /// this handler only restores the cursor.
        /// </summary>
        private void btnIzlaz_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
            _sekundi--;
            Application.DoEvents();
            this.lblSekundi.Text = string.Format(porukaSek,_sekundi);
            if (_sekundi <= 0)
            {
                timer2.Enabled = false;
                this.DialogResult = DialogResult.OK;
            }
            
        }

        private void FormCekajOdgovor_Load(object sender, EventArgs e)
        {

        }

  

    }
}
