/*
 * Writes and reads till receipts (KasaFp with their KasaFpSts lines), partners, articles, deposits
 * and closings through the shared _context, and imports articles with Dapper over its own
 * SqlConnection. Receipt numbers are counted per till: the highest stored Broj for Kasa plus one,
 * or, for a till with no receipts, the digits of Kasa followed by six zeros plus one. A negative
 * Broj marks a receipt that is not yet stored. GetKasaFpSaStavkama hands out such a placeholder,
 * InserOrUpdate stores it under a fresh number or merges edits into the stored copy, and
 * DeleteKasaFp removes it with its linked rows. Every context-based member calls CheckConnection
 * before it uses _context.
 */
using ZaltaRio.Data;
using ZaltaRio.DataAccess.Context;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Threading.Tasks;
using System.Data.SqlClient;
using Dapper;

namespace ZaltaRio.DataAccess
{
    public partial class KasaUow : IKasaUow
    {
        /// <summary>
        /// Inserts a receipt whose Broj is zero or negative, or merges one with a positive Broj
        /// into the stored receipt. A positive Broj with no stored match is negated and the loop
        /// runs again, so it is stored as new under a fresh number. Inserts return the entity
        /// tracked by _context. Updates return an untracked copy reloaded after the save.
        /// </summary>
        public KasaFp InserOrUpdate(KasaFp kasaFp, bool? datumOdRanije = false)
        {
            KasaFp racun;
            while (true)
            {
                CheckConnection();

                if (kasaFp.Broj <= 0)
                {
                    int broj = 0;

                    // The Count check comes first because Max over an empty set cannot produce an
                    // int and would throw.
                    if (_context.KasaFps.Where(k => k.Kasa == Kasa).Count() > 0)
                    {
                        broj = _context.KasaFps.Where(k => k.Kasa == Kasa).Max(b => b.Broj);
                    }

                    if (broj == 0)
                    {
                        // A till's first receipt starts a block. For Kasa "12",
                        // int.Parse("12000000") gives 12000000, and the increment below makes it
                        // 12000001. A Kasa that is not numeric makes this throw a FormatException,
                        // and one whose digits plus six zeros exceed the int range makes it throw
                        // an OverflowException.
                        broj = int.Parse(Kasa + "000000");
                    }

                    broj++;
                    kasaFp.Broj = broj;

                    // With datumOdRanije true the caller's Datum is kept, so Datum must have a
                    // value or Datum.Value throws. Valuta then becomes its date part.
                    if (!datumOdRanije.GetValueOrDefault(false))
                    {
                        kasaFp.Datum = DateTime.Now;
                        kasaFp.Valuta = DateTime.Today;
                    }   
                    else { kasaFp.Valuta = kasaFp.Datum.Value.Date; }

                    // An empty Objekat or Kasa is filled with this till's.
                    if (String.IsNullOrEmpty(kasaFp.Objekat))
                    {
                        kasaFp.Objekat = Objekat;
                    }
                    if (String.IsNullOrEmpty(kasaFp.Kasa))
                    {
                        kasaFp.Kasa = Kasa;
                    }

                    if (string.IsNullOrEmpty(kasaFp.Partner))
                    {
                        kasaFp.Partner = "0000";
                    }

                    // New lines are numbered after the highest RedBroj on the receipt. With
                    // RedBroj {1, 2, 0}, the line with 0 gets 3. With {-1, -2}, the maximum is
                    // below zero, so numbering restarts at 1 and gives 1 and 2. With all zeros or
                    // no lines it starts at 1.
                    var rednibroj = kasaFp.KasaFpSts.Select(x => x.RedBroj).ToList();
                    int redni = rednibroj.Count == 0 ? 0 : rednibroj.Max();
                    if (redni < 0) { redni = 1; }
                    else redni++;
                    foreach (var item in kasaFp.KasaFpSts)
                    {
                        if (item.RedBroj <= 0)
                        {
                            item.RedBroj = redni;
                            redni++;
                            // New lines take the receipt's freshly assigned Broj so that they link
                            // to it.
                            item.Broj = kasaFp.Broj;
                        }
                    }

                    var v = _context.KasaFps.Add(kasaFp);
                    _context.SaveChanges();
                    return v;
                }
                else
                {
                    // The stored receipt is loaded with its lines so that incoming lines can be
                    // matched against them by RedBroj.
                    racun = _context.KasaFps.Include(s => s.KasaFpSts).FirstOrDefault(f => f.Broj == kasaFp.Broj);
                    if (racun != null || kasaFp.Broj <= 0)
                    {
                        break;   
                    }
                    // Negating makes the next pass take the insert branch, which overwrites Broj
                    // with a fresh number.
                    kasaFp.Broj = -kasaFp.Broj;
                }
            }

            if (racun != null)
            {
                // Lines are numbered the same way as on insert. The maximum is taken over the
                // incoming lines only, not over the stored ones.
                var rednibroj1 = kasaFp.KasaFpSts.Select(x => x.RedBroj).ToList();
                int redni1 = rednibroj1.Count == 0 ? 0 : rednibroj1.Max();
                if (redni1 < 0) { redni1 = 1; }
                else redni1++;
                bool obrisati = false;
                foreach (var item in kasaFp.KasaFpSts)
                {
                    // A line with zero Kolicina is still copied onto the stored line. It is
                    // deleted by the SQL statement that runs after the save.
                    if (item.Kolicina == 0) { obrisati = true; }
                    if (item.RedBroj <= 0)
                    {
                        item.RedBroj = redni1;
                        redni1++;
                        item.Broj = kasaFp.Broj;
                        
                        racun.KasaFpSts.Add(item);
                    }
                    else
                    {
                        // An incoming line with a positive RedBroj and no stored match is ignored.
                        // Stored lines that are missing from the incoming list stay as they are.
                        var itemR = racun.KasaFpSts.FirstOrDefault(a => a.RedBroj == item.RedBroj);
                        if (itemR != null)
                        {
                            itemR.Kolicina = item.Kolicina;
                            itemR.Cena = item.Cena;
                            itemR.TarifaA = item.TarifaA;
                            itemR.Stopa = item.Stopa;
                            itemR.Sifra = item.Sifra;
                            itemR.Rabat = item.Rabat;                            
                        }
                    }
                }
                racun.Placanje = kasaFp.Placanje;
                racun.Promena = kasaFp.Promena;
                racun.Gotovina = kasaFp.Gotovina;
                racun.Kartica = kasaFp.Kartica;
                racun.Racun = kasaFp.Racun;
                racun.Kredit = kasaFp.Kredit;
                racun.Faktura = kasaFp.Faktura;
                racun.Avans = kasaFp.Avans;
                racun.Partner = kasaFp.Partner;
                racun.Dokument = kasaFp.Dokument;
                racun.Datum = kasaFp.Datum;
                racun.Opis = kasaFp.Opis;
                racun.BrojKartice = kasaFp.BrojKartice;
                racun.Porudzba = kasaFp.Porudzba;
                racun.InvoiceFiskType = kasaFp.InvoiceFiskType;

                // This save must come before the DELETE, so that quantities just set to zero are
                // in the table when the statement looks for them.
                _context.SaveChanges();
                if (obrisati)
                {
                    _context.Database.ExecuteSqlCommand("DELETE FROM KasaFPSt WHERE BROJ = {0} and Kolicina = 0", kasaFp.Broj);
                }

                // The receipt is reloaded without tracking, so the returned lines reflect the
                // raw-SQL deletion that the context did not see.
                kasaFp = _context.KasaFps.AsNoTracking().Include(s => s.KasaFpSts).FirstOrDefault(f => f.Broj == kasaFp.Broj);
                return kasaFp;
            }
            return null;
        }

