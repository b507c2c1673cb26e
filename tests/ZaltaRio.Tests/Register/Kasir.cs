using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using ZaltaRio.Data.ViewModel;
using ZaltaRio.DataAccess;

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

        /// <summary>Two articles of the tests' own (codes 9001, 9002), with stock.</summary>
        static Kasir()
        {
            OpcijeLok.ProcitajOpcije();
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
        }

        public static void NaKasi(Action<Kasir> posao)
        {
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
