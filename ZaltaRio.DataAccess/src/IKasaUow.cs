/*
 * Declares a unit of work over the kasa data. It offers queryable views and loaded lists of each
 * entity, and named operations that insert, update, storno and report on receipts, their items,
 * partners, closings and related records. IQueryable members defer execution, so filters a caller
 * chains on them run only when enumerated, while the List and BindingList members return
 * collections that are already loaded. Saving is exposed through two SaveChanges overloads.
 * Dispose is a plain member because the interface does not extend IDisposable, so a variable typed
 * as IKasaUow cannot go in a using statement.
 */
using ZaltaRio.Data;
using ZaltaRio.Data.Models;
using ZaltaRio.DataAccess.Context;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

using DataModel = ZaltaRio.EscPos.DataModel;

namespace ZaltaRio.DataAccess
{
    public interface IKasaUow
    {
        /// <summary>
        /// Hands out a raw ADO.NET connection for work done outside the queryables.
        /// </summary>
        IDbConnection GetOpenConnection();
        IQueryable<Art3X> Art3 { get; }
        IQueryable<ArtikliFp> ArtikliFps { get; }
        /// <summary>
        /// ArtikliFp is exposed as three collection types. The BindingList ones raise ListChanged
        /// events for UI binding, and the List does not.
        /// </summary>
        BindingList<ArtikliFp> ArtikliFpsBindingList { get; }
        BindingList<ArtikliFp> ArtikliFpsLista { get; }
        List<ArtikliFp> ArtikliFpsList { get; }
        IQueryable<Depozit> Depozits { get; }
        IQueryable<Firma> Firmas { get; }
        IQueryable<Izlaz0> Izlazi { get; }
        IQueryable<KasaFp> KasaFps { get; }
        IQueryable<KasaFp> KasaFpsSaKasaFps { get; }
        IQueryable<KasaFpSt> KasaFpSts { get; }
        BindingList<Korisnici> KorisniciBindingList { get; }
        void ProveriStrukturu();

        IQueryable<Korisnici> Korisnicis { get; }
        void KorisniciInsert(Korisnici korisnici);

        BindingList<Partneri> PartneriBindingList { get; }
        IQueryable<Partneri> Partneris { get; }
        IQueryable<PlKartice> PlKartices { get; }
        IQueryable<PlPosTerminali> PlPosTerminalis { get; }
        List<Tarife> Tarife { get; }
        IQueryable<Zakljucenja> Zakljucenjas { get; }
        IQueryable<Rezervacija> Rezervacije { get; }

        ArtikliFp ArtikalImport(int sifra, decimal cena);
        /// <summary>
        /// Callers that omit updateAll get true.
        /// </summary>
        int ArtikliFpUpdate(IList<ArtikliFp> artikli, bool updateAll = true);
        Task ArtikliImportAsync(IList<ArtikliFp> artikli);
        void DeleteKasaFp(KasaFp kasaFp);
        Depozit DepozitInsert(Depozit depozit);
        void Dispose();
        List<KasaFp> GetKasaFpPregled(string kasa, DateTime datum, bool zaDan);
        List<KasaFp> GetKasaFpAvansni(string partner, DateTime odDatuma);
        List<KasaFp> GetKasaFpPorudzbe(string partner, DateTime odDatuma);
        List<KasaFp> GetKasaFpZaPeriodicniRacun(string partner, DateTime odDatuma, DateTime doDatuma);
        /// <summary>
        /// Callers that omit broj pass 0.
        /// </summary>
        KasaFp GetKasaFpSaStavkama(string kasa, int broj = 0);
        KasaFpSt InsertOrUpdateStavka(KasaFpSt kasaFpSt);
        /// <summary>
        /// datumOdRanije is a nullable bool that defaults to false, so it can be true, false or
        /// null.
        /// </summary>
        KasaFp InserOrUpdate(KasaFp kasaFpViewModel, bool? datumOdRanije = false);
        KasaFpSt StornoStavke(int broj, int redBroj);
        bool StornoStavkeBrisi(int broj, int redBroj);
        KasaFp KasaFpInsert(KasaFp kasaFp);
        List<KasaFp> KasaFpList(string kasa, int broj = 0);
        Partneri PartneriInsert(Partneri partneri);
        Partneri PartneriUpdate(string partner, Partneri partneri);
        int SaveChanges();
        /// <summary>
        /// This overload adds a flag for running the save in a transaction.
        /// </summary>
        int SaveChanges(bool uTransakciji);
        KasaFp UpdateIkof(KasaFp viewModel);
        KasaFp UpdateJikr(KasaFp kasaFpEntity);
        /// <summary>
        /// The last two parameters are optional: OtpremnicaRacun defaults to false and
        /// invoiceFiskType defaults to null.
        /// </summary>
        void UpdateKasaFpPartner(int broj, string partner, string opis, DateTime valuta, bool OtpremnicaRacun = false, Fiskalizacija.Models.InvoiceFiskType? invoiceFiskType = null);
        void UpdateTotals(DateTime datum);
        Izlaz0 UpdateIzlaz0(Izlaz0 izlaz0);
        Zakljucenja ZakljucenjaInsert(Zakljucenja z);
        Firma UpsertFirma(Firma firma);
        IEnumerable<KasaFp> GetReport(DateTime fromDate, DateTime toDate, string businessUnitCode, string tcrCode);
        IEnumerable<KasaFp> GetReportKasa(DateTime fromDate,DateTime toDate,string objekat,string kasa);
        /// <summary>
        /// Both methods return the ZReport type from the aliased EscPos data model and take the
        /// same date range, objekat and kasa arguments.
        /// </summary>
        DataModel.ZReport GetReportPeriod(DateTime fromDate, DateTime toDate, string objekat, string kasa);
        DataModel.ZReport GetReportFromZakljucenja(DateTime fromDate, DateTime toDate, string objekat, string kasa);
        IEnumerable<OfflineRacunDatum> GetOfflineRacuni();
        bool ProveriPostojStorno(int broj);
        IEnumerable<Zakljucenja> GetReportZakljucenja(DateTime fromDate, DateTime toDate, string objekat, string kasa);
        void InsertRacunIkofRefs(RacunIkofRef novi);
        void UpdateRacunIkofRefs(RacunIkofRef postojeci);
        RacunIkofRef GetRacunIkofRefsByIkof(string ikof);
        List<RacunIkofRef> GetRacunIkofRefsByBroj(int broj);
        string ValidatePartner(string text);
        Rezervacija RezervacijaInsert(Rezervacija rezervacija);
    }
}
