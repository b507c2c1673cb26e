using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading.Tasks;
using Xunit;
using ZaltaRio.Data;
using ZaltaRio.DataAccess;
using ZaltaRio.LimoExpress;
using ZaltaRio.Tests.Screens;

namespace ZaltaRio.Tests.Limo
{
    /// <summary>LimoManager against the LimoExpress stand-in (stubs/LimoExpress, data.json) and the database.</summary>
    public class LimoManagerTests
    {
        const string Kljuc = "limo-test";
        static readonly DateTime Od = new DateTime(2026, 12, 1), Do = new DateTime(2026, 12, 31, 23, 59, 59);
        const string B1 = "b0000000-0000-4000-8000-000000000001", B2 = "b0000000-0000-4000-8000-000000000002", B3 = "b0000000-0000-4000-8000-000000000003";

        public LimoManagerTests()
        {
            Ekran.Baza();
            foreach (var b in new[] { B1, B2, B3 })
            {
                Ekran.Sql("DELETE FROM Rezervacije WHERE Broj IN (SELECT Broj FROM KasaFP WHERE ExterniDokument = @b)", ("@b", b));
                Ekran.Sql("DELETE FROM KasaFP WHERE ExterniDokument = @b", ("@b", b));
            }
            Ekran.Sql("DELETE FROM Partneri WHERE Partner LIKE 'L%' AND (Pib IN ('02711111', '02722222', '02799999') OR Pib = '')");
        }

        static LimoManager Menadzer() => new LimoManager(Kljuc, new KasaUow());

        /// <summary>S7: finished bookings are listed until a receipt holds them; unfinished ones never are.</summary>
        [Fact]
        public async Task S7_BookingsAlreadyInvoicedAreLeftOut()
        {
            var lista = await Menadzer().GetBookingAsync(Od, Do);
            Assert.Equal(new[] { B1, B2, B3 }, lista.Select(r => r.RezervacijaId).OrderBy(x => x));
            var prva = lista.Single(r => r.RezervacijaId == B1);
            Assert.Equal("Aerodrom Podgorica - Hotel Ribnica", prva.Relacija);
            Assert.Equal("A", prva.Tarifa);

            prva.Selektovan = true;
            Menadzer().CreateKasaFpFromBooking(new[] { prva }.ToList());

            lista = await Menadzer().GetBookingAsync(Od, Do);
            Assert.Equal(new[] { B2, B3 }, lista.Select(r => r.RezervacijaId).OrderBy(x => x));
        }

        /// <summary>S7: the service's clients become customers L…, each PIB once, however often they are read.</summary>
        [Fact]
        public async Task S7_ClientsAreImportedAsPartnersOnce()
        {
            // The codes have reached L999: the new ones go on from L1000, each once.
            Ekran.Sql("INSERT INTO Partneri (Partner, NazivFirme, Pib, Bonitet) VALUES ('L999', 'Raniji klijent', '02799999', 1)");
            await Menadzer().GetClientsAsync("");
            await Menadzer().GetClientsAsync("");

            var uow = new KasaUow();
            var uvezeni = uow.Partneris.Where(p => p.Partner.StartsWith("L")).ToList()
                .Where(p => p.Pib == "" || p.Pib == "02711111" || p.Pib == "02722222").ToList();
            Assert.Equal(new[] { "", "02711111", "02722222" }, uvezeni.Select(p => p.Pib).OrderBy(p => p));
            Assert.Equal(new[] { "L1000", "L1001", "L1002" }, uvezeni.Select(p => p.Partner).OrderBy(p => p));
            var hotel = uvezeni.Single(p => p.Pib == "02711111");
            Assert.Equal("Podgorica", hotel.Mesto);
            Assert.Equal("Bulevar Svetog Petra Cetinjsko", hotel.Ulica);
        }

        /// <summary>
        /// S7: two bookings of one client become one receipt on account with a line and a booking record each; a
        /// booking of another client among them is refused with a message and left out of the receipt.
        /// </summary>
        [Fact]
        public async Task S7_OneReceiptWithItsBookingRecords()
        {
            var m = Menadzer();
            var izabrane = (await m.GetBookingAsync(Od, Do)).OrderBy(r => r.RezervacijaId == B2).ToList();
            izabrane.ForEach(r => r.Selektovan = true);

            KasaFp racun = null;
            var poruke = new List<string>();
            Ekran.Radi(() => new Form(), f => f.ShowDialog(), f => racun = m.CreateKasaFpFromBooking(izabrane), poruke);

            Assert.Single(poruke, p => p.StartsWith("Upozorenje"));
            var uow = new KasaUow();
            var sacuvan = uow.KasaFps.Single(k => k.Broj == racun.Broj);
            Assert.Equal("Rezervacije: LE-2026-1001, LE-2026-1002", sacuvan.Opis);
            Assert.Equal(65m, sacuvan.Iznos);
            Assert.Equal((int)PlacanjeKasa.Racun, sacuvan.Placanje);
            Assert.Equal((int)PromeneKasaEnum.Racun, sacuvan.Promena);
            Assert.Equal(uow.Partneris.Single(p => p.Pib == "02711111").Partner, sacuvan.Partner);
            Assert.Equal(2, uow.KasaFpSts.Count(s => s.Broj == racun.Broj));
            Assert.Equal(new[] { "LE-2026-1001", "LE-2026-1002" },
                uow.Rezervacije.Where(r => r.Broj == racun.Broj).Select(r => r.RezervacijaBroj).OrderBy(x => x).ToArray());

            // A booking of amount 0 alone makes no receipt.
            var nula = izabrane.Single(r => r.RezervacijaId == B2);
            nula.Selektovan = true;
            nula.Iznos = 0;
            Ekran.Radi(() => new Form(), f => f.ShowDialog(), f => racun = m.CreateKasaFpFromBooking(new List<RacunLimo> { nula }), poruke);
            Assert.Null(racun);
            Assert.False(new KasaUow().KasaFps.Any(k => k.ExterniDokument == nula.RezervacijaId));
        }
    }
}
