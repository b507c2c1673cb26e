/*
 * Defines the Entity Framework context for the KasaDb database, with a set for each entity and the
 * matching fluent configurations registered when the model is built. All three constructors turn
 * lazy loading off. A static constructor disables database initialization, so the existing schema
 * is used as it is. The model is built from OnModelCreating once per context type, unless a
 * precompiled model is passed in.
 */
using ZaltaRio.Data;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using ZaltaRio.DataAccess.Configuration;

namespace ZaltaRio.DataAccess.Context
{
    public class KasaDbContext : DbContext, IKasaDbContext
    {
        #region DbSets

        public IDbSet<Art3X> Art3X { get; set; }
        public IDbSet<ArtikliFp> ArtikliFps { get; set; }
        public IDbSet<Depozit> Depozits { get; set; }
        public IDbSet<Firma> Firmas { get; set; }
        public IDbSet<Izlaz> Izlazs { get; set; }
        public IDbSet<Izlaz0> Izlaz0 { get; set; }
        public IDbSet<KasaFp> KasaFps { get; set; }
        public IDbSet<KasaFpSt> KasaFpSts { get; set; }
        public IDbSet<Korisnici> Korisnicis { get; set; }
        public IDbSet<Objekat> Objekats { get; set; }
        public IDbSet<Partneri> Partneris { get; set; }
        public IDbSet<PartneriTipovi> PartneriTipovis { get; set; }
        public IDbSet<PlKartice> PlKartices { get; set; }
        public IDbSet<PlPosTerminali> PlPosTerminalis { get; set; }
        public IDbSet<Stanje> Stanjes { get; set; }
        public IDbSet<Tarife> Tarifes { get; set; }
        public IDbSet<TarifeKont> TarifeKonts { get; set; }
        public IDbSet<TarifeStope> TarifeStopes { get; set; }
        public IDbSet<Zakljucenja> Zakljucenjas { get; set; }
        public IDbSet<RacunIkofRef> RacunIkofRefs { get; set; }
        public IDbSet<Rezervacija> Rezervacije { get; set; }

        #endregion

        static KasaDbContext()
        {
            // A null initializer means Entity Framework never creates, drops or migrates the
            // database, so the tables and columns must already match the configured model.
            Database.SetInitializer<KasaDbContext>(null);
        }

        /// <summary>
        /// Takes the connection string named KasaDb from the application config file, and using the
        /// context fails if that entry is missing.
        /// </summary>
        public KasaDbContext()
            : base("Name=KasaDb")
        {
            // With lazy loading off, navigation properties stay empty unless they are loaded with
            // Include or explicit loading.
            Configuration.LazyLoadingEnabled = false;
        }

        public KasaDbContext(string connectionString)
            : base(connectionString)
        {
            Configuration.LazyLoadingEnabled = false;
        }

        /// <summary>
        /// When a compiled model is supplied, Entity Framework uses it as given and does not call
        /// OnModelCreating, so that model must already contain these configurations.
        /// </summary>
        public KasaDbContext(string connectionString, DbCompiledModel model)
            : base(connectionString, model)
        {
            Configuration.LazyLoadingEnabled = false;
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);

            // Each configuration is created with the default dbo schema. Every set declared above
            // has one registration here, so a new entity needs both a set and a registration, and
            // the registration order does not matter.
            modelBuilder.Configurations.Add(new Art3XConfiguration());
            modelBuilder.Configurations.Add(new ArtikliFpConfiguration());
            modelBuilder.Configurations.Add(new DepozitConfiguration());
            modelBuilder.Configurations.Add(new FirmaConfiguration());
            modelBuilder.Configurations.Add(new IzlazConfiguration());
            modelBuilder.Configurations.Add(new Izlaz0Configuration());
            modelBuilder.Configurations.Add(new KasaFpConfiguration());
            modelBuilder.Configurations.Add(new KasaFpStConfiguration());
            modelBuilder.Configurations.Add(new RezervacijaConfiguration());
            modelBuilder.Configurations.Add(new KorisniciConfiguration());
            modelBuilder.Configurations.Add(new ObjekatConfiguration());
            modelBuilder.Configurations.Add(new PartneriConfiguration());
            modelBuilder.Configurations.Add(new PartneriTipoviConfiguration());
            modelBuilder.Configurations.Add(new PlKarticeConfiguration());
            modelBuilder.Configurations.Add(new PlPosTerminaliConfiguration());
            modelBuilder.Configurations.Add(new StanjeConfiguration());
            modelBuilder.Configurations.Add(new TarifeConfiguration());
            modelBuilder.Configurations.Add(new TarifeKontConfiguration());
            modelBuilder.Configurations.Add(new TarifeStopeConfiguration());
            modelBuilder.Configurations.Add(new ZakljucenjaConfiguration());
            modelBuilder.Configurations.Add(new RacunIkofRefConfiguration());
        }
    }
}
