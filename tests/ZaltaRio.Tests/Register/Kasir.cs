using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using ZaltaRio.Data.ViewModel;
using ZaltaRio.DataAccess;
using ZaltaRio.FP;
using Xunit;

namespace ZaltaRio.Tests.Register
{
    /// <summary>
    /// Works the register screen as a cashier does: the screen is made by Program.Pokreni (the program's own
    /// start, settings from its App.config) and shown on its own UI thread; keys go to the controls, message
    /// boxes are answered with their first button and their texts kept. The settings are the program's
    /// defaults (Properties.Settings) with the tests' connection string.
    /// </summary>
    public class Kasir
    {
        public FormKasaEf Forma { get; private set; }
        public List<string> Poruke { get; } = new List<string>();

        private static bool _artikli;

        /// <summary>Two articles of the tests' own (codes 9001, 9002), with stock, in the database.</summary>
        public static void Artikli()
        {
            OpcijeLok.ProcitajOpcije();
            if (_artikli) return;
            using (var con = new SqlConnection(OpcijeLok.Konekcija))
            {
                con.Open();
                foreach (var (sifra, naziv, cena) in new[] { (9001, "Test artikal A", 2.50m), (9002, "Test artikal B", 1.25m) })
                {
                    var cmd = new SqlCommand("DELETE FROM ArtikliFP WHERE Sifra = @s; INSERT INTO ArtikliFP (Sifra, Artikal, NazivArtikla, JM, Tarifa, Cena, PLU, Zalihe, Marker, SlobodnaCena, Decimale, Kategorija, Rabat, Unos_L) " +
                        "VALUES (@s, @s, @n, 'kom', 'A', @c, @s, 1000, 1, 0, 0, 1, 0, 'N')", con);
                    cmd.Parameters.AddWithValue("@s", sifra);
                    cmd.Parameters.AddWithValue("@n", naziv);
                    cmd.Parameters.AddWithValue("@c", cena);
                    cmd.ExecuteNonQuery();
                }
            }
            _artikli = true;
        }

        /// <summary>
        /// The printer stand-in (run.sh passes its port in FP_PORT) as the register's printer, holding the two
        /// articles, as a shop sets its printer up.
        /// </summary>
        public static void Printer()
        {
            Opcije.TipFp = Opcije.TipFpEnum.Fp550;
            Opcije.PortName = Environment.GetEnvironmentVariable("FP_PORT");
            var kasa = new Kasa();
            try
            {
                Assert.True(kasa.SpremiPort(), "the printer stand-in does not answer on " + Opcije.PortName);
                if (kasa.Status_fisk_transakcije().Otvoren == "1") kasa.StornoRacuna();
                kasa.ArtikalDefin("A", "9001", "2.50", "Test artikal A", "1000");
                kasa.ArtikalDefin("A", "9002", "1.25", "Test artikal B", "1000");
            }
            finally
            {
                kasa.Dispose();
            }
        }

        /// <summary>The printer's last fiscal receipt as it printed it (from the stand-in's journal).</summary>
        public static string ZadnjiFiskalni()
        {
            string stanje = File.ReadAllText(Path.Combine(Path.GetDirectoryName(Environment.GetEnvironmentVariable("FP_PORT")), "fp-state.json"));
            int i = stanje.LastIndexOf("FISKALNI RACUN", StringComparison.Ordinal);
            return i < 0 ? "" : stanje.Substring(i, stanje.IndexOf(']', i) - i);
        }

        public static void NaKasi(Action<Kasir> posao, bool printer = false)
        {
            Artikli();
            Exception greska = null;
            string konekcija = OpcijeDataLib.Konekcija;
            var nit = new Thread(() =>
            {
                var kasir = new Kasir();
                var odgovor = new System.Windows.Forms.Timer { Interval = 100 };
                odgovor.Tick += (s, e) => kasir.Odgovori();
                try
                {
                    kasir.Forma = Program.Pokreni();
                    if (printer) Printer();
                    odgovor.Start();
                    kasir.Forma.Show();
                    kasir.Cekaj(300);
                    posao(kasir);
                }
                catch (Exception e)
                {
                    greska = e;
                }
                finally
                {
                    odgovor.Dispose();
                    kasir.Forma?.Close();
                    kasir.Forma?.Dispose();
                }
            });
            nit.SetApartmentState(ApartmentState.STA);
            nit.Start();
            nit.Join();
            OpcijeDataLib.Konekcija = konekcija;
            if (greska != null) ExceptionDispatchInfo.Capture(greska).Throw();
        }

        void Odgovori()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f == Forma || f.InvokeRequired || !f.Modal || f.AcceptButton == null) continue;
                Poruke.Add(string.Join(" ", f.Controls.Cast<Control>().SelectMany(Svi).Select(c => c.Text)));
                ((Button)f.AcceptButton).PerformClick();
            }
        }

        static IEnumerable<Control> Svi(Control c) => new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(Svi));

        public void Cekaj(int ms)
        {
            var kraj = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < kraj)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public T Kontrola<T>(string ime) where T : Control => (T)Forma.Controls.Find(ime, true).Single();

        public string Tekst(string ime) => Kontrola<Control>(ime).Text;

        static readonly MethodInfo onKeyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>A key pressed on a control (with the screen's key preview for the form itself).</summary>
        public void Taster(Control c, Keys taster)
        {
            onKeyDown.Invoke(c, new object[] { new KeyEventArgs(taster) });
            Cekaj(300);
        }

        /// <summary>Quantity in its box, the article code in the article box, and Enter.</summary>
        public void Prodaj(string sifra, string kolicina = "1")
        {
            Kontrola<Control>("KolicinaTextBox").Text = kolicina;
            var artikal = Kontrola<Control>("ArtikalTextBox");
            artikal.Text = sifra;
            Taster(artikal, Keys.Enter);
        }

        public void Klik(string dugme)
        {
            Kontrola<Button>(dugme).PerformClick();
            Cekaj(300);
        }

        public KasaFpViewModel Racun => (KasaFpViewModel)typeof(FormKasaEf).GetField("_redKasaFp", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Forma);

        public DataGridView Stavke => Kontrola<DataGridView>("grdKasa");

        /// <summary>The receipt's lines as the database holds them.</summary>
        public static List<ZaltaRio.Data.KasaFpSt> UBazi(int broj)
        {
            var uow = new KasaUow();
            return uow.KasaFpSts.Where(s => s.Broj == broj).OrderBy(s => s.RedBroj).ToList();
        }
    }
}
