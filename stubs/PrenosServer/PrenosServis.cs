// Part of the central-server stand-in: the operations of IPrenos that the register's transfer library
// calls, served from Skladiste and stored there, zipped and chunked as the library does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using Norvovik.Util;
using ZaltaRio.Prenos;
using ZaltaRio.Prenos.Data;
using ZaltaRio.Prenos.PrenosService;

namespace PrenosServer
{
    public class PrenosServis : IPrenos
    {
        private const int BaferSize = 16384;
        /// <summary>Chunks received so far, per content, store and number.</summary>
        private static readonly Dictionary<string, MemoryStream> _delovi = new Dictionary<string, MemoryStream>();

        public bool Test(int value) => true;

        public List<Transakcija> PrimiArtikle(Transakcija t) => Paketi(Skladiste.Citaj<ArtikliPrenos>(), t);
        public List<Transakcija> PrimiArt3X(Transakcija t) => Paketi(Skladiste.Citaj<Art3x>(), t);
        public List<Transakcija> PrimiPartnere(Transakcija t) => Paketi(Skladiste.Citaj<Partneri>(), t);
        public List<Transakcija> PrimiCenovnik(Transakcija t) =>
            Paketi(Skladiste.Citaj<CenovnikPrenos>().Where(c => c.CenovnikId == t.Dokument).ToList(), t);
        public Transakcija PrimiKategorije(Transakcija t) => Paketi(Skladiste.Citaj<Kategorije>(), t)[0];
        public Transakcija PrimiTarife(Transakcija t) => Paketi(Skladiste.Citaj<Tarife>(), t)[0];
        public Transakcija Barkodovi(Transakcija t) => Paketi(Skladiste.Citaj<ArtikalBarkod>(), t)[0];

        public List<Transakcija> PrimiKalkulacije(Transakcija t) =>
            Dokumenti(Skladiste.Citaj<KalkMP0>().Where(k => k.Objekat == t.Centar), k => k.Broj, k => k.Dokument, t);
        public List<Transakcija> PrimiKalkulaciju1(Transakcija t) =>
            Paketi(Skladiste.Citaj<KalkMP0>().First(k => k.Broj == t.Broj && k.Objekat == t.Centar), t);
        public List<Transakcija> PrimiNivelacije(Transakcija t) =>
            Dokumenti(Skladiste.Citaj<NivelMP0>(), n => n.Broj, n => null, t);
        public List<Transakcija> PrimiNivelaciju1(Transakcija t) =>
            Paketi(Skladiste.Citaj<NivelMP0>().First(n => n.Broj == t.Broj), t);
        public List<Transakcija> PrimiPopis(Transakcija t) =>
            Dokumenti(Skladiste.Citaj<Popis0>().Where(p => p.Objekat == t.Centar), p => p.Broj, p => p.Dokument, t);
        public List<Transakcija> PrimiPopis1(Transakcija t) =>
            Paketi(Skladiste.Citaj<Popis0>().First(p => p.Broj == t.Broj && p.Objekat == t.Centar), t);

        public bool PosaljiProdaju(Transakcija t) =>
            Primi<Izlaz0>(t, d => Skladiste.Dodaj(Skladiste.Primljeno, new[] { d }, (a, b) => a.Objekat == b.Objekat && a.Broj == b.Broj));
        public bool PosaljiKasaFP(Transakcija t) =>
            Primi<KasaFP>(t, d => Skladiste.Dodaj(Skladiste.Primljeno, new[] { d }, (a, b) => a.Objekat == b.Objekat && a.Broj == b.Broj));
        public bool PosaljiZakljucenja(Transakcija t) =>
            Primi<List<Zakljucenja>>(t, l => Skladiste.Dodaj(Skladiste.Primljeno, l, (a, b) => a.Objekat == b.Objekat && a.Id == b.Id));
        public bool PosaljiKalkulaciju(Transakcija t) =>
            Primi<KalkMP0>(t, d => Skladiste.Dodaj(Skladiste.Primljeno, new[] { d }, (a, b) => a.Objekat == b.Objekat && a.Broj == b.Broj));
        public bool PosaljiPopis(Transakcija t) =>
            Primi<Popis0>(t, d => Skladiste.Dodaj(Skladiste.Primljeno, new[] { d }, (a, b) => a.Objekat == b.Objekat && a.Broj == b.Broj));

        /// <summary>Confirms a costing the server holds.</summary>
        public bool SetKalkulacija(Transakcija t) =>
            Skladiste.Citaj<KalkMP0>(Skladiste.Primljeno).Any(k => k.Broj == t.Broj && k.Objekat == t.Centar);