        /// <summary>
        /// Only adds the partner to _context. Nothing is written until SaveChanges is called.
        /// </summary>
        public Partneri PartneriInsert(Partneri partneri)
        {
            CheckConnection();
            var partner = _context.Partneris.Add(partneri);
            return partner;
        }

        public Partneri PartneriUpdate(string partner, Partneri partneri)
        {
            CheckConnection();
            // The partner is looked up by the key passed in. If it is missing, an exception is
            // thrown and nothing is saved. Otherwise the given entity is attached as Modified, so
            // all its columns are written.
            if (_context.Partneris.Find(partner) == null)
            {
                throw new ArgumentOutOfRangeException("Neispravan kupac");
            }

            _context.Entry(partneri).State = EntityState.Modified;
            SaveChanges();
            return partneri;
        }
        /// <summary>
        /// Upserts each article by Sifra in two committed batches: first into Artikli with
        /// Kategorija 1, then into ArtikliFP with the tariff mapped through Tarife. If a statement
        /// throws, the using block closes the connection without committing that batch, so its
        /// changes are not kept. A first batch that has already committed stays.
        /// </summary>
        public async Task ArtikliImportAsync(IList<ArtikliFp> artikli)
        {
            using (SqlConnection con = new SqlConnection(OpcijeDataLib.Konekcija))
            {
                if (con.State != System.Data.ConnectionState.Open) { con.Open(); }

                SqlTransaction trans = con.BeginTransaction();
                var listaUpit = await con.QueryAsync<ArtikliFp>("Select * from Artikli order by Sifra", transaction: trans);
                // The existing rows are read once before the loop and not refreshed. A Sifra that
                // appears twice in the input and is not yet in the table is therefore inserted
                // once for each occurrence.
                List<ArtikliFp> listaArt = listaUpit.ToList();

                foreach (var item in artikli)
                {
                    var v = listaArt.FirstOrDefault(x => x.Sifra == item.Sifra);
                    
                    if (v == null)
                    {
                        await con.ExecuteAsync("INSERT INTO Artikli (Sifra, Artikal, NazivArtikla, Barkod, Jm, Cena, Tarifa, Kategorija)" +
                                "values (@Sifra, @Artikal, @Naziv, @Barkod, @Jm, @Cena, @Tarifa, 1)",
                                new
                                {
                                    item.Sifra,
                                    item.Artikal,
                                    Naziv = item.NazivArtikla,
                                    item.Barkod,
                                    item.Jm,
                                    item.Cena,
                                    item.Tarifa
                                }, transaction: trans);
                    }
                    else
                    {
                        await con.ExecuteAsync("Update Artikli set NazivArtikla = @Naziv, Barkod = @Barkod, Jm = @Jm, Cena = @Cena," +
                                " Tarifa = @Tarifa Where Sifra = @sifra",
                            new
                            {
                                Naziv = item.NazivArtikla,
                                item.Barkod,
                                item.Jm,
                                item.Cena,
                                item.Tarifa,
                                item.Sifra
                            }, transaction: trans);
                    }
                }
                trans.Commit();
                // A second transaction starts on the same open connection after the first one
                // commits.
                trans = con.BeginTransaction();
                var l = await con.QueryAsync<Tarife>("Select * from Tarife", transaction: trans);
                List<Tarife> tarife = l.ToList();
                var lista1 = await con.QueryAsync<ArtikliFp>("Select * from ArtikliFp order by Sifra", transaction: trans);
                List<ArtikliFp> lista = lista1.ToList();
                foreach (var item in artikli)
                {
                    var t = tarife.FirstOrDefault(x => x.Tarifa == item.Tarifa);
                    // If an article's Tarifa has no row in Tarife, the first tariff whose
                    // ZbirnaStopa exceeds 15 is used instead. Its TarifaA value is what ArtikliFP
                    // stores.
                    if (t == null) { t = tarife.FirstOrDefault(x => x.ZbirnaStopa > 15); }
                    var v = lista.FirstOrDefault(x => x.Sifra == item.Sifra);
                    if (v == null)
                    {
                        await con.ExecuteAsync("INSERT INTO ArtikliFP (Sifra, Artikal, NazivArtikla, Barkod, Jm, Cena, Tarifa, Kategorija)" +
                                "values (@Sifra, @Artikal, @Naziv, @Barkod, @Jm, @Cena, @Tarifa, 1)",
                                new
                                {
                                    item.Sifra,
                                    item.Artikal,
                                    Naziv = item.NazivArtikla,
                                    item.Barkod,
                                    item.Jm,
                                    item.Cena,
                                    Tarifa = t.TarifaA
                                }, transaction: trans);
                    }
                    else
                    {
                        await con.ExecuteAsync("Update ArtikliFP set NazivArtikla = @Naziv, Barkod = @Barkod, Jm = @Jm, Cena = @Cena, Tarifa = @Tarifa" +
                            " Where Sifra = @sifra", new { Naziv = item.NazivArtikla, item.Barkod, item.Jm, item.Cena, Tarifa = t.TarifaA, item.Sifra }, transaction: trans);
                    }
                }
                trans.Commit();
            }
        }

