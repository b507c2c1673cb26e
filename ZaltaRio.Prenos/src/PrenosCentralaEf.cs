/*
 * Exchanges data between a local Kasa2011 database and a central WCF transfer service. It pulls
 * catalogues (articles, Art3x, prices, partners, categories, tariffs, barcodes) and documents
 * (calculations, price levellings, stocktakes) down to the local database, and pushes sales,
 * closings, fiscal receipts, calculations and stocktakes up to the service. Most exchanges carry
 * zipped DataContract XML in the SadrzajBin of Transakcija envelopes. Large uploads are cut into
 * BaferSize chunks, and multi-part downloads are joined by SastaviSadrzajBinIzListe before
 * unzipping. Downloads merge into local tables by a natural key, counting new and changed rows and
 * reporting through OnPoruka, OnProgres and OnZavrsenaTabela.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Xml;
using Norvovik.Util;
using ZaltaRio.Prenos.Data;
using ZaltaRio.Prenos.Helpers;
using ZaltaRio.Prenos.PrenosService;
using ArtikliPrenos = ZaltaRio.Prenos.PrenosService.ArtikliPrenos;

namespace ZaltaRio.Prenos
{
    /// <summary> Klasa za razmenu podataka između MS i Kase </summary>
    [System.CLSCompliant(false)]
    public class PrenosCentralaEf : PrenosBase, IDisposable
    {
        /// <summary>Veličina paketa pri slanju podataka</summary>
        private const int BaferSize = 16384;

        /// <summary>
        /// Shared context that backs only the IQueryable properties below; the transfer methods
        /// open their own short-lived Kasa2011Entities, and Dispose releases this one.
        /// </summary>
        private readonly Kasa2011Entities _context;

        /// <summary>Inicijalizuje novu instancu klase <see cref="PrenosCentralaEf"/>.</summary>
        public PrenosCentralaEf()
        {
            // Takes the connection and the store code from the shared Opcije settings, so those
            // must be filled in before this constructor runs.
            Konekcija = Opcije.Konekcija;
            Objekat = Opcije.Objekat;
            // The connection string is set on the context after it is created, so every query from
            // _context runs against Konekcija rather than the model's default connection.
            _context = new Kasa2011Entities();
            _context.Database.Connection.ConnectionString = Konekcija;
        }

        /// <summary>Inicijalizuje novu instancu klase <see cref="PrenosCentralaEf"/>.</summary>
        /// <param name="konekcija">Konekcija</param>
        /// <param name="konekcijaCentr">Konekcija Centrala</param>
        public PrenosCentralaEf(string konekcija, string konekcijaCentr)
            : base(konekcija, konekcijaCentr)
        {
            // Writes the given connection strings back into the shared Opcije settings, so code
            // elsewhere that reads Opcije afterwards sees these connections too.
            Opcije.Konekcija = konekcija;
            Opcije.KonekcijaCentrala = konekcijaCentr;
            // Objekat still comes from Opcije, so only the two connection strings can be
            // overridden through this constructor.
            Objekat = Opcije.Objekat;
            Konekcija = konekcija;
            _context = new Kasa2011Entities();
            _context.Database.Connection.ConnectionString = konekcija;
        }


        /// <summary>
        /// Kalkulacije MP sa stavkama
        /// </summary>
        public IQueryable<KalkMP0> KalkMp0s { get { return _context.KalkMP0.Include(k => k.KalkMp); } }

        /// <summary>
        /// Popisi sa stavkama
        /// </summary>
        public IQueryable<Popis0> Popis0s { get { return _context.Popis0.Include(k => k.Popis1); } }

        /// <summary>
        /// Nivelacije MP
        /// </summary>
        public IQueryable<NivelMP0> NivelMp0s { get { return _context.NivelMP0; } }

        /// <summary>
        /// Nivelacije MP sa stavkama
        /// </summary>
        public IQueryable<NivelMP0> NivelMp0st { get { return _context.NivelMP0.Include(k => k.NivelMP); } }

        /// <summary>
        /// Kasa FP
        /// </summary>       
        public IQueryable<KasaFP> KasaFps { get { return _context.KasaFP.Include("KasaFPSt"); } }

        /// <summary>
        /// Izlazi
        /// </summary>
        public IQueryable<Izlaz0> Izlaz0s { get { return _context.Izlaz0; } }

        /// <summary>
        /// Zaključenja
        /// </summary>
        public IQueryable<Zakljucenja> Zakljucenjas { get { return _context.Zakljucenja; } }

        /// <summary>
        /// Proverava da li je radi servis za razmenu podataka
        /// </summary>
        /// <returns></returns>
        public bool TestServisa()
        {
            // Returns true only when there is network access, the endpoint is not the local
            // address checked below, and the service's Test call returns true; every failure path
            // returns false and reports a message.
            try
            {
                // A failed ping ends the check before any WCF client is created, so no service
                // call is attempted without network access.
                if (!NetUtil.PingServer("google.com"))
                {
                    OnPoruka("Ne postoji internet konekcija neophodna za slanje podataka");
                    return false;
                }
                var wcf = new PrenosService.PrenosClient();
                // If the configured endpoint URI contains this local address, the method returns
                // false without a message and without calling the service.
                if (wcf.Endpoint.Address.Uri.ToString().Contains("localhost:8199/Prenos.svc"))
                {
                    wcf.Close();
                    return false;
                }
                // The service's own answer becomes the result, so a reachable service that returns
                // false still makes the check fail.
                bool test = wcf.Test(112233);
                OnPoruka(string.Format("Konektovan na servis za razmenu podataka {0}", wcf.Endpoint.Address.ToString()));
                wcf.Close();
                return test;
            }
            catch (EndpointNotFoundException)
            {
                OnPoruka("Neispravna adresa servera za razmenu podataka");
                return false;
            }
            catch (Exception ex)
            {
                OnPoruka("Neispravna konekcija na servis za razmenu podataka");
                OnGreska(this, ex);
                return false;
            }
        }

        #region Procedure za prijem artikala
        /// <summary>Prima artikle</summary>
        public void PrimiArtikleAsync() { ThreadPool.QueueUserWorkItem(PrimiArtikle, new object[0]); }

        /// <summary>Prima artikle 3x</summary>
        public void PrimiArt3XAsync() { ThreadPool.QueueUserWorkItem(PrimiArt3X, new object[0]); }

        /// <summary>Prima artikle</summary>
        public void PrimiArtikle(object arg)
        {
            // Receives only the "NoviArt" set and raises OnZavrsenoSifarnici even when the receipt
            // fails, so listeners are always told the run has finished.
            try
            {
                if (!PrimiArtikle("NoviArt"))
                    OnPoruka("Neispravan prijem artikala");
                OnZavrsenoSifarnici(this, new EventArgs());
            }
            catch (Exception e)
            {
                OnGreska("PrimiArtikle", e);
            }
        }

        /// <summary>
        /// Prima artikle 3x
        /// </summary>
        /// <param name="arg"></param>
        public void PrimiArt3X(object arg)
        {
            try
            {
                // Requests the full "Svi" set of Art3x records; this path does not raise
                // OnZavrsenoSifarnici.
                if (!PrimiArt3X("Svi"))
                    OnPoruka("Neispravan prijem artikala Art3x");
            }
            catch (Exception e)
            {
                OnGreska("PrimiArt3x", e);
            }
        }

        /// <summary>Primi artikle</summary>
        /// <param name="koje">null "NoviArt", "Svi"</param>
        public bool PrimiArtikle(string koje)
        {
            // An empty or null koje requests "KalkMP0Art"; the original koje, not tabela, is
            // passed on to PrimiCenovnik further down.
            var tabela = string.IsNullOrEmpty(koje) ? "KalkMP0Art" : koje;
            // PrimiSifarnike has already run this check before calling here, so that path tests
            // the service twice.
            if (!TestServisa())
            {
                OnPoruka("Server za prijem artikala nije dostupan.");
                return false;
            }

            var primiKat = new Stoperica();
            // Adds the BrendID, KolekcijaID and SezonaID columns when BrendID is missing, so the
            // local table can store those fields before PrimiArtikleLista copies them.
            if (!NorvovikKonekcija.PoljePostoji("BrendID", "Artikli", Konekcija))
                NorvovikKonekcija.ExecuteNonQuery("ALTER TABLE dbo.Artikli ADD BrendID INT NULL, KolekcijaID INT NULL, SezonaID INT NULL", Konekcija);

            var wcf = new PrenosService.PrenosClient();
            var tranZahtev = new Transakcija { Sadrzaj = tabela, Datum = Datum, Centar = Objekat, DatumPrenosa = DateTime.Now, RadnaStanica = Environment.MachineName };
            try
            {
                OnPoruka("Početak prijema artikala sa servera");
                // The reply may be a list of several Transakcija parts whose SadrzajBin pieces
                // together form one zipped payload.
                var tranPrimljeno = wcf.PrimiArtikle(tranZahtev);
                if (tranPrimljeno == null || tranPrimljeno.Count == 0)
                {
                    OnPoruka("Server na vraća odgovor za Artikle");
                    return false;
                }
                // Joins the parts in list order; null means no part carried any bytes.
                var sadrzaj = SastaviSadrzajBinIzListe(tranPrimljeno);
                if (sadrzaj == null)
                {
                    OnPoruka("Nema artikala za prenos");
                    return false;
                }
                // da li je pravilno primljena kontrolna suma
                if (tranPrimljeno[0].SadrzajBinPaketSize > 0 && sadrzaj.Length != tranPrimljeno[0].SadrzajBinPaketSize)
                {
                    OnPoruka("Nisu pravilno primljeni podaci, kontrolna suma neispravna");
                    return false;
                }
                string unZipString = Zip.UnZipString(sadrzaj);
                if (unZipString == null)
                {
                    OnPoruka("Artikli nisu pravilno primljeni");
                    return false;
                }
                // The unzipped text is read as UTF-8 XML and deserialized into the ArtikliPrenos
                // transfer list, not into entity objects.
                var stream = new MemoryStream(Encoding.UTF8.GetBytes(unZipString));
                XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(stream, new XmlDictionaryReaderQuotas());
                var xmlart = (List<ArtikliPrenos>)new DataContractSerializer(typeof(List<ArtikliPrenos>)).ReadObject(reader, true);
                reader.Close();
                stream.Close();
                OnPoruka(string.Format("Primljeno sa servera {0} artikala za {1}", xmlart.Count, primiKat.GetSekundi()));
                // Passing null makes PrimiArtikleLista open its own context on Konekcija.
                PrimiArtikleLista(xmlart, null);
                // Art3x records are received after the articles, because PrimiArt3X keeps only
                // rows whose ID matches an Artikal that already exists locally.
                PrimiArt3X(tabela);
                // A Cenovnik option of "0" disables the price-list transfer; any other value names
                // the price list to fetch.
                if (!Opcije.Cenovnik.Equals("0"))
                    PrimiCenovnik(koje);
                return true;
            }
            catch (Exception e)
            {
                OnGreska(this, e);
            }
            finally
            {
                // The client is closed on every path, including the early returns inside try,
                // because finally runs before the method returns.
                wcf.Close();
            }
            return false;
        }

        /// <summary>Primi cenovnik</summary>
        /// <param name="koje"></param>
        public void PrimiCenovnik(string koje)
        {
            try
            {
                // Stops without calling the service when the local database has no Cenovnik table.
                if (!NorvovikKonekcija.TabelaPostoji("Cenovnik", Konekcija))
                {
                    OnPoruka("Cenovnik se ne prenosi, ne postoji tabela cenovnik u lokalnoj bazi podataka");
                    return;
                }
                if (string.IsNullOrEmpty(koje)) koje = "NoviArt";
                using (var wcf = new PrenosService.PrenosClient())
                {
                    // Dokument carries the price-list id from Opcije.Cenovnik, and Sadrzaj tells
                    // the service which set of prices to send.
                    var tranZahtev = new Transakcija
                    {
                        Broj = 0,
                        Dokument = Opcije.Cenovnik, Centar = Objekat,
                        Datum = Datum,
                        RadnaStanica = Environment.MachineName,
                        Sadrzaj = koje
                    };
                    var tranPrimljeno = wcf.PrimiCenovnik(tranZahtev);
                    if (tranPrimljeno == null || tranPrimljeno.Count == 0)
                    {
                        OnPoruka("Nema novih Cena");
                        return;
                    }
                    var sadrzaj = SastaviSadrzajBinIzListe(tranPrimljeno);
                    if (sadrzaj == null)
                    {
                        OnPoruka("Nema Cenovnika za prijem");
                        return;
                    }
                    if (tranPrimljeno[0].SadrzajBinPaketSize > 0 && sadrzaj.Length != tranPrimljeno[0].SadrzajBinPaketSize)
                    {
                        OnPoruka("Nisu pravilno primljeni podaci Cenovnik, kontrolna suma neispravna");
                        return;
                    }
                    string unZipString = Zip.UnZipString(sadrzaj);
                    var stream = new MemoryStream(Encoding.UTF8.GetBytes(unZipString));
                    XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(stream, new XmlDictionaryReaderQuotas());
                    var primljeno = (List<CenovnikPrenos>)
                                    new DataContractSerializer(typeof(List<CenovnikPrenos>)).ReadObject(reader, true);
                    reader.Close();
                    stream.Close();
                    int novih = 0;
                    int promenjeno = 0;
                    OnPoruka(String.Format("Primljeno sa servera {0} Cena", primljeno.Count));
                    PrenosProgressCancelEventArgs arg = new PrenosProgressCancelEventArgs(ProgresAkcija.Azuriranje);
                    arg.Max = primljeno.Count();
                    OnProgres(this, arg);
                    // Uses a fresh context for the merge, so this method's changes are saved
                    // independently of _context.
                    using (var context = new Kasa2011Entities(Konekcija))
                    {
                        // Creates the header row for Opcije.Cenovnik the first time prices for it
                        // arrive, and saves it before any price rows are added.
                        var cenovnici = context.Cenovnici.Where(c => c.CenovnikId == Opcije.Cenovnik).ToList();
                        if (cenovnici.Count == 0)
                        {
                            var cenovnik = new Cenovnici()
                            {
                                CenovnikId = Opcije.Cenovnik,
                                Opis = "Osnovni Cenovnik MP",
                                Osnovni = true,
                                SaPdv = true,
                                Datum = DateTime.Today
                            };
                            context.Cenovnici.Add(cenovnik);
                            context.SaveChanges();
                        }
                        // Loads every local price row once and matches in memory by Sifra only,
                        // across all price lists.
                        var sve = context.Cenovnik.Select(p => p).ToList();
                        foreach (var primCen in primljeno)
                        {
                            var cenovnikPrenos = primCen;
                            var cen = sve.Where(pp => pp.Sifra == cenovnikPrenos.Sifra).FirstOrDefault();
                            if (cen == null)
                            {
                                var noviCen = new Cenovnik()
                                {
                                    Sifra = cenovnikPrenos.Sifra,
                                    Cena = cenovnikPrenos.Cena,
                                    CenovnikId = cenovnikPrenos.CenovnikId
                                };
                                context.Cenovnik.Add(noviCen);
                                novih++;
                            }
                            else
                            {
                                // Equals on the two prices treats two nulls as equal, so a null
                                // price replaced by null is not counted as a change.
                                if (!Equals(cen.Cena, cenovnikPrenos.Cena))
                                {
                                    cen.Cena = cenovnikPrenos.Cena;
                                    promenjeno++;

                                }
                            }
                            // The progress value advances for every received price, including
                            // unchanged ones, so it ends equal to Max.
                            arg.Value++;
                            OnProgres(this, arg);
                        }
                        // New and changed rows are written in a single SaveChanges after the loop.
                        context.SaveChanges();
                    }
                    // OnZavrsenaTabela is raised only when something was added or changed.
                    if (novih + promenjeno == 0)
                        OnPoruka("Nema novih Cena");
                    else
                    {
                        OnPoruka(string.Format("Završen prenos Cenovnika, Novih: {0} Izmenjenih: {1}", novih, promenjeno));
                        PrenosTabelaEventArgs pte = new PrenosTabelaEventArgs() { Tabela = "Cenovnik", BrojMenjanihZapisa = promenjeno, BrojNovihZapisa = novih };
                        OnZavrsenaTabela(this, pte);
                    }
                    arg.Akcija = ProgresAkcija.Zavrseno;
                    OnProgres(this, arg);
                }
            }
            catch (Exception ex)
            {
                OnGreska(this, ex);
            }
        }

        /// <summary>Prima artikle 3x</summary>
        public bool PrimiArt3X(string kojeArtikle)
        {
            try
            {
                // An empty argument requests the "Novi" set.
                if (string.IsNullOrEmpty(kojeArtikle)) kojeArtikle = "Novi";
                using (var wcf = new PrenosService.PrenosClient())
                {
                    var tranZahtev = new Transakcija
                    {
                        Broj = 0,
                        Centar = Objekat,
                        Datum = Datum,
                        RadnaStanica = Environment.MachineName,
                        Sadrzaj = kojeArtikle
                    };
                    var tranPrimljeno = wcf.PrimiArt3X(tranZahtev);
                    if (tranPrimljeno == null || tranPrimljeno.Count == 0)
                    {
                        OnPoruka("Nema novih Art3X");
                        return false;
                    }
                    var sadrzaj = SastaviSadrzajBinIzListe(tranPrimljeno);
                    if (sadrzaj == null)
                    {
                        OnPoruka("Nema Art3X za prenos");
                        return false;
                    }
                    // da li je pravilno primljena kontrolna suma
                    if (tranPrimljeno[0].SadrzajBinPaketSize > 0 && sadrzaj.Length != tranPrimljeno[0].SadrzajBinPaketSize)
                    {
                        OnPoruka("Nisu pravilno primljeni podaci Art3x, kontrolna suma neispravna");
                        return false;
                    }

                    string unZipString = Zip.UnZipString(sadrzaj);
                    if (unZipString == null)
                    {
                        OnPoruka("Artikli3x nisu pravilno primljeni");
                        return false;
                    }
                    var stream = new MemoryStream(Encoding.UTF8.GetBytes(unZipString));
                    XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(stream, new XmlDictionaryReaderQuotas());
                    var primljeno = (List<Art3x>)
                                    new DataContractSerializer(typeof(List<Art3x>)).ReadObject(reader, true);
                    reader.Close();
                    stream.Close();
                    int novih = 0;
                    int promenjeno = 0;
                    OnPoruka(String.Format("Primljeno sa servera {0} Art3x", primljeno.Count));
                    PrenosProgressCancelEventArgs arg = new PrenosProgressCancelEventArgs(ProgresAkcija.Azuriranje);
                    arg.Max = primljeno.Count();
                    OnProgres(this, arg);
                    using (var context = new Kasa2011Entities(Konekcija))
                    {
                        //    prvo obriši Arta3x koje nemaš u tabeli artikala
                        context.Database.ExecuteSqlCommand("DELETE FROM ART3X WHERE NOT ID IN (Select Artikal from Artikli)");
                        // Applies the same clean-up to ArtikliFP, limited to rows with Sifra above
                        // 9993.
                        context.Database.ExecuteSqlCommand("DELETE from ArtikliFP where not Sifra in (select Sifra from Artikli) and Sifra > 9993");
                        // Loads all local Art3x rows and all Artikal codes once; the matching
                        // below then runs in memory.
                        var sve = context.Art3x.Select(p => p).ToList();
                        var sview = context.Artikli.Select(p => p.Artikal).ToList();
                        var zaBazu = new List<Art3x>();
                        foreach (var art3X in primljeno)
                        {
                            // Records with a blank bar code or ID are skipped and do not advance
                            // the progress value.
                            if (string.IsNullOrWhiteSpace(art3X.Bar_code) ||
                                string.IsNullOrWhiteSpace(art3X.ID)) continue;
                            var art3Xprim = art3X;
                            // Only records whose ID names an existing local Artikal are merged.
                            // Records with other IDs are ignored and also do not advance progress,
                            // so Value can end below Max.
                            if (sview.Any(x => x == art3Xprim.ID))
                            {
                                // Local rows are matched by bar code, not by ID.
                                var art3xlok = sve.Where(pp => pp.Bar_code == art3Xprim.Bar_code).FirstOrDefault();
                                if (art3xlok == null)
                                {
                                    context.Art3x.Add(art3Xprim);
                                    novih++;
                                }
                                else
                                {
                                    bool promena = false;
                                    // When the bar code now belongs to a different ID, the local
                                    // row is removed and a copy of the received record is queued
                                    // in zaBazu. The copy is inserted only after the removal is
                                    // saved.
                                    if (!Equals((art3xlok.ID ?? ""), (art3Xprim.ID ?? "")))
                                    {
                                        context.Art3x.Remove(art3xlok);
                                        zaBazu.Add(new Art3x()
                                        {
                                            Bar_code = art3Xprim.Bar_code,
                                            ID = art3Xprim.ID,
                                            ID_drugi = art3Xprim.ID_drugi,
                                            plu_naziv = art3Xprim.plu_naziv

                                        });
                                        promena = true;
                                    }
                                    else
                                    {

                                        // Reached only when the IDs are equal; the bar code was
                                        // the match key, so in practice only the name can differ
                                        // here.
                                        if (!Equals((art3xlok.Bar_code ?? ""), (art3Xprim.Bar_code ?? "")))
                                        {
                                            art3xlok.Bar_code = art3Xprim.Bar_code;
                                            promena = true;
                                        }
                                        if (!Equals((art3xlok.plu_naziv ?? ""), (art3Xprim.plu_naziv ?? "")))
                                        {
                                            art3xlok.plu_naziv = art3Xprim.plu_naziv;
                                            promena = true;
                                        }
                                    }
                                    if (promena)
                                        promenjeno++;
                                }
                                arg.Value++;
                                OnProgres(this, arg);
                            }
                        }
                        OnPoruka(String.Format("Snimanje {0} Art3x u bazu", novih + promenjeno));
                        // The first save commits inserts, in-place updates and the removals queued
                        // above.
                        context.SaveChanges();

                        // Adds each queued replacement only if no row with its bar code exists
                        // after the first save, then saves again.
                        if (zaBazu != null & zaBazu.Count > 0)
                        {
                            foreach (var item in zaBazu)
                            {
                                if (context.Art3x.FirstOrDefault(x => x.Bar_code == item.Bar_code) == null)
                                    context.Art3x.Add(item);
                            }
                            OnPoruka(String.Format("Dodavanje izmenjenih {0} Art3x u bazu", zaBazu.Count));
                            context.SaveChanges();
                            OnPoruka(String.Format("Snimljeno izmenjenih {0} Art3x u bazu", zaBazu.Count));
                        }
                    }
                    if (novih + promenjeno == 0)
                        OnPoruka("Nema novih Art3x");
                    else
                    {
                        OnPoruka(string.Format("Završen prenos Art3x, Novih: {0} Izmenjenih: {1}", novih, promenjeno));
                        PrenosTabelaEventArgs pte = new PrenosTabelaEventArgs() { Tabela = "Art3x", BrojMenjanihZapisa = promenjeno, BrojNovihZapisa = novih };
                        OnZavrsenaTabela(this, pte);
                    }
                    // Forces the progress value to Max before the finished notice, because skipped
                    // records never advanced it.
                    arg.Value = arg.Max;
                    arg.Akcija = ProgresAkcija.Zavrseno;
                    OnProgres(this, arg);
                    return true;
                }
            }
            catch (Exception ex)
            {
                OnGreska(this, ex);
                return false;
            }
        }

        /// <summary>
        /// Joins the SadrzajBin pieces of the parts, in list order, into one array; parts with a
        /// null SadrzajBin are skipped. An empty total returns null. Any error is reported and also
        /// returns null, so callers treat null as "nothing received".
        /// </summary>
        private byte[] SastaviSadrzajBinIzListe(IEnumerable<Transakcija> rez)
        {
            try
            {
                byte[] bytes;
                using (var stream = new MemoryStream())
                {
                    int poz = 0;
                    foreach (var sadrz1 in rez.Select(tranArt => tranArt.SadrzajBin).Where(sadrz1 => sadrz1 != null))
                    {
                        // poz holds the running end offset, so each write starts where the
                        // previous piece ended.
                        stream.Position = poz;
                        var bw = new BinaryWriter(stream);
                        bw.Write(sadrz1);
                        bw.Flush();
                        poz += sadrz1.Length;
                    }
                    if (poz == 0) return null;
                    // The result is sized to the bytes actually written; with pieces of 16384 and
                    // 500 bytes, poz is 16884.
                    bytes = new byte[poz];
                    stream.Flush();
                    stream.Position = 0;
                    var br = new BinaryReader(stream);
                    br.Read(bytes, 0, poz);
                    br.Close();
                }
                return bytes;
            }
            catch (Exception ex)
            {
                OnGreska(this, ex);
                OnPoruka("Greška kod prijema pakovanih podataka");
                return null;
            }
        }

        /// <summary>
        /// Merges received articles into the given context, or into a new one on Konekcija when
        /// bazaLok is null. Articles are matched by Sifra. New articles are collected in bazaNovih
        /// and added in one AddRange; existing ones are updated field by field.
        /// </summary>
        private void PrimiArtikleLista(IList<ArtikliPrenos> artLista, Kasa2011Entities bazaLok)
        {
            if (artLista == null) return;
            if (bazaLok == null)
            {
                bazaLok = new Kasa2011Entities();
                new SqlConnectionStringBuilder(Konekcija);
                bazaLok.Database.Connection.ConnectionString = Konekcija;
            }
            PrenosProgressCancelEventArgs arg = new PrenosProgressCancelEventArgs(ProgresAkcija.Azuriranje) { Max = artLista.Count() };
            OnProgres(this, arg);
            int novih = 0;
            int menjanih = 0;
            var bazaNovih = new List<Artikli>();
            // All local articles are loaded once, and List.Find does a linear search per received
            // article.
            var stavke = bazaLok.Artikli.Select(a => a).ToList();
            OnPoruka("Početak prijema artikala u lokalnu bazu podataka...");
            // pte gathers per-field change counts (barcodes, names, tariffs) and is raised at the
            // end even when nothing changed.
            PrenosTabelaEventArgs pte = new PrenosTabelaEventArgs() { Tabela = "Artikli" };
            foreach (var artPrenos in artLista)
            {

                var artPrenos2 = artPrenos;
                var art = stavke.Find(a => a.Sifra == artPrenos2.Sifra);
                if (art == null)
                {
                    {
                        var noviRed = new Artikli
                        {
                            Artikal = artPrenos2.Artikal,
                            Sifra = artPrenos2.Sifra,
                            Barkod = artPrenos2.Barkod,
                            NazivArtikla = artPrenos2.NazivArtikla,
                            JM = artPrenos2.JM,
                            Tarifa = artPrenos2.Tarifa,
                            Cena = artPrenos2.Cena,
                            Decimale = artPrenos2.Decimale,
                            SlobodnaCena = artPrenos2.SlobodnaCena,
                            Dobavljac = artPrenos2.Dobavljac,
                            SifraKodDobavljaca = artPrenos2.SifraKodDobavljaca,
                            Tip = artPrenos2.Tip,
                            Grupa = artPrenos2.Grupa,
                            Kategorija = artPrenos2.Kategorija,
                            Zemlja = artPrenos2.Zemlja,
                            ZemljaUvoza = artPrenos2.ZemljaUvoza,
                            Grama = artPrenos2.Grama,
                            Velicina = artPrenos2.Velicina,
                            Boja = artPrenos2.Boja,
                            BrendID = artPrenos2.BrendID,
                            SezonaID = artPrenos2.SezonaID,
                            KolekcijaID = artPrenos2.KolekcijaID,
                            MPCena = artPrenos2.MPCena,
                            Rabat = artPrenos2.Rabat,
                            NabCena = artPrenos2.NabCena,
                            FakCena = artPrenos2.FakCena,
                            ProizvodjacIme = artPrenos2.ProizvodjacIme,
                            Proizvodjac = artPrenos2.Proizvodjac
                        };
                        // PluFP is copied only for new articles, and only when PrijemPluFP is on;
                        // existing articles never have PluFP updated.
                        if (Opcije.PrijemPluFP) noviRed.PluFP = artPrenos2.PluFP;
                        novih++;
                        bazaNovih.Add(noviRed);
                    }
                }
                else
                {
                    bool promena = false;
                    // Strings are compared with null mapped to "", so a null value replaced by an
                    // empty one, or the other way round, is not a change.
                    if ((art.Artikal ?? "") != (artPrenos2.Artikal ?? ""))
                    {
                        art.Artikal = artPrenos2.Artikal;
                        promena = true;
                    }
                    if ((art.Barkod ?? "") != (artPrenos2.Barkod ?? ""))
                    {
                        art.Barkod = artPrenos2.Barkod;
                        promena = true;
                        pte.BrojMenjanihBarkodova++;
                    }
                    if ((art.NazivArtikla ?? "") != (artPrenos2.NazivArtikla ?? ""))
                    {
                        art.NazivArtikla = artPrenos2.NazivArtikla;
                        promena = true;
                        pte.BrojMenjanihNaziva++;
                    }

                    if ((art.Tarifa ?? "") != (artPrenos2.Tarifa ?? ""))
                    {
                        art.Tarifa = artPrenos2.Tarifa;
                        promena = true;
                        pte.BrojMenjanihTarifa++;
                    }
                    if ((art.JM ?? "") != (artPrenos2.JM ?? ""))
                    {
                        art.JM = artPrenos2.JM;
                        promena = true;
                    }
                    if ((art.Dobavljac ?? "") != (artPrenos2.Dobavljac ?? ""))
                    {
                        art.Dobavljac = artPrenos2.Dobavljac;
                        promena = true;
                    }
                    if ((art.SifraKodDobavljaca ?? "") != (artPrenos2.SifraKodDobavljaca ?? ""))
                    {
                        art.SifraKodDobavljaca = artPrenos2.SifraKodDobavljaca;
                        promena = true;
                    }
                    if ((art.Zemlja ?? "") != (artPrenos2.Zemlja ?? ""))
                    {
                        art.Zemlja = artPrenos2.Zemlja;
                        promena = true;
                    }
                    if ((art.ZemljaUvoza ?? "") != (artPrenos2.ZemljaUvoza ?? ""))
                    {
                        art.ZemljaUvoza = artPrenos2.ZemljaUvoza;
                        promena = true;
                    }
                    if ((art.Velicina ?? "") != (artPrenos2.Velicina ?? ""))
                    {
                        art.Velicina = artPrenos2.Velicina;
                        promena = true;
                    }
                    if ((art.Boja ?? "") != (artPrenos2.Boja ?? ""))
                    {
                        art.Boja = artPrenos2.Boja;
                        promena = true;
                    }

                    if ((art.Proizvodjac ?? "") != (artPrenos2.Proizvodjac ?? ""))
                    {
                        art.Proizvodjac = artPrenos2.Proizvodjac;
                        promena = true;
                    }
                    if ((art.ProizvodjacIme ?? "") != (artPrenos2.ProizvodjacIme ?? ""))
                    {
                        art.ProizvodjacIme = artPrenos2.ProizvodjacIme;
                        promena = true;
                    }
                    // Numbers map null to 0 and flags map null to false. For example, a local null
                    // Cena against a received 0 is not treated as a change.
                    if ((art.Cena ?? 0) != (artPrenos2.Cena ?? 0))
                    {
                        art.Cena = artPrenos2.Cena;
                        promena = true;
                    }
                    if ((art.Decimale ?? false) != (artPrenos2.Decimale ?? false))
                    {
                        art.Decimale = artPrenos2.Decimale;
                        promena = true;
                    }
                    if ((art.SlobodnaCena ?? false) != (artPrenos2.SlobodnaCena ?? false))
                    {
                        art.SlobodnaCena = artPrenos2.SlobodnaCena;
                        promena = true;
                    }
                    if ((art.Tip ?? 0) != (artPrenos2.Tip ?? 0))
                    {
                        art.Tip = artPrenos2.Tip;
                        promena = true;
                    }
                    if ((art.Grupa ?? 0) != (artPrenos2.Grupa ?? 0))
                    {
                        art.Grupa = artPrenos2.Grupa;
                        promena = true;
                    }
                    if ((art.Kategorija ?? 0) != (artPrenos2.Kategorija ?? 0))
                    {
                        art.Kategorija = artPrenos2.Kategorija;
                        promena = true;
                    }
                    if ((art.Grama ?? 0) != (artPrenos2.Grama ?? 0))
                    {
                        art.Grama = artPrenos2.Grama;
                        promena = true;
                    }
                    if ((art.MPCena ?? 0) != (artPrenos2.MPCena ?? 0))
                    {
                        art.MPCena = artPrenos2.MPCena;
                        promena = true;
                    }
                    if ((art.Rabat ?? 0) != (artPrenos2.Rabat ?? 0))
                    {
                        art.Rabat = artPrenos2.Rabat;
                        promena = true;
                    }
                    if ((art.NabCena ?? 0) != (artPrenos2.NabCena ?? 0))
                    {
                        art.NabCena = artPrenos2.NabCena;
                        promena = true;
                    }
                    if ((art.FakCena ?? 0) != (artPrenos2.FakCena ?? 0))
                    {
                        art.FakCena = artPrenos2.FakCena;
                        promena = true;
                    }
                    if ((art.BrendID ?? 0) != (artPrenos2.BrendID ?? 0))
                    {
                        art.BrendID = artPrenos2.BrendID;
                        promena = true;
                    }
                    if ((art.SezonaID ?? 0) != (artPrenos2.SezonaID ?? 0))
                    {
                        art.SezonaID = artPrenos2.SezonaID;
                        promena = true;
                    }
                    if ((art.KolekcijaID ?? 0) != (artPrenos2.KolekcijaID ?? 0))
                    {
                        art.KolekcijaID = artPrenos2.KolekcijaID;
                        promena = true;
                    }
                    if (promena)
                        menjanih++;
                }
                arg.Value++;
                OnProgres(this, arg);
            }
            // The new articles are added to the context even when the counts are zero; SaveChanges
            // runs only when something was added or changed.
            bazaLok.Artikli.AddRange(bazaNovih);
            if (novih + menjanih == 0)
                OnPoruka("Nema novih / menjanih artikala");
            else
            {
                bazaLok.SaveChanges();
                OnPoruka(String.Format("Primljeno {0} novih artikala {1} izmenjenih artikala", novih, menjanih));
            }
            OnZavrsenaTabela(this, pte);
        }

        /// <summary>Prima sve artikle</summary>
        public bool PrimiArtikleSve() { return PrimiArtikle("Svi"); }


        /// <summary>Prima partnere</summary>
        public void PrimiPartnereAsync() { ThreadPool.QueueUserWorkItem(PrimiPartnere, new object[0]); }

        /// <summary>Prima partnere</summary>
        public void PrimiPartnere(object arg)
        {
            try
            {
                // The success message is shown only when PrimiPartnere returns true; failures are
                // reported inside it.
                if (PrimiPartnere())
                    OnPoruka("Partneri Primljeni");
            }
            catch (Exception e)
            {
                OnGreska("PrimiPartnere", e);
            }
        }

        /// <summary>
        /// Prima partnere
        /// </summary>
        public bool PrimiPartnere()
        {
            try
            {
                using (var wcf = new PrenosService.PrenosClient())
                {
                    var tranZahtev = new Transakcija
                    {
                        Broj = 0
                        , Centar = Objekat
                        , Datum = Datum
                        , RadnaStanica = Environment.MachineName
                        , Sadrzaj = "Partneri"
                    };
                    var tranPrimljeno = wcf.PrimiPartnere(tranZahtev);
                    // A missing or empty reply returns false without a message.
                    if (tranPrimljeno == null || tranPrimljeno.Count == 0) return false;
                    var sadrzaj = SastaviSadrzajBinIzListe(tranPrimljeno);
                    if (sadrzaj == null)
                    {
                        OnPoruka("Nema Partnera za prenos");
                        return false;
                    }
                    // da li je pravilno primljena kontrolna suma
                    if (tranPrimljeno[0].SadrzajBinPaketSize > 0 && sadrzaj.Length != tranPrimljeno[0].SadrzajBinPaketSize)
                    {
                        OnPoruka("Nisu pravilno primljeni podaci partnera, kontrolna suma neispravna");
                        return false;
                    }
                    string unZipString = Zip.UnZipString(sadrzaj);
                    var stream = new MemoryStream(Encoding.UTF8.GetBytes(unZipString));
                    XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(stream, new XmlDictionaryReaderQuotas());
                    var primljeno = (List<Partneri>)
                                    new DataContractSerializer(typeof(List<Partneri>)).ReadObject(reader, true);
                    reader.Close();
                    stream.Close();
                    int novih = 0;
                    int promenjeno = 0;
                    OnPoruka(String.Format("Primljeno sa servera {0} partnera", primljeno.Count));
                    PrenosProgressCancelEventArgs arg = new PrenosProgressCancelEventArgs(ProgresAkcija.Azuriranje);
                    arg.Max = primljeno.Count();
                    OnProgres(this, arg);
                    using (var context = new Kasa2011Entities(Konekcija))
                    {
                        // Local partners are loaded once and matched in memory by the Partner
                        // code.
                        var sve = context.Partneri.OrderBy(p => p.Partner).ToList();
                        foreach (Partneri par in primljeno)
                        {
                            var partneri = par;
                            var partner = sve.Where(pp => pp.Partner == partneri.Partner).FirstOrDefault();
                            if (partner == null)
                            {
                                // The received object itself is attached as Added, so the
                                // deserialized instance is inserted as is.
                                context.Entry(par).State = System.Data.Entity.EntityState.Added;
                                context.Partneri.Add(par);
                                novih++;
                            }
                            else
                            {
                                // A changed company name is cut to its first 40 characters, for
                                // example a 55-character name keeps 40. This change alone does not
                                // count toward promenjeno.
                                if (!Equals(partner.NazivFirme ?? "", partneri.NazivFirme ?? ""))
                                    partner.NazivFirme = (partneri.NazivFirme ?? "").Length > 40 ? (partneri.NazivFirme ?? "").Substring(0, 40) : partneri.NazivFirme;
                                bool promena = false;
                                if (!Equals(partner.PIB ?? "", partneri.PIB ?? ""))
                                {
                                    partner.PIB = partneri.PIB;
                                    promena = true;
                                }
                                if (!Equals(partner.Ulica ?? "", partneri.Ulica ?? ""))
                                {
                                    partner.Ulica = partneri.Ulica;
                                    promena = true;
                                }
                                if (!Equals(partner.RegBroj ?? "", partneri.RegBroj ?? ""))
                                {
                                    partner.RegBroj = partneri.RegBroj;
                                    promena = true;
                                }
                                if ((partner.Bonitet ?? 0) != (partneri.Bonitet ?? 0))
                                {
                                    partner.Bonitet = partneri.Bonitet;
                                    promena = true;
                                }
                                if ((partner.Rok ?? 0) != (partneri.Rok ?? 0))
                                {
                                    partner.Rok = partneri.Rok;
                                    promena = true;
                                }

                                if (promena) { promenjeno++; }
                            }
                            arg.Value++;
                            OnProgres(this, arg);
                        }
                        // All inserts and updates are written in one SaveChanges after the loop.
                        context.SaveChanges();
                    }
                    if (novih + promenjeno == 0)
                        OnPoruka("Nema novih Partnera");
                    else
                    {
                        OnPoruka(string.Format("Završen prenos partnera, Novih: {0} Izmenjenih: {1}", novih, promenjeno));
                        PrenosTabelaEventArgs pte = new PrenosTabelaEventArgs() { Tabela = "Partneri", BrojMenjanihZapisa = promenjeno, BrojNovihZapisa = novih };
                        OnZavrsenaTabela(this, pte);
                    }
                    arg.Akcija = ProgresAkcija.Zavrseno;
                    OnProgres(this, arg);
                    return true;
                }
            }
            catch (Exception ex)
            {
                OnGreska(this, ex);
                return false;
            }
        }

        /// <summary>Prima šifarnike</summary>
        public void PrimiSifarnikeAsync() { ThreadPool.QueueUserWorkItem(PrimiSifarnike, new object[0]); }

        /// <summary>Prima šifarnike</summary>
        public void PrimiSifarnike(object arg)
        {
            try
            {
                // The return value is discarded; failures surface only through messages and
                // OnGreska.
                PrimiSifarnike();
            }
            catch (Exception e)
            {
                OnGreska("PrimiSifarnike", e);
            }
        }

        /// <summary>
        /// Prima šifarnike
        /// </summary>
        /// <returns></returns>
        public bool PrimiSifarnike()
        {
            // Runs the catalogue steps in a fixed order: categories, tariffs, articles with their
            // Art3x and prices, then partners. A failed step is reported and the next one still
            // runs.
            if (!TestServisa())
            {
                OnPoruka("Server nije dostupan");
                return false;
            }
            bool primljeno = PrimiKategorije();
            if (!primljeno)
                OnPoruka("Kategorija nisu primljene");
            if (!PrimiTarife())
                OnPoruka("Neuspešan prenos Tarifa");
            if (!PrimiArtikle("NoviArt"))
                OnPoruka("Artikli nisu primljeni");
            if (!PrimiPartnere())
                OnPoruka("Neuspešan prenos Kupaca");
            OnZavrsenoSifarnici(this, new EventArgs());
            // Only the category result is returned; failures of the later steps do not change it.
            return primljeno;
        }

        /// <summary>Prima kategorije</summary>
        private bool PrimiKategorije()
        {
            try
            {
                using (var wcf = new PrenosService.PrenosClient())
                {
                    var tranZahtev = new Transakcija
                    {
                        Broj = 0,
                        Centar = Objekat,
                        Datum = Datum,
                        RadnaStanica = Environment.MachineName,
                        Sadrzaj = "Kategorije"
                    };
                    // Categories come back as one Transakcija, unzipped directly without joining
                    // parts or checking the size.
                    var tr = wcf.PrimiKategorije(tranZahtev);
                    string unZipString = Zip.UnZipString(tr.SadrzajBin);
                    var stream = new MemoryStream(Encoding.UTF8.GetBytes(unZipString));
                    XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(stream, new XmlDictionaryReaderQuotas());
                    var primljeno = (List<Kategorije>)
                                    new DataContractSerializer(typeof(List<Kategorije>)).ReadObject(reader, true);
                    reader.Close();
                    stream.Close();
                    int novih = 0;
                    int promenjeno = 0;
                    OnPoruka(String.Format("Primljeno sa servera {0} kategorija", primljeno.Count));
                    PrenosProgressCancelEventArgs arg = new PrenosProgressCancelEventArgs(ProgresAkcija.Azuriranje);
                    arg.Max = primljeno.Count();
                    OnProgres(this, arg);
                    using (var context = new Kasa2011Entities(Konekcija))
                    {
                        var sveKat = context.Kategorije.OrderBy(p => p.Nivo).OrderBy(p => p.Kategorija).ToList();
                        foreach (var kat in primljeno)
                        {
                            var kat1 = kat;
                            // A category is identified by the pair Nivo plus Kategorija, so the
                            // same code on two levels gives two rows.
                            var kategorija = sveKat.Where(pp => pp.Nivo == kat1.Nivo).Where(pp => pp.Kategorija == kat1.Kategorija).FirstOrDefault();
                            if (kategorija == null)
                            {
                                context.Kategorije.Add(kat);
                                novih++;
                            }
                            else
                            {
                                // The name is updated only when the local name is not null; a
                                // local row with a null name is never changed.
                                if (kategorija.Ime != null && !kategorija.Ime.Equals(kat.Ime))
                                {
                                    kategorija.Ime = kat.Ime;
                                    promenjeno++;
                                }
                            }
                            arg.Value++;
                            OnProgres(this, arg);
                        }
                        context.SaveChanges();
                    }
                    if (novih + promenjeno == 0)
                        OnPoruka("Nema novih Kategorija");
                    else
                    {
                        OnPoruka(string.Format("Završen prenos Kategorija, Novih: {0} Izmenjenih: {1}", novih, promenjeno));
                        PrenosTabelaEventArgs pte = new PrenosTabelaEventArgs() { Tabela = "Kategorije", BrojMenjanihZapisa = promenjeno, BrojNovihZapisa = novih };
                        OnZavrsenaTabela(this, pte);
                    }
                    arg.Akcija = ProgresAkcija.Zavrseno;
                    OnProgres(this, arg);
                    return true;
                }
            }
            catch (Exception ex)
            {
                OnGreska(this, ex);
                return false;
            }
        }

        /// <summary>Prima tarife</summary>
        private bool PrimiTarife()
        {
            try
            {
                using (var wcf = new PrenosService.PrenosClient())
                {
                    var tranZahtev = new Transakcija
                    {
                        Broj = 0,
                        Centar = Objekat,
                        Datum = Datum,
                        RadnaStanica = Environment.MachineName,
                        Sadrzaj = "Tarife"
                    };
                    var tr = wcf.PrimiTarife(tranZahtev);

                    // A reply without content returns false and leaves the tariff table unchanged.
                    if (tr.SadrzajBin == null) return false;
                    string unZipString = Zip.UnZipString(tr.SadrzajBin);
                    var stream = new MemoryStream(Encoding.UTF8.GetBytes(unZipString));
                    XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(stream, new XmlDictionaryReaderQuotas());
                    var primljeno = (List<Tarife>)
                                    new DataContractSerializer(typeof(List<Tarife>)).ReadObject(reader, true);
                    reader.Close();
                    stream.Close();
                    int novih = 0;
                    int promenjeno = 0;
                    OnPoruka(String.Format("Primljeno sa servera {0} tarifa poreza", primljeno.Count));
                    PrenosProgressCancelEventArgs arg = new PrenosProgressCancelEventArgs(ProgresAkcija.Azuriranje) { Max = primljeno.Count() };
                    OnProgres(this, arg);
                    using (var context = new Kasa2011Entities(Konekcija))
                    {
                        var sveTar = context.Tarife.OrderBy(p => p.Tarifa).ToList();
                        foreach (var tar in primljeno)
                        {
                            bool promena = false;
                            var tar1 = tar;
                            // Tariffs are matched by their Tarifa code; a new tariff inserts the
                            // received object itself.
                            var tarifa = sveTar.Where(pp => pp.Tarifa == tar1.Tarifa).FirstOrDefault();
                            if (tarifa == null)
                            {
                                context.Tarife.Add(tar1);
                                novih++;
                            }
                            else
                            {
                                if (!Equals(tarifa.NazivTarife ?? "", tar1.NazivTarife ?? ""))
                                {
                                    tarifa.NazivTarife = tar1.NazivTarife;
                                    promena = true;
                                }
                                if (!Equals(tarifa.Republicki ?? 0, tar1.Republicki ?? 0))
                                {
                                    tarifa.Republicki = tar1.Republicki;
                                    promena = true;
                                }
                                if (!Equals(tarifa.ZbirnaStopa ?? 0, tar1.ZbirnaStopa ?? 0))
                                {
                                    tarifa.ZbirnaStopa = tar1.ZbirnaStopa;
                                    promena = true;
                                }
                                // TarifaA is compared after mapping null to "", like the other
                                // text fields.
                                if (!(tarifa.TarifaA ?? "").Equals(tar1.TarifaA ?? ""))
                                {
                                    tarifa.TarifaA = tar1.TarifaA;
                                    promena = true;
                                }
                                if (promena) promenjeno++;
                            }
                            arg.Value++;
                            OnProgres(this, arg);
                        }
                        context.SaveChanges();
                    }
                    if (novih + promenjeno == 0)
                        OnPoruka("Nema novih Tarifa");
                    else
                    {
                        OnPoruka(string.Format("Završen prenos Tarifa, Novih: {0} Izmenjenih: {1}", novih, promenjeno));
                        PrenosTabelaEventArgs pte = new PrenosTabelaEventArgs() { Tabela = "Tarife", BrojMenjanihZapisa = promenjeno, BrojNovihZapisa = novih };
                        OnZavrsenaTabela(this, pte);
                    }
                    arg.Akcija = ProgresAkcija.Zavrseno;
                    OnProgres(this, arg);
                    return true;
                }
            }
            catch (Exception ex)
            {
                OnGreska(this, ex);
                return false;
            }
        }

        #endregion //
        #region Prenos kalkulacija u centralu
        /// <summary>
        /// Šalje kasaFp u centralu
        /// </summary>
        /// <returns></returns>
        public bool PosaljiKasaFP()
        {
            // Checks network access before the service test, and TestServisa then checks it a
            // second time.
            if (!NetUtil.PingServer("google.com"))
            {
                OnPoruka("Nemate mrežnu konekciju za slanje podataka");
                return false;
            }
            try
            {
                var wcf = new PrenosService.PrenosClient();
                if (!TestServisa())
                {
                    OnPoruka("Servis za slanje prodaje nije ispravno konektovan");
                    return false; ;
                }
                var ceoCas = new Stoperica();

                // Receipts are selected from Datum onward for this store. They must not be sent
                // yet, must already be sent to the fiscal printer, and must not be cancelled.
                var context = new Kasa2011Entities(Konekcija);
                var fiskalne = context.KasaFP.Include("KasaFPSt").
                    Where(o => o.Datum >= Datum).
                    Where(o => o.Objekat == Objekat).
                    Where(o => o.Poslato == false).
                    Where(o => o.PoslatNaFP == true).
                    Where(o => o.Stornirano == false);
                // Count() runs one query and ToList() below runs the select again with the
                // KasaFPSt items included.
                if (fiskalne.Count() == 0)
                {
                    OnPoruka("Nema dokumenata Kase za slanje");
                    return false;
                }
                var fiks = fiskalne.ToList();
                PrenosProgressCancelEventArgs arg = new PrenosProgressCancelEventArgs(ProgresAkcija.Azuriranje);
                arg.Max = fiks.Count;
                arg.Value = 0;
                foreach (KasaFP tran in fiks)
                {
                    if (tran == null)
                    {
                        OnPoruka("Nema dokumenata Kase za slanje");
                        return false; ;
                    }
                    var dokLok = tran;
                    OnPoruka(string.Format("Slanje dokumenta {0}", dokLok.Broj));
                    arg.Value++;
                    OnProgres(this, arg);
                    // pravimo tran iz dokLok
                    var tranLog = new PrenosLog()
                    {
                        Broj = dokLok.Broj,
                        BrojOriginal = dokLok.Broj,
                        Centar = Opcije.Objekat,
                        Datum = dokLok.Datum,
                        DatumPrenosa = DateTime.Now,
                        Dokument = dokLok.Dokument,
                        Promena = (short)(dokLok.Promena ?? 0),
                        RadnaStanica = Environment.MachineName,
                        StatusD = 1,
                        Sadrzaj = "KasaFP"
                    };
                    var bin = tranLog;
                    var BinString = ToXml(tran);
                    bin.SadrzajBin = Zip.ZipString(BinString);
                    bin.StatusD = 1; bin.Broj = dokLok.Broj;
                    var tranSka = new Transakcija
                    {
                        Broj = bin.Broj ?? 0,
                        BrojOriginal = bin.BrojOriginal ?? 0,
                        Centar = bin.Centar,
                        Datum = bin.Datum ?? DateTime.Now,
                        DatumPrenosa = DateTime.Now,
                        Dokument = bin.Dokument,
                        Promena = bin.Promena ?? 212,
                        RadnaStanica = bin.RadnaStanica,
                        Sadrzaj = bin.Sadrzaj,
                        SadrzajBin = bin.SadrzajBin,
                        StatusD = bin.StatusD ?? 0,
                        Id = bin.Id
                    };
                    // Poslato takes the service's answer for each receipt, so a rejected receipt
                    // stays unsent and is selected again next time.
                    dokLok.Poslato = wcf.PosaljiKasaFP(tranSka);
                }
                // All Poslato flags are saved together after the loop. An exception midway leaves
                // every flag unsaved, even for receipts the service accepted.
                context.SaveChanges();
                context.Dispose();
                arg.Akcija = ProgresAkcija.Zavrseno;
                OnProgres(this, arg);
                OnPoruka(string.Format("Završeno slanje {1} dokumenata za {0:n3} sekundi ", ceoCas.Sekundi, fiks.Count));
                wcf.Close();
                return true;
            }
            catch (Exception ex)
            {
                OnPoruka("Greška: " + ex.Message);
                OnGreska(this, ex);
                return false;
            }
        }

        /// <summary>Šalje zaključenja u MS</summary>
        private void PosaljiZakljucenja()
        {
            // The window runs from one day before Datum, inclusive, to one day after, exclusive.
            // With Datum at midnight of day D, that covers all of D-1 and D.
            var odDat = Datum.AddDays(-1);
            var doDat = Datum.AddDays(1);
            var contextl = new Kasa2011Entities(Konekcija);
            var zaklj = contextl.Zakljucenja.Where(z => z.Objekat == Opcije.Objekat).Where(z => z.Datum >= odDat).Where(z => z.Datum < doDat);
            var dok = zaklj.ToList();
            if (dok.Count > 0)
            {
                // All closings in the window travel as one zipped XML list; Broj carries the count
                // and Dokument the short date string of Datum.
                var tranz = new Transakcija
                {
                    Broj = dok.Count,
                    Centar = Objekat,
                    Dokument = Datum.ToString("d"),
                    Datum = Datum,
                    DatumPrenosa = DateTime.Now,
                    RadnaStanica = Environment.MachineName,
                    Sadrzaj = "Zakljucenja",
                    SadrzajBin = Zip.ZipString(ToXml(dok))
                };
                bool poslato;
                // Success only adds a message; nothing local is marked as sent, so the same
                // closings are sent again on the next call.
                using (var cl = new PrenosService.PrenosClient())
                {
                    poslato = cl.PosaljiZakljucenja(tranz);
                    cl.Close();
                }
                if (poslato)
                    OnPoruka("Poslata zaključenja");
            }
        }
        /// <summary>
        /// Šalje zaključenja u MS za sve dane
        /// </summary>
        public void PosaljiZakljucenja(DateTime odDatuma)
        {

            var odDat = odDatuma;
            // The end date is tomorrow's midnight and included, so closings up to the start of
            // tomorrow are sent. Dokument and Datum in the envelope still come from Datum, not
            // from odDatuma.
            var doDat = DateTime.Today.AddDays(1);
            var contextl = new Kasa2011Entities(Konekcija);
            var zaklj = contextl.Zakljucenja.Where(z => z.Objekat == Opcije.Objekat).Where(z => z.Datum >= odDat).Where(z => z.Datum <= doDat);
            var dok = zaklj.ToList();
            if (dok.Count > 0)
            {
                var tranz = new Transakcija
                {
                    Broj = dok.Count,
                    Centar = Objekat,
                    Dokument = Datum.ToString("d"),
                    Datum = Datum,
                    DatumPrenosa = DateTime.Now,
                    RadnaStanica = Environment.MachineName,
                    Sadrzaj = "Zakljucenja",
                    SadrzajBin = Zip.ZipString(ToXml(dok))
                };
                bool poslato;
                using (var cl = new PrenosService.PrenosClient())
                {
                    poslato = cl.PosaljiZakljucenja(tranz);
                    cl.Close();
                }
                if (poslato)
                    OnPoruka("Poslata zaključenja");
            }
        }
        /// <summary>Šalje pazar u Centralu</summary>
        public bool PosaljiPazar()
        {
            if (!TestServisa())
            {
                OnPoruka("Server u centrali nije dostupan");
                return false;
            }
            try
            {
                var ceoCas = new Stoperica();

                var context = new Kasa2011Entities(Konekcija);
                // Selects booked sales documents dated exactly Datum for this store, not yet
                // transferred, with Promena above 210.
                var izlazCetkom = context.Izlaz0.Include("Izlaz").
                    Where(o => o.Datum == Datum).
                    Where(o => o.Objekat == Objekat).
                    Where(o => o.Prenet == 0).
                    Where(o => o.Promena > 210).
                    Where(o => o.Knjizeno == true);
                if (!izlazCetkom.Any())
                {
                    OnPoruka("Nema dokumenata za slanje");
                    return false;
                }
                var send = izlazCetkom.ToList();
                PrenosProgressCancelEventArgs arg = new PrenosProgressCancelEventArgs(ProgresAkcija.Azuriranje) { Max = send.Count, Value = 0 };
                foreach (Izlaz0 dokLok in send)
                {
                    if (dokLok == null)
                    {
                        OnPoruka("Nema dokumenata Kase za slanje");
                        return false; ;
                    }
                    // Headers without any Izlaz rows in the database are skipped, do not advance
                    // progress and are not marked.
                    if (context.Izlaz.Where(s => s.Broj == dokLok.Broj).ToList().Count == 0) continue;
                    // The document is sent through the clone made by Izlaz0Clone, while the Prenet
                    // and StatusD flags are set on the tracked dokLok.
                    var izl = dokLok.Izlaz0Clone();
                    OnPoruka(string.Format("Slanje dokumenta {0}", izl.Dokument));
                    arg.Value++;
                    OnProgres(this, arg);
                    var tranSka = new Transakcija
                    {
                        Broj = izl.Broj,
                        BrojOriginal = dokLok.Broj,
                        Centar = Opcije.Objekat,
                        Datum = dokLok.Datum ?? Datum,
                        DatumPrenosa = DateTime.Now,
                        Dokument = dokLok.Dokument,
                        Promena = (short)(dokLok.Promena ?? 0),
                        RadnaStanica = Environment.MachineName,
                        StatusD = 0,
                        Sadrzaj = "Izlaz0",
                    };
                    var podaci = Zip.ZipString(ToXml(izl));
                    bool ok = false;
                    using (var wcfServis = new PrenosService.PrenosClient())
                    {
                        // Payloads above BaferSize go out in numbered chunks, each carrying the
                        // full length in SadrzajBinPaketSize. For 40000 bytes the chunks are
                        // 16384, 16384 and 7232. The short last chunk sets SadrzajBinPaketPoslat
                        // and Id 3, and only the service's acceptance of that chunk sets ok.
                        if (podaci.Length > BaferSize)
                        {
                            var ms = new MemoryStream(podaci) { Position = 0 };
                            int id = 0;
                            using (var fs = ms)
                            {
                                while (fs.Position < fs.Length)
                                {
                                    var buffer = new byte[BaferSize];
                                    id++;
                                    int count = fs.Read(buffer, 0, BaferSize);
                                    var buffVar = new byte[count];
                                    Array.Copy(buffer, buffVar, count);
                                    tranSka.SadrzajBin = buffVar;
                                    tranSka.SadrzajBinPaketSize = podaci.Length;
                                    if (count < BaferSize)
                                    {
                                        tranSka.SadrzajBinPaketPoslat = true;
                                        tranSka.Id = id;
                                    }

                                    if (wcfServis.PosaljiProdaju(tranSka) && tranSka.SadrzajBinPaketPoslat)
                                        ok = true;
                                }
                            }
                        }
                        else
                        {
                            tranSka.SadrzajBin = podaci;
                            ok = wcfServis.PosaljiProdaju(tranSka);
                        }
                        wcfServis.Close();

                        // Marked documents get Prenet 5 and therefore fail the Prenet == 0 filter
                        // on later runs.
                        if (ok)
                        {
                            dokLok.Prenet = 5;
                            dokLok.StatusD = 1;
                        }
                    }

                }
                // The flags are saved after all documents, before closings and fiscal receipts are
                // sent.
                context.SaveChanges();
                context.Dispose();
                PosaljiZakljucenja();
                // Fiscal receipts are sent only when the SlanjeKasaFP option is on; that send's
                // result does not change this method's result.
                if (Opcije.SlanjeKasaFP)
                    PosaljiKasaFP();
                arg.Akcija = ProgresAkcija.Zavrseno;
                OnProgres(this, arg);
                OnPoruka(string.Format("Završeno slanje {1} dokumenata za {0:n3} sekundi ", ceoCas.Sekundi, send.Count));
                return true;
            }
            catch (Exception ex)
            {
                OnPoruka("Greška: " + ex.Message);
                OnGreska(this, ex);
                return false;
            }
        }
        #endregion
        #region Prenos Kalkulacija i Nivelacija U Centralu
        /// <summary>
        /// Prima kalkulacije 
        /// </summary>
        /// <returns></returns>
        public List<KalkMP0> PrimiKalkulacijeLista(bool samoNove)
        {
            try
            {
                List<Transakcija> tranPrimljeno;
                using (var wcf = new PrenosService.PrenosClient())
                {
                    var tranZahtev = new Transakcija
                    {
                        Centar = Objekat,
                        Datum = Datum,
                        RadnaStanica = Environment.MachineName,
                        DatumPrenosa = DateTime.Now,
                    };
                    // samoNove true sends StatusD 0, otherwise StatusD 2; the same value is copied
                    // onto each header before its items are fetched.
                    tranZahtev.StatusD = (byte)(samoNove ? 0 : 2);
                    tranPrimljeno = wcf.PrimiKalkulacije(tranZahtev);
                    if (tranPrimljeno != null)
                        foreach (var trans in tranPrimljeno)
                        {
                            // Only headers with a negative SadrzajBinPaketSize need their content
                            // fetched by a separate call. Headers with zero or more already carry
                            // their content, or none.
                            if (trans.SadrzajBinPaketSize >= 0) continue;
                            trans.StatusD = tranZahtev.StatusD;
                            var tranStavke = wcf.PrimiKalkulaciju1(trans);
                            if (tranStavke != null)
                                trans.SadrzajBin = SastaviSadrzajBinIzListe(tranStavke);
                        }
                }
                if (tranPrimljeno == null || tranPrimljeno.Count == 0)
                    return new List<KalkMP0>();
                // Headers that still have no content unpack to null and are dropped from the
                // result.
                return tranPrimljeno.Select(transakcija => RaspakujKalkMP(transakcija)).Where(trans => trans != null).ToList();
            }
            catch (Exception e)
            {
                OnGreska(this, e);
                return new List<KalkMP0>();
            }
        }
        /// <summary>
        /// Prima nivelacije MP
        /// </summary>
        /// <returns></returns>
        public List<NivelMP0> PrimiNivelacijeLista(bool samoNove)
        {
            try
            {
                List<Transakcija> tranPrimljeno;
                using (var wcf = new PrenosService.PrenosClient())
                {
                    var tranZahtev = new Transakcija
                    {
                        Centar = Objekat,
                        Datum = Datum,
                        RadnaStanica = Environment.MachineName,
                        DatumPrenosa = DateTime.Now,

                    };
                    tranZahtev.StatusD = (byte)(samoNove ? 0 : 2);
                    tranPrimljeno = wcf.PrimiNivelacije(tranZahtev);
                    if (tranPrimljeno != null)
                        foreach (var trans in tranPrimljeno)
                        {
                            // Same pattern as the calculations: negative-size headers get their
                            // content fetched separately, and headers without content are dropped.
                            if (trans.SadrzajBinPaketSize >= 0) continue;
                            trans.StatusD = tranZahtev.StatusD;
                            var tranStavke = wcf.PrimiNivelaciju1(trans);
                            if (tranStavke != null)
                                trans.SadrzajBin = SastaviSadrzajBinIzListe(tranStavke);
                        }
                }
                if (tranPrimljeno == null || tranPrimljeno.Count == 0) return new List<NivelMP0>();
                return tranPrimljeno.Select(transakcija => RaspakujNivelMP(transakcija)).Where(trans => trans != null).ToList();
            }
            catch (Exception e)
            {
                OnGreska(this, e);
                return new List<NivelMP0>();
            }
        }

        /// <summary>
        /// Prima popise MP
        /// </summary>
        /// <returns></returns>
        public List<Popis0> PrimiPopisLista(bool samoNove)
        {
            try
            {
                List<Transakcija> tranPrimljeno;
                using (var wcf = new PrenosService.PrenosClient())
                {
                    var tranZahtev = new Transakcija
                    {
                        Centar = Objekat,
                        Datum = Datum,
                        RadnaStanica = Environment.MachineName,
                        DatumPrenosa = DateTime.Now,

                    };
                    tranZahtev.StatusD = (byte)(samoNove ? 0 : 2);
                    tranPrimljeno = wcf.PrimiPopis(tranZahtev);
                    if (tranPrimljeno != null)
                        foreach (var trans in tranPrimljeno)
                        {
                            // Same header-then-content scheme as the calculations and levellings,
                            // for stocktakes.
                            if (trans.SadrzajBinPaketSize >= 0) continue;
                            trans.StatusD = tranZahtev.StatusD;
                            var tranStavke = wcf.PrimiPopis1(trans);
                            if (tranStavke != null)
                                trans.SadrzajBin = SastaviSadrzajBinIzListe(tranStavke);
                        }
                }
                if (tranPrimljeno == null || tranPrimljeno.Count == 0) return new List<Popis0>();
                return tranPrimljeno.Select(transakcija => RaspakujPopis(transakcija)).Where(trans => trans != null).ToList();
            }
            catch (Exception e)
            {
                OnGreska(this, e);
                return new List<Popis0>();
            }
        }

        /// <summary>
        /// Returns null when the envelope has no content; otherwise unzips and deserializes one
        /// Popis0 without catching errors, unlike the byte-array overload.
        /// </summary>
        private Popis0 RaspakujPopis(Transakcija transakcija)
        {
            if (transakcija.SadrzajBin == null) return null;
            string unZipString = Zip.UnZipString(transakcija.SadrzajBin);
            var stream = new MemoryStream(Encoding.UTF8.GetBytes(unZipString));
            XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(stream, new XmlDictionaryReaderQuotas());
            var tran = (Popis0)
                       new DataContractSerializer(typeof(Popis0)).ReadObject(reader, true);
            reader.Close();
            stream.Close();
            return tran;
        }

        /// <summary>
        /// Prima Barkodove
        /// </summary>
        /// <returns></returns>
        public bool PrimiBarkodove()
        {
            try
            {
                Transakcija b;
                using (var wcf = new PrenosService.PrenosClient())
                {
                    var tranZahtev = new Transakcija
                    {
                        Centar = Objekat,
                        Datum = Datum,
                        RadnaStanica = Environment.MachineName,
                    };
                    OnPoruka("Početak prijema barkodova sa servera ...");
                    // Barcodes arrive in a single Transakcija, so there is no joining of parts or
                    // size check.
                    b = wcf.Barkodovi(tranZahtev);
                    wcf.Close();
                }
                if (b != null)
                {
                    var barkodovi = RaspakujBarkodove(b);
                    OnPoruka(String.Format("Primljeno {0} barkodova", barkodovi.Count));

                    // Clears every local barcode before applying the received ones, so articles
                    // absent from the received list end with a null Barkod.
                    NorvovikKonekcija.ExecuteNonQuery("UPDATE Artikli set Barkod = NULL", Konekcija);
                    using (var context = new Kasa2011Entities(Konekcija))
                    {
                        OnPoruka("Ažuriram barkodove u lokalnoj bazi...");
                        var stavke = context.Artikli.OrderBy(a => a.Sifra).ToList();
                        PrenosProgressCancelEventArgs arg = new PrenosProgressCancelEventArgs(ProgresAkcija.Azuriranje) { Max = barkodovi.Count };
                        foreach (ArtikalBarkod artBarkod in barkodovi)
                        {
                            var barkod = artBarkod;
                            // Articles are matched by Sifra; received codes with no local article
                            // are ignored.
                            var art = stavke.Find(a => a.Sifra.Equals(barkod.Sifra));
                            if (art != null)
                            {
                                art.Barkod = artBarkod.Barkod;
                            }
                            arg.Value++;
                            // Progress is reported every 10 records to limit event traffic; a
                            // count that is not a multiple of 10 gets no final progress event.
                            if (arg.Value % 10 == 0)
                                OnProgres(this, arg);
                        }
                        context.SaveChanges();
                        OnPoruka("Barkodovi ažurirani");
                        OnZavrsenoSifarnici(this, new EventArgs());
                    }

                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                OnGreska(this, e);
                return false;
            }
        }

        /// <summary>
        /// Unpacks one calculation with its items from an envelope, or returns null when the
        /// envelope has no content.
        /// </summary>
        private KalkMP0 RaspakujKalkMP(Transakcija transakcija)
        {
            if (transakcija.SadrzajBin == null) return null;
            string unZipString = Zip.UnZipString(transakcija.SadrzajBin);
            var stream = new MemoryStream(Encoding.UTF8.GetBytes(unZipString));
            XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(stream, new XmlDictionaryReaderQuotas());
            var tran = (KalkMP0)
                       new DataContractSerializer(typeof(KalkMP0)).ReadObject(reader, true);
            reader.Close();
            stream.Close();
            return tran;
        }

        /// <summary>
        /// Has no null check, so it expects a content-bearing envelope; the caller checks only that
        /// the envelope itself is not null.
        /// </summary>
        private List<ArtikalBarkod> RaspakujBarkodove(Transakcija transakcija)
        {
            string unZipString = Zip.UnZipString(transakcija.SadrzajBin);
            var stream = new MemoryStream(Encoding.UTF8.GetBytes(unZipString));
            XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(stream, new XmlDictionaryReaderQuotas());
            var barkodovi = (List<ArtikalBarkod>)
                            new DataContractSerializer(typeof(List<ArtikalBarkod>)).ReadObject(reader, true);
            reader.Close();
            stream.Close();
            return barkodovi;
        }

        /// <summary>
        /// Unpacks one price levelling, or returns null when the envelope has no content.
        /// </summary>
        private NivelMP0 RaspakujNivelMP(Transakcija transakcija)
        {
            if (transakcija.SadrzajBin == null) return null;
            string unZipString = Zip.UnZipString(transakcija.SadrzajBin);
            var stream = new MemoryStream(Encoding.UTF8.GetBytes(unZipString));
            XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(stream, new XmlDictionaryReaderQuotas());
            var tran = (NivelMP0)
                       new DataContractSerializer(typeof(NivelMP0)).ReadObject(reader, true);
            reader.Close();
            stream.Close();
            return tran;
        }
        /// <summary>Šalje kalkulacije.</summary>
        public bool PosaljiKalkMP()
        {
            if (!TestServisa())
            {
                OnPoruka("Server u centrali nije dostupan");
                return false;
            }
            try
            {
                var ceoCas = new Stoperica();

                var context = new Kasa2011Entities(Konekcija);
                // Selects calculations from Datum onward for this store that are not yet
                // transferred.
                var izlazCetkom = context.KalkMP0.Include("KalkMP").
                    Where(o => o.Datum >= Datum).
                    Where(o => o.Objekat == Opcije.Objekat).
                    Where(o => o.Prenet == 0);
                if (izlazCetkom.Count() == 0)
                {
                    OnPoruka("Nema Kalkulacija za slanje");
                    return false;
                }
                var send = izlazCetkom.ToList();
                using (var wcf = new PrenosService.PrenosClient())
                {
                    var arg = new PrenosProgressCancelEventArgs(ProgresAkcija.Azuriranje) { Max = send.Count, Value = 0 };
                    foreach (var dokLok in send)
                    {
                        if (dokLok == null)
                        {
                            OnPoruka("Nema dokumenata za prenos");
                            return false;
                        }
                        // Calculations without item rows in the database are skipped and not
                        // marked.
                        if (context.KalkMp.Where(s => s.Broj == dokLok.Broj).ToList().Count == 0) continue;
                        OnPoruka(string.Format("Slanje dokumenta {0}", dokLok.Dokument));
                        arg.Value++;
                        OnProgres(this, arg);
                        var tranSka = new Transakcija
                        {
                            Broj = dokLok.Broj,
                            BrojOriginal = dokLok.Broj,
                            Centar = dokLok.Objekat,
                            Datum = dokLok.Datum ?? Datum,
                            DatumPrenosa = DateTime.Now,
                            Dokument = dokLok.Dokument,
                            Promena = (short)(dokLok.Promena ?? 0),
                            RadnaStanica = Environment.MachineName,
                            StatusD = 0,
                            Sadrzaj = "KalkMP0",
                        };
                        var podaci = Zip.ZipString(ToXml(dokLok));
                        bool ok = false;
                        // Chunking follows the same scheme as PosaljiPazar, except the loop stops
                        // as soon as the last chunk is accepted.
                        if (podaci.Length > BaferSize)
                        {
                            var ms = new MemoryStream(podaci) { Position = 0 };
                            int id = 0;
                            using (var fs = ms)
                            {
                                while (fs.Position < fs.Length)
                                {
                                    var buffer = new byte[BaferSize];
                                    id++;
                                    int count = fs.Read(buffer, 0, BaferSize);
                                    var buffVar = new byte[count];
                                    Array.Copy(buffer, buffVar, count);
                                    tranSka.SadrzajBin = buffVar;
                                    tranSka.SadrzajBinPaketSize = podaci.Length;
                                    if (count < BaferSize)
                                    {
                                        tranSka.SadrzajBinPaketPoslat = true;
                                        tranSka.Id = id;
                                    }

                                    if (wcf.PosaljiKalkulaciju(tranSka) && tranSka.SadrzajBinPaketPoslat)
                                    {
                                        ok = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            tranSka.SadrzajBin = podaci;
                            ok = wcf.PosaljiKalkulaciju(tranSka);
                        }

                        // An accepted upload is confirmed with a second SetKalkulacija call, sent
                        // without content. Prenet becomes 5 only when both calls succeed.
                        if (ok)
                        {
                            tranSka.SadrzajBin = null;
                            ok = wcf.SetKalkulacija(tranSka);
                            if (ok)
                            {
                                dokLok.Prenet = 5;
                                dokLok.StatusD = 1;
                            }
                        }
                    }

                    // The flags for all calculations are saved together after the loop.
                    context.SaveChanges();
                    context.Dispose();
                    
                  
                    arg.Akcija = ProgresAkcija.Zavrseno;
                    OnProgres(this, arg);
                    OnPoruka(string.Format("Završeno slanje {1} dokumenata za {0:n3} sekundi ", ceoCas.Sekundi, send.Count));
                    return true;
                }
            }
            catch (Exception ex)
            {
                OnPoruka("Greška: " + ex.Message);
                OnGreska(this, ex);
                return false;
            }
        }

        /// <summary>Šalje nivelacije.</summary>
        public bool PosaljiNivelMP()
        {
            return false;
        }
        #endregion // Prenosi u Centralu MP

        #region Prenos Popisa MP

        /// <summary>Prima popis bez baze.</summary>
        public void PrimiPopis()
        {
            List<Transakcija> tranPrimljeno;
            using (var wcf = new PrenosService.PrenosClient())
            {
                var tranZahtev = new Transakcija
                {
                    Centar = Objekat,
                    Datum = Datum,
                    Sadrzaj = "Popis"
                };

                // Asks only for stocktakes; the request carries no StatusD, unlike
                // PrimiPopisLista.
                tranPrimljeno = wcf.PrimiPopis(tranZahtev);
                if (tranPrimljeno != null)
                    foreach (var trans in tranPrimljeno.Where(t => t.SadrzajBinPaketSize < 0))
                    {
                        var tranStavke = wcf.PrimiPopis1(trans);
                        if (tranStavke != null)
                            trans.SadrzajBin = SastaviSadrzajBinIzListe(tranStavke);
                    }
            }
            if (tranPrimljeno != null)
                using (var context = new Kasa2011Entities(Konekcija))
                {
                    // The local numbers continue from the current maximum, one for each stocktake added.
                    int broj = context.Popis0.OrderByDescending(o => o.Broj).Select(o => o.Broj).FirstOrDefault();
                    foreach (var trans in tranPrimljeno)
                    {
                        // Empty envelopes are skipped.
                        if (trans == null || trans.SadrzajBin == null) continue;
                        var popis0 = RaspakujPopis(trans.SadrzajBin);
                        // A stocktake already present with the same Dokument and Objekat is
                        // skipped, so repeated receipts do not create duplicates.
                        if (context.Popis0.Where(p => p.Dokument == popis0.Dokument)
                            .Where(p => p.Objekat == popis0.Objekat).FirstOrDefault() == null)
                        {
                            // Received stocktakes start unbooked with Protokol 0. Each item's
                            // Protokol, KKolicina and kIznos are reset to 0.
                            popis0.Protokol = 0;
                            popis0.Knjizeno = false;
                            popis0.Broj = ++broj;
                            foreach (var s in popis0.Popis1)
                            {
                                s.Protokol = 0;
                                s.KKolicina = 0;
                                s.kIznos = 0;
                            }
                            context.Popis0.Add(popis0);
                            OnPoruka("Primljen popis " + popis0.Dokument);
                        }
                    }
                    // All new stocktakes are saved together after the loop.
                    context.SaveChanges();
                }
        }

        /// <summary>Šalje popis.</summary>
        public bool PosaljiPopisMP()
        {
            if (!TestServisa())
            {
                OnPoruka("Server u centrali nije dostupan");
                return false;
            }
            try
            {
                var context = new Kasa2011Entities(Konekcija);
                // Sends every stocktake for this store dated exactly Datum, whether or not it was
                // sent before.
                var send = context.Popis0.Include("Popis1").
                    Where(o => o.Datum == Datum).
                    Where(o => o.Objekat == Opcije.Objekat).
                    ToList();
                if (send.Count == 0)
                {
                    OnPoruka("Nema popisa za slanje pod ovim datumom");
                    return false;
                }

                foreach (var dokLok in send)
                {
                    // Stocktakes without items are skipped.
                    if (dokLok.Popis1.Count == 0) continue;
                    var tranSka = new Transakcija
                    {
                        Broj = dokLok.Broj,
                        BrojOriginal = dokLok.Broj,
                        Centar = Objekat,
                        Datum = Datum,
                        DatumPrenosa = DateTime.Now,
                        Dokument = dokLok.Dokument,
                        Promena = (short)(dokLok.Promena ?? 104),
                        RadnaStanica = Environment.MachineName,
                        StatusD = 0,
                        Sadrzaj = "Popis0",
                    };
                    var podaci = Zip.ZipString(ToXml(dokLok));
                    using (var wcf = new PrenosService.PrenosClient())
                    {
                        if (podaci.Length > BaferSize)
                        {
                            var ms = new MemoryStream(podaci) { Position = 0 };
                            int id = 0;
                            using (var fs = ms)
                            {
                                while (fs.Position < fs.Length)
                                {
                                    var buffer = new byte[BaferSize];
                                    id++;
                                    int count = fs.Read(buffer, 0, BaferSize);
                                    var buffVar = new byte[count];
                                    Array.Copy(buffer, buffVar, count);
                                    tranSka.SadrzajBin = buffVar;
                                    tranSka.SadrzajBinPaketSize = podaci.Length;
                                    if (count < BaferSize)
                                    {
                                        tranSka.SadrzajBinPaketPoslat = true;
                                        tranSka.Id = id;
                                    }

                                    // With chunked sending, Prenet becomes 1 when the service
                                    // accepts the short last chunk.
                                    if (wcf.PosaljiPopis(tranSka) && tranSka.SadrzajBinPaketPoslat)

                                    {
                                        dokLok.Prenet = 1;
                                    }
                                }
                            }
                        }
                        else
                        {
                            tranSka.SadrzajBin = podaci;
                            if (wcf.PosaljiPopis(tranSka))
                                dokLok.Prenet = 1;
                        }
                        wcf.Close();
                    }
                }
                // Prenet flags are saved for all stocktakes together after the loop.
                context.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                OnPoruka("Greška: " + ex.Message);
                OnGreska(this, ex);
                return false;
            }
        }
        /// <summary>Šalje prvi popis iz prodavnice za dati datum, u paketima od po 100 stavki</summary>
        public bool PosaljiPopisIzProdavnice()
        {
            if (!TestServisa())
            {
                OnPoruka("Server u centrali nije dostupan");
                return false;
            }
            try
            {

                var context = new Kasa2011Entities(Konekcija);
                var send = context.Popis0.Include("Popis1").
                    Where(o => o.Datum == Datum).
                    Where(o => o.Objekat == Opcije.Objekat).
                    ToList();
                if (send.Count == 0)
                {
                    OnPoruka("Nema popisa za slanje pod ovim datumom");
                    return false;
                }
                // Only the first stocktake for the date is sent, even when several exist.
                var dokLok = send.FirstOrDefault();

                if (dokLok.Popis1.Count == 0)
                    return false;
                var tranSka = new Transakcija
                {
                    Broj = dokLok.Broj,
                    BrojOriginal = dokLok.Broj,
                    Centar = Objekat,
                    Datum = Datum,
                    DatumPrenosa = DateTime.Now,
                    Dokument = dokLok.Dokument,
                    Promena = (short)(dokLok.Promena ?? 104),
                    RadnaStanica = Environment.MachineName,
                    StatusD = 0,
                    Sadrzaj = "Popis0Novi",
                };
                // Builds a DTO holding all items sorted by RedBroj. Only its Stavke list is used
                // below, to cut the batches.
                var p0 = new PrenosService.Popis0Dto
                {
                    Broj = dokLok.Broj,
                    Dokument = dokLok.Dokument,
                    Datum = dokLok.Datum,
                    Objekat = dokLok.Objekat,
                    Promena = dokLok.Promena,
                    Protokol = 0,
                    Knjizeno = false,
                    Iznos = dokLok.Iznos,
                    Popis = dokLok.Popis,
                    Prenet = 0,
                    StatusD = 0,
                    Stavke = dokLok.Popis1.OrderBy(x => x.RedBroj).Select(p => new PrenosService.PopisDto
                    {
                        Broj = p.Broj,
                        RedBroj = p.RedBroj,
                        Sifra = p.Sifra,
                        Artikal = p.Artikal,
                        Naziv = p.Naziv,
                        Tarifa = p.Tarifa,
                        Barkod = p.Barkod,
                        Kolicina = p.Kolicina,
                        Cena = p.Cena,
                        Iznos = p.Iznos,
                        KKolicina = p.KKolicina,
                        kIznos = p.kIznos,
                        Protokol = 0,
                        Jm = p.Jm,
                        IznosPoreza = p.IznosPoreza,
                        Stopa = p.Stopa,
                        KCena = p.KCena,
                        Dobavljac = p.Dobavljac
                    }).ToList()
                };
                var batchSize = 100;
                var stavkiCnt = p0.Stavke.Count;
                int isporucljivoStavki = 0;

                var stavke = p0.Stavke;
                using (var wcf = new PrenosService.PrenosClient())
                {
                    // Sends the items in batches of 100, each with a copy of the header. For 250
                    // items that gives three calls carrying 100, 100 and 50, and Prenet becomes 1
                    // after the third.
                    for (int skip = 0; skip < stavke.Count; skip += batchSize)
                    {
                        var batch = stavke.Skip(skip).Take(batchSize).ToList();
                        var p0N = new PrenosService.Popis0Dto
                        {
                            Broj = dokLok.Broj,
                            Dokument = dokLok.Dokument,
                            Datum = dokLok.Datum,
                            Objekat = dokLok.Objekat,
                            Promena = dokLok.Promena,
                            Protokol = 0,
                            Knjizeno = false,
                            Iznos = dokLok.Iznos,
                            Popis = dokLok.Popis,
                            Prenet = 0,
                            StatusD = 0,
                            Stavke = batch
                        };
                        // The first call goes out with Sadrzaj "Popis0Novi". After it succeeds,
                        // Sadrzaj changes to "PopisStavke", so later batches are labelled as item
                        // batches.
                        if (wcf.PosaljiPopis0(tranSka, p0N))
                        {

                            isporucljivoStavki += batch.Count;
                            OnPoruka(string.Format("Poslato {0} od {1} stavki popisa {2}.", isporucljivoStavki, stavkiCnt, dokLok.Dokument));
                            tranSka.Sadrzaj = "PopisStavke";
                        }
                        else
                        {
                            OnPoruka(string.Format("Greška pri slanju stavki popisa {0}.", dokLok.Dokument));
                            // A rejected batch stops the sending; the method still saves and
                            // returns true, with Prenet left unchanged.
                            break;
                        }
                        if (isporucljivoStavki < stavkiCnt)
                            OnPoruka(string.Format("Nastavlja se slanje preostalih stavki popisa {0}...", dokLok.Dokument));
                        else
                        {
                            OnPoruka(string.Format("Završeno slanje popisa {0}...", dokLok.Dokument));
                            dokLok.Prenet = 1;
                        }
                    }
                    wcf.Close();
                }

                context.SaveChanges();

                return true;
            }
            catch (Exception ex)
            {
                OnPoruka("Greška: " + ex.Message);
                OnGreska(this, ex);
                return false;
            }
        }
        /// <summary>
        /// Serijalizuje objekat u XML pomoću DataContractSerializer-a
        /// </summary>
        /// <param name="dokLok"></param>
        /// <returns></returns>
        public static string ToXml(object dokLok)
        {

            // Serializes using the object's runtime type, so the receiving side must deserialize
            // with that same type.
            var ms = new MemoryStream();
            using (var wr = XmlWriter.Create(ms))
            {
                var xs = new DataContractSerializer(dokLok.GetType());
                xs.WriteObject(wr, dokLok);
                wr.Close();
            }
            ms.Position = 0;
            string sadrzaj;
            // The XML is read back from the stream as UTF-8 text, which is then zipped by the
            // callers.
            using (var sr = new StreamReader(ms, Encoding.UTF8))
            {
                sadrzaj = sr.ReadToEnd();
                sr.Close();
            }
            return sadrzaj;
        }

        /// <summary>
        /// Unpacks a zipped stocktake from raw bytes; any failure is reported through OnGreska and
        /// returns null.
        /// </summary>
        internal Popis0 RaspakujPopis(byte[] sadrzaj)
        {
            try
            {
                string unZipString = Zip.UnZipString(sadrzaj);
                var stream = new MemoryStream(Encoding.UTF8.GetBytes(unZipString));
                XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(stream, new XmlDictionaryReaderQuotas());
                var tran = (Popis0)
                           new DataContractSerializer(typeof(Popis0)).ReadObject(reader, true);
                reader.Close();
                stream.Close();
                return tran;
            }
            catch (Exception exception)
            {
                OnGreska(this, exception);
                return null;
            }
        }

        #endregion // Prenosi u Centralu MP

        /// <summary>
        /// Releases only the shared _context; the other contexts and clients are opened and closed
        /// inside the methods that use them.
        /// </summary>
        public void Dispose()
        {
            if (_context != null)
                _context.Dispose();
        }
    }
}
