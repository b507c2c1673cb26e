/*
 * Exposes one settable IDbSet per entity, plus SaveChanges, so code written against it does not
 * depend on a concrete DbContext. Because it extends IDisposable, whoever holds an instance can
 * dispose it with using.
 */
using ZaltaRio.Data;
using System;
using System.Data.Entity;

namespace ZaltaRio.DataAccess.Context
{
    public interface IKasaDbContext : IDisposable
    {
        IDbSet<Art3X> Art3X { get; set; }
        IDbSet<ArtikliFp> ArtikliFps { get; set; }
        IDbSet<Depozit> Depozits { get; set; }
        IDbSet<Firma> Firmas { get; set; }
        IDbSet<Izlaz> Izlazs { get; set; }
        IDbSet<Izlaz0> Izlaz0 { get; set; }
        IDbSet<KasaFp> KasaFps { get; set; }
        IDbSet<KasaFpSt> KasaFpSts { get; set; }
        IDbSet<Korisnici> Korisnicis { get; set; }
        IDbSet<Objekat> Objekats { get; set; }
        IDbSet<Partneri> Partneris { get; set; }
        IDbSet<PartneriTipovi> PartneriTipovis { get; set; }
        IDbSet<PlKartice> PlKartices { get; set; }
        IDbSet<PlPosTerminali> PlPosTerminalis { get; set; }
        IDbSet<Stanje> Stanjes { get; set; }
        IDbSet<Tarife> Tarifes { get; set; }
        IDbSet<TarifeKont> TarifeKonts { get; set; }
        IDbSet<TarifeStope> TarifeStopes { get; set; }
        IDbSet<Zakljucenja> Zakljucenjas { get; set; }
        IDbSet<RacunIkofRef> RacunIkofRefs { get; set; }
        IDbSet<Rezervacija> Rezervacije { get; set; }

        /// <summary>
        /// Writes the pending changes across all these sets in one call and returns the count of
        /// written entries.
        /// </summary>
        int SaveChanges();
    }
}