        /// <summary>
        /// Copies one article from Artikli into ArtikliFP, inserting or updating by Sifra, and
        /// returns the resulting ArtikliFP row. It returns null when Artikli has no row for sifra.
        /// </summary>
        public ArtikliFp ArtikalImport(int sifra, decimal cena)
        {
            using (SqlConnection con = new SqlConnection(OpcijeDataLib.Konekcija))
            {
                if (con.State != System.Data.ConnectionState.Open) { con.Open(); }
                SqlTransaction trans = con.BeginTransaction();
                List<Tarife> tarife = con.Query<Tarife>("Select * from Tarife", transaction: trans).ToList();
                ArtikliFp item = con.QueryFirstOrDefault<ArtikliFp>("Select * from Artikli where Sifra = @sifra", new { sifra }, transaction: trans);
                // A code that Artikli lacks gives no import.
                if (item == null) { return null; }
                List<ArtikliFp> lista = con.Query<ArtikliFp>("Select * from ArtikliFp Where Sifra = @sifra", new { sifra }, transaction: trans).ToList();
                Tarife t = tarife.FirstOrDefault(x => x.Tarifa == item.Tarifa);
                // The tariff fallback is the same one used in ArtikliImportAsync.
                if (t == null) { t = tarife.FirstOrDefault(x => x.ZbirnaStopa > 15); }
                var v = lista.FirstOrDefault(x => x.Sifra == item.Sifra);
                
                if (v == null)
                {
                    con.Execute("INSERT INTO ArtikliFP (Sifra, Artikal, NazivArtikla, Barkod, Jm, Cena, Tarifa, Kategorija)" +
                            "values (@Sifra, @Artikal, @Naziv, @Barkod, @Jm, @Cena, @Tarifa, @kateg)",
                            new
                            {
                                item.Sifra,
                                item.Artikal,
                                Naziv = item.NazivArtikla.Length>50 ? item.NazivArtikla.Substring(0, 50) : item.NazivArtikla,
                                item.Barkod,
                                item.Jm,
                                Cena = cena > 0 ? cena : item.Cena,
                                Tarifa = t.TarifaA,
                                kateg = item.Kategorija
                            }, transaction: trans);
                }
                else
                {
                    con.Execute("Update ArtikliFP set NazivArtikla = @Naziv, Barkod = @Barkod, Jm = @Jm, Cena = @Cena, Tarifa = @Tarifa" +
                        " Where Sifra = @sifra", new { Naziv = item.NazivArtikla.Length>50 ? item.NazivArtikla.Substring(0, 50) : item.NazivArtikla, item.Barkod, item.Jm, Cena = cena > 0 ? cena : item.Cena, Tarifa = t.TarifaA, item.Sifra }, transaction: trans);
                }
                trans.Commit();
                // The final read runs after the commit and outside the transaction, so it sees the
                // row that was just written.
                return con.QueryFirstOrDefault<ArtikliFp>("Select * from ArtikliFp Where Sifra = @sifra", new { sifra });
            }

        }

