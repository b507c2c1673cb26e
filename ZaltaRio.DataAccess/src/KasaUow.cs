/*
 * Wraps one Entity Framework KasaDbContext for a register: it exposes article, user and
 * reservation sets, hands out database connections, and adds KasaFp records with register-scoped
 * numbers. Members that touch the context first call CheckConnection to make sure the context's
 * connection is open. The static Kasa and Objekat are shared by every instance and must be set
 * before KasaFpInsert. Both insert methods only add entities to the context and do not call
 * SaveChanges.
 */
using ZaltaRio.Data;
using ZaltaRio.DataAccess.Context;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using System.Data.Entity;

namespace ZaltaRio.DataAccess
{
    public partial class KasaUow : IKasaUow
    {
        /// <summary>
        /// Static, so every instance uses the same register; it also serves as the numeric prefix
        /// for KasaFp numbers.
        /// </summary>
        public static string Kasa { get; set; }
        public static string Objekat { get; set; }
        public static DateTime Datum { get; set; }
        private readonly KasaDbContext _context;
        public KasaUow()
        {
            _context = new KasaDbContext(OpcijeDataLib.Konekcija);
         }
        /// <summary>
        /// Opens the context's connection if it is not open, first restoring the connection string
        /// from OpcijeDataLib.Konekcija if it has been emptied.
        /// </summary>
        private void CheckConnection()
        {
            if (_context.Database.Connection.State != ConnectionState.Open)
            {
                if (string.IsNullOrEmpty(_context.Database.Connection.ConnectionString))
                {
                    _context.Database.Connection.ConnectionString = OpcijeDataLib.Konekcija;
                }
                _context.Database.Connection.Open();
            }
        }

        /// <summary>
        /// Returns the context's own connection, so the caller shares it with the context rather
        /// than owning a separate one.
        /// </summary>
        public IDbConnection GetOpenConnection()
        {
            var connection = _context.Database.Connection;
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }
            return connection;
        }

        /// <summary>
        /// Creates a new SqlConnection on each call, independent of the context; the caller owns it
        /// and must close it.
        /// </summary>
        public IDbConnection GetOpenConnectionLok()
        {
            var connection = new System.Data.SqlClient.SqlConnection(OpcijeDataLib.Konekcija);
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }
            return connection;
        }

        public string GetDatabaseName()
        {
            // Yields an empty string when the database, the connection or its name is null.
            return _context.Database?.Connection?.Database ?? "";
        }

        public KasaFp KasaFpInsert(KasaFp kasaFp)
        {
            CheckConnection();
            if (kasaFp == null)
            {
                throw new ArgumentNullException("kasaFp");
            }
            if (string.IsNullOrEmpty(Kasa))
            {
                throw new ArgumentException("Kasa nije postavljena");
            }
            if (string.IsNullOrEmpty(Objekat))
            {
                throw new ArgumentException("Objekat nije postavljen");
            }
            if (kasaFp.KasaFpSts == null || !kasaFp.KasaFpSts.Any())
            {
                throw new ArgumentException("KasaFp mora imati stavke");
            }
            // Zero quantity or price is rejected, but negative values pass.
            if (kasaFp.KasaFpSts.Any(s => s.Kolicina == 0))
            {
                throw new ArgumentException("KasaFp stavka ne može imati količinu 0");
            }
            if (kasaFp.KasaFpSts.Any(s => s.Cena == 0))
            {
                throw new ArgumentException("KasaFp stavka ne može imati cenu 0");
            }
            // Broj must be zero or negative on entry because it is assigned below.
            if (kasaFp.Broj > 0)
            {
                throw new ArgumentException("Broj kasaFpa se postavlja automatski i ne može biti veći od 0");
            }
            int max = 0;
            // The query reads stored rows, so only KasaFp records already saved count toward the
            // highest number.
            if (_context.KasaFps.Where(k => k.Kasa == Kasa).Any())
            {
                max = _context.KasaFps.Where(k => k.Kasa == Kasa).Max(b => b.Broj);
            }
            // For a register with no stored rows, Kasa "3" gives int.Parse("3000000"), so the
            // first Broj is 3000001 and the next is 3000002. A non-numeric Kasa, or one of four or
            // more digits above 2147, makes int.Parse throw.
            if (max == 0)
            {
                max = int.Parse(Kasa + "000000");
            }
            max++;
            kasaFp.Broj = max;
            // The timestamp comes from the clock, not from the static Datum.
            kasaFp.Datum = DateTime.Now;
            // An empty outlet or register is filled with this register's.
            if (string.IsNullOrEmpty(kasaFp.Objekat))
            {
                kasaFp.Objekat = Objekat;
            }
            if (string.IsNullOrEmpty(kasaFp.Kasa))
            {
                kasaFp.Kasa = Kasa;
            }
            // Every item gets the header's number, which ties it to this KasaFp.
            foreach (var stavka in kasaFp.KasaFpSts)
            {
                stavka.Broj = max;
            }
            return _context.KasaFps.Add(kasaFp);
        }
        public IQueryable<ArtikliFp> ArtikliFps
        {
            get
            {
                CheckConnection();
                return _context.ArtikliFps;
            }
        }
        /// <summary>
        /// Loads all rows into the context; the returned list is tracked, so edits and additions
        /// reach the context.
        /// </summary>
        public BindingList<ArtikliFp> ArtikliFpsBindingList
        {
            get
            {
                CheckConnection();
                _context.ArtikliFps.Load();
                return _context.ArtikliFps.Local.ToBindingList();
            }
        }

        /// <summary>
        /// Returns an untracked snapshot; changes to it are not seen by the context.
        /// </summary>
        public BindingList<ArtikliFp> ArtikliFpsLista
        {
            get
            {
                CheckConnection();
                return new BindingList<ArtikliFp>(_context.ArtikliFps.AsNoTracking().ToList());
            }
        }
        public List<ArtikliFp> ArtikliFpsList
        {
            get
            {
                CheckConnection();
                return _context.ArtikliFps.AsNoTracking().ToList();
            }
        }
        /// <summary>
        /// The query is deferred and runs only when enumerated.
        /// </summary>
        public IQueryable<Korisnici> Korisnicis
        {
            get
            {
                CheckConnection();
                return _context.Korisnicis;
            }
        }
        public BindingList<Korisnici> KorisniciBindingList
        {
            get
            {
                CheckConnection();
                _context.Korisnicis.Load();
                return _context.Korisnicis.Local.ToBindingList();
            }
        }
        public IQueryable<Rezervacija> Rezervacije
        {
            get
            {
                CheckConnection();
                return _context.Rezervacije;
            }
        }

        /// <summary>
        /// Unlike KasaFpInsert, no checks are made; the entity is added as given.
        /// </summary>
        public Rezervacija RezervacijaInsert(Rezervacija rezervacija)
        {
            CheckConnection();

            return _context.Rezervacije.Add(rezervacija);
        }
    }
}