        /// <summary>A stocktake in batches: "Popis0Novi" starts it, later batches add their items.</summary>
        public bool PosaljiPopis0(Transakcija t, Popis0Dto popis0)
        {
            if (t.Sadrzaj != "Popis0Novi")
            {
                var held = Skladiste.Citaj<Popis0Dto>(Skladiste.Primljeno).FirstOrDefault(p => p.Objekat == popis0.Objekat && p.Broj == popis0.Broj);
                if (held == null) return false;
                held.Stavke.AddRange(popis0.Stavke);
                popis0 = held;
            }
            Skladiste.Dodaj(Skladiste.Primljeno, new[] { popis0 }, (a, b) => a.Objekat == b.Objekat && a.Broj == b.Broj);
            return true;
        }

        // Not called by the register's transfer library.
        public CenovnikPrenos VidiCenu(CenovnikPrenos cenovnik) => throw new NotSupportedException();
        public bool PosaljiNivelaciju(Transakcija t) => throw new NotSupportedException();
        public bool SetNivelacija(Transakcija t) => throw new NotSupportedException();
        public bool SetPopis(Transakcija t) => throw new NotSupportedException();
        public bool SetIzlaz(Transakcija t) => throw new NotSupportedException();
        public ArtikliPrenos ArtikliInfo(int sifra) => throw new NotSupportedException();
        public ArtikliPrenos ArtikliInfoBarkod(string barkod) => throw new NotSupportedException();
        public ArtikalBarkod ArtikalBarkodInfo(int sifra) => throw new NotSupportedException();

        /// <summary>The zipped object in 16384-byte parts, each with the total length.</summary>
        private static List<Transakcija> Paketi(object sadrzaj, Transakcija t)
        {
            var podaci = Zip.ZipString(PrenosCentralaEf.ToXml(sadrzaj));
            var rez = new List<Transakcija>();
            for (int poz = 0; poz < podaci.Length; poz += BaferSize)
            {
                var deo = new byte[Math.Min(BaferSize, podaci.Length - poz)];
                Array.Copy(podaci, poz, deo, 0, deo.Length);
                rez.Add(new Transakcija
                {
                    Id = rez.Count + 1, Broj = t.Broj, Centar = t.Centar, Datum = t.Datum, DatumPrenosa = DateTime.Now,
                    Dokument = t.Dokument, Sadrzaj = t.Sadrzaj, SadrzajBin = deo, SadrzajBinPaketSize = podaci.Length,
                    SadrzajBinPaketPoslat = poz + deo.Length == podaci.Length
                });
            }
            return rez;
        }

        /// <summary>One header per document; a document over one part comes by the "…1" call (PaketSize -1).</summary>
        private static List<Transakcija> Dokumenti<T>(IEnumerable<T> dokumenti, Func<T, int> broj, Func<T, string> dokument, Transakcija t)
        {
            return dokumenti.Select(d =>
            {
                var podaci = Zip.ZipString(PrenosCentralaEf.ToXml(d));
                var ceo = podaci.Length <= BaferSize;
                return new Transakcija
                {
                    Broj = broj(d), BrojOriginal = broj(d), Centar = t.Centar, Datum = t.Datum, DatumPrenosa = DateTime.Now,
                    Dokument = dokument(d), Sadrzaj = typeof(T).Name, StatusD = t.StatusD,
                    SadrzajBin = ceo ? podaci : null, SadrzajBinPaketSize = ceo ? 0 : -1
                };
            }).ToList();
        }

        /// <summary>Keeps the parts of a chunked content until it is whole, then stores the object it holds.</summary>
        private static bool Primi<T>(Transakcija t, Action<T> sacuvaj)
        {
            var podaci = t.SadrzajBin;
            if (t.SadrzajBinPaketSize > 0)
            {
                var kljuc = t.Sadrzaj + "|" + t.Centar + "|" + t.Broj;
                lock (_delovi)
                {
                    if (!_delovi.TryGetValue(kljuc, out var ms)) _delovi[kljuc] = ms = new MemoryStream();
                    ms.Write(t.SadrzajBin, 0, t.SadrzajBin.Length);
                    if (ms.Length < t.SadrzajBinPaketSize) return true;
                    _delovi.Remove(kljuc);
                    podaci = ms.ToArray();
                }
            }
            var xml = Zip.UnZipString(podaci);
            if (xml == null) return false;
            using (var reader = XmlDictionaryReader.CreateTextReader(Encoding.UTF8.GetBytes(xml), XmlDictionaryReaderQuotas.Max))
                sacuvaj((T)new DataContractSerializer(typeof(T)).ReadObject(reader, true));
            return true;
        }
    }
}
