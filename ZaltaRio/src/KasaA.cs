using System;
using System.Collections.Generic;
using System.Linq;
using ZaltaRio.Data;
using ZaltaRio.FP;
using ZaltaRio.Prenos;

namespace ZaltaRio
{
    /// <summary>
    /// Payment of one receipt (RedRacun) and its print on the fiscal printer: Faktura, GotovinskaNaplata or
    /// Kartica sets the payment (NaplataDok), StampaRacuna prints the block through KasaBlokFP on Kasa1 (the
    /// printer the settings choose, unless the caller hands its own) and keeps it as KasaBlokA.
    /// </summary>
    public class KasaA
    {
        private readonly List<PlKartice> _kartice;
        private readonly List<Partneri> _partneri;
        private IKasa _kasa1;

        public KasaA(List<PlKartice> kartice, List<Partneri> partneri)
        {
            _kartice = kartice;
            _partneri = partneri;
        }

        public KasaFp RedRacun { get; set; }

        public Naplata NaplataDok { get; set; }

        /// <summary>The block as printed, with the printer's receipt number, date and amounts.</summary>
        public KasaBlokFP KasaBlokA { get; private set; }

        public IKasa Kasa1
        {
            get { return _kasa1 ??= ArtikliFP.NovaKasa(); }
            set { _kasa1 = value; }
        }

        public event PrenosEventHandler PrenosProgress;

        /// <summary>On account, for a customer other than the anonymous one (0000).</summary>
        public bool Faktura()
        {
            if (RedRacun.Partner == "0000" || !_partneri.Any(p => p.Partner == RedRacun.Partner)) return false;
            return Naplati(PlacanjeKasa.Racun, b => b.Racun = (decimal)b.Total);
        }

        /// <summary>The whole amount in cash.</summary>
        public bool GotovinskaNaplata()
        {
            return Naplati(PlacanjeKasa.Gotovina, b => b.Gotovina = (decimal)b.Total);
        }

        /// <summary>The whole amount by the register's payment card.</summary>
        public bool Kartica()
        {
            PlKartice kartica = _kartice.FirstOrDefault();
            if (kartica == null) return false;
            return Naplati(PlacanjeKasa.Kartica, b =>
            {
                b.Kartica = (decimal)b.Total;
                b.CardID = kartica.CardId;
            });
        }

        private bool Naplati(PlacanjeKasa placanje, Action<KasaBlokFP> iznos)
        {
            var blok = new KasaBlokFP(RedRacun.Broj, RedRacun.Dokument, RedRacun.Partner, 210 + (int)placanje, (int)placanje,
                RedRacun.PartnerPopust, RedRacun.PopustNaRacun ?? 0, RedRacun.Kredit ?? 0, RedRacun.BrojRata ?? 0, RedRacun.Zamena ?? false)
            {
                Objekat = RedRacun.Objekat,
                Kasa = RedRacun.Kasa,
                ExterniBroj = RedRacun.ExterniBroj ?? 0,
                Opis = RedRacun.Opis,
                Avans = RedRacun.Avans ?? 0,
                Stavke = RedRacun.KasaFpSts.OrderBy(s => s.RedBroj).Select(s => new StavkaFP(s.Broj, s.RedBroj, s.Sifra, s.Kolicina ?? 0, s.Cena ?? 0,
                    s.Rabat ?? 0, s.TarifaA, s.NazivArtikla, s.Plu > 0 ? s.Plu : s.Sifra, s.Stopa ?? 0, s.Storno ?? false, s.Jm)).ToList()
            };
            blok.Zbir();
            iznos(blok);
            blok.UkupnoPlaceno = blok.Total;
            NaplataDok = new Naplata(blok);
            return true;
        }

        /// <summary>Prints the paid block; true when the printer closed the receipt.</summary>
        public bool StampaRacuna()
        {
            KasaBlokFP blok = NaplataDok.Blok;
            bool greska = true;
            blok.ZavrsenRacun += (s, g) => greska = g;
            blok.Kasa1 = Kasa1;
            PrenosProgress?.Invoke(this, new PrenosProgressCancelEventArgs(ProgresAkcija.Azuriranje) { Max = blok.Stavke.Count });
            blok.Stampa();
            KasaBlokA = blok;
            PrenosProgress?.Invoke(this, new PrenosProgressCancelEventArgs(ProgresAkcija.Zavrseno) { Max = blok.Stavke.Count, Value = blok.Stavke.Count });
            return !greska;
        }
    }
}