        /// <summary>
        /// Merges a list of articles into ArtikliFps by Sifra and returns the row count reported by
        /// the last save only. With updateAll true, a differing article has ten fields copied. With
        /// updateAll false, only price, name, unit, tariff and barcode are compared and copied.
        /// </summary>
        public int ArtikliFpUpdate(IList<ArtikliFp> artikli, bool updateAll = true)
        {
            CheckConnection();

            // The whole table is loaded once, so lookups run against the context's local cache
            // instead of one query per article.
            _context.ArtikliFps.Load();
            var artikliFPs = _context.ArtikliFps.Local.ToBindingList();
            int brojac = 0;

            foreach (var artikliFp in artikli)
            {
                var v = artikliFPs.FirstOrDefault(a => a.Sifra == artikliFp.Sifra);
                if (v == null)
                {
                    _context.ArtikliFps.Add(artikliFp);
                }
                else
                {
                    // Full update copies the listed fields.
                    if (updateAll && !v.Equals(artikliFp))
                    {
                        v.NazivArtikla = artikliFp.NazivArtikla;
                        v.Jm = artikliFp.Jm;
                        v.Tarifa = artikliFp.Tarifa;
                        v.PluVaga = artikliFp.PluVaga;
                        v.Plu = artikliFp.Plu;
                        v.Cena = artikliFp.Cena;
                        v.Barkod = artikliFp.Barkod;
                        v.Zalihe = artikliFp.Zalihe;
                        v.Marker = artikliFp.Marker;
                        v.UnosL = artikliFp.UnosL;
                        _context.Entry(v).State = EntityState.Modified;
                    }
                    else if (!updateAll)
                    {
                        // An article whose price, name, unit, tax or barcode differs is marked modified.
                        if (!Equals(v.Cena, artikliFp.Cena) || !Equals(v.NazivArtikla, artikliFp.NazivArtikla) || !Equals(v.Jm, artikliFp.Jm) || !Equals(v.Tarifa, artikliFp.Tarifa) || !Equals(v.Barkod, artikliFp.Barkod))
                        {
                            v.Cena = artikliFp.Cena;
                            v.NazivArtikla = artikliFp.NazivArtikla;
                            v.Jm = artikliFp.Jm;
                            v.Tarifa = artikliFp.Tarifa;
                            v.Barkod = artikliFp.Barkod;
                            _context.Entry(v).State = EntityState.Modified;
                        }
                    }
                }
                brojac++;
                // Changes are saved in batches: the counter reaches 201 before each intermediate
                // save. For 500 articles, saves happen after 201 and 402, and the final save
                // writes the remaining 98.
                if (brojac > 200)
                {
                    SaveChanges();
                    brojac = 0;
                }
            }
            return SaveChanges();
        }
        

