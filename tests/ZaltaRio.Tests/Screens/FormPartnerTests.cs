/*
 * Enters customers through the partner form. The constructor runs before each test: it registers
 * the data services and resets the two codes and PIBs, leaving one existing customer. Unesi fills
 * the fields, validates them and clicks save. One test saves a new customer; the other reuses the
 * existing PIB and expects that customer back, with a message and no new row.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using ZaltaRio.DataAccess;
using ZaltaRio.Forme;

namespace ZaltaRio.Tests.Screens
{
    public class FormPartnerTests
    {
        public FormPartnerTests()
        {
            Ekran.Baza();
            // The form gets its IKasaUow from this provider, and each request gets a new KasaUow.
            Servisi.ServiceProvider = new ServiceCollection().AddTransient<IKasaUow, KasaUow>().BuildServiceProvider();
            Ekran.Sql("DELETE FROM Partneri WHERE Partner IN ('890045', '890046') OR Pib IN ('02999111', '03111222')");
            Ekran.Sql("INSERT INTO Partneri (Partner, NazivFirme, Mesto, Pib, Bonitet, Kupac, Tip) " +
                      "VALUES ('890045', 'Postojeći kupac', 'Bar', '02999111', 2, 1, 89)");
        }

        /// <summary>Types the customer into the form as a user does, leaving each field, and saves it.</summary>
        static FormPartner Unesi(string sifra, string pib, string naziv, string mesto, List<string> poruke = null)
        {
            return Ekran.Radi(() => new FormPartner(), f => f.ShowDialog(), f =>
            {
                Ekran.Polje<TextBox>(f, "partnerTextBox").Text = sifra;
                Ekran.Polje<TextBox>(f, "pibTextBox").Text = pib;
                Ekran.Polje<TextBox>(f, "nazivTextBox").Text = naziv;
                Ekran.Polje<TextBox>(f, "mestoTextBox").Text = mesto;
                // ValidateChildren runs the fields' validation as leaving them would, before
                // saving.
                f.ValidateChildren();
                Ekran.Polje<Button>(f, "btnSnimi").PerformClick();
            }, poruke);
        }

        /// <summary>S4: a valid new customer is saved and its code returned with OK.</summary>
        [Fact]
        public void S4_NewCustomerIsSaved()
        {
            var forma = Unesi("890046", "03111222", "Novi kupac doo", "Podgorica");

            Assert.Equal(DialogResult.OK, forma.DialogResult);
            Assert.Equal("890046", forma.Partner);
            Assert.Equal("Novi kupac doo", Ekran.Skalar("SELECT NazivFirme FROM Partneri WHERE Pib = '03111222'"));
        }

        /// <summary>S4: a PIB that is already a customer's is reported and that customer's code comes back.</summary>
        [Fact]
        public void S4_DuplicatePibGivesTheExistingCustomer()
        {
            var poruke = new List<string>();
            var forma = Unesi("890046", "02999111", "Isti PIB", "Budva", poruke);

            Assert.Equal(DialogResult.OK, forma.DialogResult);
            Assert.Equal("890045", forma.Partner);
            // Ekran.Radi answers the message box and keeps its text here.
            Assert.Contains(poruke, p => p.Contains("kod unosa"));
            // Only the existing row has this PIB, so nothing was inserted.
            Assert.Equal(1, System.Convert.ToInt32(Ekran.Skalar("SELECT COUNT(*) FROM Partneri WHERE Pib = '02999111'")));
        }
    }
}
