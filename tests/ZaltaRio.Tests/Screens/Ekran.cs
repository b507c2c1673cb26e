using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ZaltaRio.DataAccess;

namespace ZaltaRio.Tests.Screens
{
    /// <summary>Drives a screen as a user would, from inside its own message loop, and reaches the database.</summary>
    internal static class Ekran
    {
        public static string Konekcija => ConfigurationManager.ConnectionStrings["KasaDb"].ConnectionString;

        /// <summary>A control or field of the form by its name in the designer.</summary>
        public static T Polje<T>(object forma, string ime) =>
            (T)forma.GetType().GetField(ime, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(forma);

        /// <summary>
        /// Makes the form with napravi, opens it with otvori (as its caller does, usually modal) and runs koraci
        /// once it is shown. Message boxes that open meanwhile, also while the form is made, are answered with
        /// their first button, and their captions and texts are kept in poruke. The form is closed when koraci is
        /// done; an exception from koraci is thrown after the form has closed.
        /// </summary>
        public static T Radi<T>(Func<T> napravi, Action<T> otvori, Action<T> koraci, List<string> poruke = null) where T : Form
        {
            Exception greska = null;
            T forma = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f != forma && f.Visible && f.Modal).ToList())
                {
                    poruke?.Add(f.Text + ": " + string.Join(" ", f.Controls.Cast<Control>().SelectMany(Tekstovi)));
                    var dugme = f.AcceptButton as Button;
                    if (dugme != null) dugme.PerformClick(); else f.Close();
                }
            };
            timer.Start();
            try
            {
                forma = napravi();
                forma.Shown += (s, e) =>
                {
                    try { koraci(forma); }
                    catch (Exception ex) { greska = ex; }
                    if (forma.Visible) forma.Close();
                };
                otvori(forma);
            }
            finally { timer.Dispose(); }
            if (greska != null) throw new Exception(greska.Message, greska);
            return forma;
        }

        static IEnumerable<string> Tekstovi(Control c) => new[] { c.Text }.Concat(c.Controls.Cast<Control>().SelectMany(Tekstovi));

        public static void Sql(string sql, params (string ime, object vrednost)[] parametri)
        {
            using (var con = new SqlConnection(Konekcija))
            using (var cmd = new SqlCommand(sql, con))
            {
                foreach (var p in parametri) cmd.Parameters.AddWithValue(p.ime, p.vrednost ?? DBNull.Value);
                con.Open();
                cmd.ExecuteNonQuery();
            }
        }

        public static object Skalar(string sql, params (string ime, object vrednost)[] parametri)
        {
            using (var con = new SqlConnection(Konekcija))
            using (var cmd = new SqlCommand(sql, con))
            {
                foreach (var p in parametri) cmd.Parameters.AddWithValue(p.ime, p.vrednost ?? DBNull.Value);
                con.Open();
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// The program's database and settings as it reads them at start. Mono's settings provider finds no
        /// config without an entry assembly, so the test config's applicationSettings are handed on here.
        /// </summary>
        public static void Baza()
        {
            OpcijeDataLib.Konekcija = Konekcija;
            var podesavanja = (ApplicationSettingsBase)typeof(Program).Assembly.GetType("ZaltaRio.Properties.Settings").GetProperty("Default").GetValue(null);
            var sekcija = (ClientSettingsSection)ConfigurationManager.GetSection("applicationSettings/ZaltaRio.Properties.Settings");
            foreach (SettingElement e in sekcija.Settings)
                podesavanja[e.Name] = Convert.ChangeType(e.Value.ValueXml.InnerText, podesavanja.Properties[e.Name].PropertyType);
        }
    }
}