        public int SaveChanges()
        {
            try
            {
                CheckConnection();
                return _context.SaveChanges();
            }
            catch (Exception ex)
            {
                // Any failure is rethrown unchanged to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Unlike the parameterless overload, this one wraps a DbUpdateException in
        /// GreskaBazeException and keeps the original as the inner exception.
        /// </summary>
        public int SaveChanges(bool uTransakciji)
        {
            try
            {
                CheckConnection();
                return _context.SaveChanges();
            }
            catch (DbUpdateException ex)
            {
                throw new GreskaBazeException("Greška prilikom spremanja podataka u bazu.", ex);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// A positive broj selects that receipt number whatever kasa is given. Otherwise it returns
        /// every receipt of kasa whose PoslatNaFp is not true, with their lines.
        /// </summary>
        public List<KasaFp> KasaFpList(string kasa, int broj = 0)
        {
            CheckConnection();
            if (broj > 0)
            {
                return _context.KasaFps.Include(k => k.KasaFpSts).Where(k => k.Broj == broj).ToList();
            }
            return _context.KasaFps.Include(k => k.KasaFpSts).Where(k => k.Kasa == kasa && k.PoslatNaFp != true).ToList();
        }

        /// <summary>
        /// Returns the receipt of kasa with number broj, or, when broj is not positive, the first
        /// one not marked as sent. If none is found, it builds an unsaved placeholder with a
        /// negative Broj, which InserOrUpdate later stores under a fresh number.
        /// </summary>
        public KasaFp GetKasaFpSaStavkama(string kasa, int broj = 0)
        {
            CheckConnection();

            var v1 = KasaFpsSaKasaFps.Include(st => st.KasaFpSts).Where(f => f.Kasa == kasa);
            if (broj > 0)
            {
                v1 = v1.Where(k => k.Broj == broj);
            }
            else
            {
                v1 = v1.Where(k => k.PoslatNaFp != true);
            }
            
            var v = v1.AsEnumerable().FirstOrDefault();
            if (v == null)
            {
               // The existence check and the maximum below filter on the Kasa property, while the
               // new receipt gets the kasa argument.
               if (!_context.KasaFps.Any(k => k.Kasa == Kasa))
                {
                    // With no stored receipts for the till, the placeholder gets Broj -1.
                    v = new KasaFp()
                    {
                        Broj = -1,
                        Kasa = kasa,
                        Datum = DateTime.Now,
                        Partner = "0000",
                        Objekat = OpcijeDataLib.Objekat,
                        Operater = Convert.ToInt16(OpcijeDataLib.Operater),
                        OperaterCode = OpcijeDataLib.OperaterCode
                    };
                    return v;
                } 
                int broj1 = _context.KasaFps.Where(k => k.Kasa == Kasa).Max(b => b.Broj);

                if(broj1 == 0)
                {
                    broj1 = int.Parse(Kasa + "000000");
                }
                broj1++;

                // The placeholder number is the negated next number. With a stored maximum of
                // 12000005, Broj becomes -12000006.
                v = new KasaFp()
                {
                    Broj = -broj1,
                    Kasa = kasa,
                    Datum = DateTime.Now,
                    Partner = "0000",
                    Objekat = OpcijeDataLib.Objekat,
                    Operater = Convert.ToInt16(OpcijeDataLib.Operater),
                    OperaterCode = OpcijeDataLib.OperaterCode
                };
            }

            return v;
            
        }
        public void Dispose()
        {
            // The context is released, so no other member of this object can be used afterwards.
            _context.Dispose();
        }

        /// <summary>
        /// The lookup is by Broj only. The RacunIkofRefs and Rezervacije rows that share that Broj
        /// are marked deleted and then removed together with the receipt in one SaveChanges. If no
        /// stored receipt matches, the call does nothing.
        /// </summary>
        public void DeleteKasaFp(KasaFp kasaFp)
        {
            CheckConnection();

            var dbKasaFp = _context.KasaFps.FirstOrDefault(a => a.Broj == kasaFp.Broj);
            if (dbKasaFp != null)
            {
                var racIkofRef = _context.RacunIkofRefs.Where(r => r.Broj == dbKasaFp.Broj).ToList();
                foreach (var item in racIkofRef)
                {
                    _context.Entry(item).State = EntityState.Deleted;
                }

                var rezer = _context.Rezervacije.Where(r => r.Broj == dbKasaFp.Broj).ToList();
                foreach (var item in rezer)
                {
                    _context.Entry(item).State = EntityState.Deleted;
                }

                _context.KasaFps.Remove(dbKasaFp);
                _context.SaveChanges();
            }
        }
        /// <summary>
        /// Returns an unexecuted query over the context's deposits after checking the connection.
        /// </summary>
        public IQueryable<Depozit> Depozits
        {
            get
            {
                CheckConnection();
                return _context.Depozits;
            }
        }

        /// <summary>
        /// Adds the deposit to _context without saving. The caller must call SaveChanges.
        /// </summary>
        public Depozit DepozitInsert(Depozit depozit)
        {
            CheckConnection();
            var dep = _context.Depozits.Add(depozit);
            return dep;
        }

        /// <summary>
        /// Returns an unexecuted query over the closings after checking the connection.
        /// </summary>
        public IQueryable<Zakljucenja> Zakljucenjas
        {
            get
            {
                CheckConnection();
                return _context.Zakljucenjas;
            }
        }
    }
}
