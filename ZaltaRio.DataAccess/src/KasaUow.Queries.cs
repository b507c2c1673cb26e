/*
 * Data access for the cash-register records: query properties over _context, list reports, update
 * methods and two schema checks for SQL Server. Most public members first call CheckConnection.
 * Query properties return IQueryable that callers filter further. The Get methods load untracked
 * lists, newest first. Update methods find a stored row by Broj, copy values onto it and save at
 * once, while KorisniciInsert and UpdateIzlaz0 only change tracked state and leave saving to a
 * later SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using ZaltaRio.Data;
using ZaltaRio.DataAccess.Context;
using Fiskalizacija.Models;

namespace ZaltaRio.DataAccess
{
    public partial class KasaUow : IKasaUow
    {
        #region Privatne fje

        /// <summary>
        /// Counts syscolumns rows joined to sysobjects for a user table ('U') or view ('V') with
        /// the given name and a column with the given name, and returns true when the count is
        /// above zero.
        /// </summary>
        private bool PoljePostoji(string tabela, string polje, IDbConnection con)
        {
            bool rez = false;
            // Connections other than SqlConnection skip the query and report the column as
            // present.
            if (!(con is SqlConnection sqlCon)) return true;

            using (var sqlCmd =
                new SqlCommand(
                    "select count(dbo.syscolumns.[Name]) as Br from dbo.sysobjects inner join dbo.syscolumns on dbo.sysobjects.[id] = dbo.syscolumns.[id] where (dbo.sysobjects.[type] = 'U' or dbo.sysobjects.[type] = 'V') and dbo.sysobjects.[Name] = @tabela and dbo.syscolumns.[Name] = @polje",
                    sqlCon))
            {
                // The connection is opened when needed and left open afterwards, so the caller's
                // connection state changes.
                if (sqlCon.State != ConnectionState.Open) sqlCon.Open();
                sqlCmd.CommandType = CommandType.Text;
                // A null name is sent as DBNull; equality with NULL matches no row, so the count
                // is 0 and the result is false.
                sqlCmd.Parameters.AddWithValue("@tabela", (object)tabela ?? DBNull.Value);
                sqlCmd.Parameters.AddWithValue("@polje", (object)polje ?? DBNull.Value);
                using (var reader = sqlCmd.ExecuteReader())
                {
                    var sqlSchemaTable = new DataTable();
                    // An aggregate count with no GROUP BY returns exactly one row, so Rows[0] is
                    // always present.
                    sqlSchemaTable.Load(reader);
                    if (sqlSchemaTable.Rows[0][0] == null)
                    {
                        rez = false;
                    }
                    else
                    {
                        // A count of 1 gives "1", which parses to 1 and returns true; a count of 0
                        // returns false.
                        rez = int.Parse(sqlSchemaTable.Rows[0][0].ToString()) > 0;
                    }
                }
            }

            return rez;
        }

        /// <summary>
        /// Counts sysobjects rows whose id equals object_id of the name prefixed with "dbo." and
        /// that pass the sysstat mask test, and returns true when the count is above zero; like
        /// PoljePostoji, it opens a closed connection and leaves it open.
        /// </summary>
        private bool TabelaPostoji(string tabela, IDbConnection con)
        {
            bool rez = false;
            if (!(con is SqlConnection sqlCon)) return true;

            using (SqlCommand sqlCmd = new SqlCommand(
                "Select count(*) as Br " +
                " from dbo.sysobjects where id = object_id('dbo.' + @tabela) and sysstat & 0xf = 3", sqlCon))
            {
                if (sqlCon.State != ConnectionState.Open) sqlCon.Open();
                sqlCmd.CommandType = CommandType.Text;
                sqlCmd.Parameters.AddWithValue("@tabela", (object)tabela ?? DBNull.Value);
                using (var reader = sqlCmd.ExecuteReader())
                {
                    var sqlSchemaTable = new DataTable();
                    sqlSchemaTable.Load(reader);
                    if (sqlSchemaTable.Rows[0][0] == null)
                    {
                        rez = false;
                    }
                    else
                    {
                        rez = int.Parse(sqlSchemaTable.Rows[0][0].ToString()) > 0;
                    }
                }
            }

            return rez;
        }

        #endregion

        #region Korisnici

        /// <summary>
        /// The entity is only added to the context; it reaches the database on the next
        /// SaveChanges.
        /// </summary>
        public void KorisniciInsert(Korisnici korisnici)
        {
            CheckConnection();
            _context.Korisnicis.Add(korisnici);
        }

        #endregion

        #region Artikli

        public IQueryable<Art3X> Art3 => _context.Art3X;

        #endregion

        #region KasaFp

        public IQueryable<KasaFp> KasaFps
        {
            get
            {
                CheckConnection();
                return _context.KasaFps;
            }
        }

        /// <summary>
        /// KasaFpSts are eager-loaded, so each KasaFp comes back with its lines already filled.
        /// </summary>
        public IQueryable<KasaFp> KasaFpsSaKasaFps
        {
            get
            {
                CheckConnection();
                return _context.KasaFps
                    .Include(k => k.KasaFpSts);
            }
        }

        /// <summary>
        /// With zaDan set, the window is the calendar day of datum; otherwise it is every record
        /// from datum onward. A blank or whitespace kasa drops the register filter. Results are
        /// untracked, so edits to them are not saved through this context.
        /// </summary>
        public List<KasaFp> GetKasaFpPregled(string kasa, DateTime datum, bool zaDan)
        {
            CheckConnection();
            if (zaDan)
            {
                // For datum at 14:30 on some day, the range runs from 00:00:01 to 23:59:59 of that
                // day, both ends inclusive.
                DateTime datumOd = new DateTime(datum.Year, datum.Month, datum.Day, 0, 0, 1);
                DateTime datumDo = new DateTime(datum.Year, datum.Month, datum.Day, 23, 59, 59);
                if (string.IsNullOrWhiteSpace(kasa))
                {
                    return KasaFpsSaKasaFps.AsNoTracking()
                        .Include(st => st.KasaFpSts)
                        .Where(f => f.Datum >= datumOd && f.Datum <= datumDo)
                        .OrderByDescending(x => x.Datum).ToList();
                }

                return KasaFpsSaKasaFps.AsNoTracking()
                    .Include(st => st.KasaFpSts)
                    .Where(f => f.Kasa == kasa && f.Datum >= datumOd && f.Datum <= datumDo)
                    .OrderByDescending(x => x.Datum).ToList();
            }
            else
            {
                // The open-ended branch keeps datum's time of day, so the lower bound is that
                // exact moment.
                if (string.IsNullOrWhiteSpace(kasa))
                {
                    return KasaFpsSaKasaFps.AsNoTracking()
                        .Include(st => st.KasaFpSts)
                        .Where(f => f.Datum >= datum)
                        .OrderByDescending(x => x.Datum).ToList();
                }

                return KasaFpsSaKasaFps.AsNoTracking()
                    .Include(st => st.KasaFpSts)
                    .Where(f => f.Kasa == kasa && f.Datum >= datum)
                    .OrderByDescending(x => x.Datum).ToList();
            }
        }

        /// <summary>
        /// Returns records with Promena equal to 215 from odDatuma onward whose Ikof and Jikr are
        /// both non-empty; a blank partner returns them for every partner.
        /// </summary>
        public List<KasaFp> GetKasaFpPorudzbe(string partner, DateTime odDatuma)
        {
            CheckConnection();
            if (string.IsNullOrWhiteSpace(partner))
            {
                return KasaFpsSaKasaFps.AsNoTracking()
                .Include(st => st.KasaFpSts)
                .Where(f => f.Promena == 215 && f.Datum >= odDatuma)
                .Where(x => !string.IsNullOrEmpty(x.Ikof))
                .Where(x => !string.IsNullOrEmpty(x.Jikr))
                .OrderByDescending(x => x.Datum).ToList();
            }

            return KasaFpsSaKasaFps.AsNoTracking()
            .Include(st => st.KasaFpSts)
            .Where(f => f.Promena == 215 && f.Partner == partner && f.Datum >= odDatuma)
            .Where(x => !string.IsNullOrEmpty(x.Ikof))
            .Where(x => !string.IsNullOrEmpty(x.Jikr))
            .OrderByDescending(x => x.Datum).ToList();
        }

    
        /// <summary>
        /// Same shape as GetKasaFpPorudzbe, but it selects by InvoiceFiskType.AdvanceInvoice and
        /// has no Ikof or Jikr filter.
        /// </summary>
        public List<KasaFp> GetKasaFpAvansni(string partner, DateTime odDatuma)
        {
            CheckConnection();
            if (string.IsNullOrWhiteSpace(partner))
            {
                    return KasaFpsSaKasaFps.AsNoTracking()
                .Include(st => st.KasaFpSts)
                .Where(f => f.InvoiceFiskType == InvoiceFiskType.AdvanceInvoice &&  f.Datum >= odDatuma)
                .OrderByDescending(x => x.Datum).ToList();
            }

            return KasaFpsSaKasaFps.AsNoTracking()
            .Include(st => st.KasaFpSts)
            .Where(f => f.InvoiceFiskType == InvoiceFiskType.AdvanceInvoice && f.Partner == partner && f.Datum >= odDatuma)
            .OrderByDescending(x => x.Datum).ToList();
        }

        #endregion

        #region KasaFpSt

        public IQueryable<KasaFpSt> KasaFpSts
        {
            get
            {
                CheckConnection();
                return _context.KasaFpSts;
            }
        }

        #endregion

        #region PlKartice

        public IQueryable<PlKartice> PlKartices
        {
            get
            {
                CheckConnection();
                return _context.PlKartices;
            }
        }

        #endregion

        #region PlPosTerminal

        public IQueryable<PlPosTerminali> PlPosTerminalis
        {
            get
            {
                CheckConnection();
                return _context.PlPosTerminalis
                    .Include(k => k.PlKartices);
            }
        }

        #endregion

        #region Partneri

        public IQueryable<Partneri> Partneris
        {
            get
            {
                CheckConnection();
                // Partners with Bonitet zero or below are left out of every query built on this
                // property.
                return _context.Partneris.Where(p => p.Bonitet > 0);
            }
        }

        /// <summary>
        /// Load pulls every Partneris row, not just those with Bonitet above zero, into the
        /// context's local cache. The returned list stays linked to that cache, so adding or
        /// removing items through it changes what the context tracks.
        /// </summary>
        public BindingList<Partneri> PartneriBindingList
        {
            get
            {
                CheckConnection();
                _context.Partneris.Load();
                return _context.Partneris.Local.ToBindingList();
            }
        }
        

        #endregion

        #region Tarife
        /// <summary>
        /// Runs a fresh query and builds a new list on every read.
        /// </summary>
        public List<Tarife> Tarife
        {
            get
            { CheckConnection();
                return _context.Tarifes.ToList();
            }
        }
        #endregion

        #region Izlaz0

        public IQueryable<Izlaz0> Izlazi
        {
            get
            {
                CheckConnection();
                return _context.Izlaz0.Include(i => i.Izlazs);
            }
        }

        /// <summary>
        /// Attaching with EntityState.Modified marks every scalar property as changed, so the next
        /// save writes them all; nothing is saved here.
        /// </summary>
        public Izlaz0 UpdateIzlaz0(Izlaz0 izlaz0)
        {
            CheckConnection();
            var entry = _context.Entry(izlaz0);
            entry.State = EntityState.Modified;
            return entry.Entity;
        }

        #endregion
        #region Metode
        /// <summary>
        /// Looks up the stored row by Broj and writes Jikr and DatumFiskal only when its Ikof
        /// matches the given one. It returns the stored row whether or not it was changed, or null
        /// when no row has that Broj.
        /// </summary>
        public KasaFp UpdateJikr(KasaFp kasaFpEntity)
        {
            int broj = kasaFpEntity.Broj;
            string ikof = kasaFpEntity.Ikof;
            string jikr = kasaFpEntity.Jikr;
            // Falls back to Datum when DatumFiskal is null, and to default(DateTime) when both are
            // null.
            DateTime datumFiskal = kasaFpEntity.DatumFiskal ?? kasaFpEntity.Datum.GetValueOrDefault();
            KasaFp kasaFpEntity1 = _context.KasaFps.FirstOrDefault(f => f.Broj == broj);
            if (kasaFpEntity1 != null && kasaFpEntity1.Ikof == ikof)
            {
                kasaFpEntity1.Jikr = jikr;
                kasaFpEntity1.DatumFiskal = datumFiskal;
                SaveChanges();
            }

            return kasaFpEntity1;
        }
        public void UpdateKasaFpPartner(int broj, string partner, string opis, DateTime valuta, bool otpremnicaRacun = false, Fiskalizacija.Models.InvoiceFiskType? invoiceFiskType = null)
        {
            CheckConnection();
            KasaFp kasaFpEntity = _context.KasaFps.FirstOrDefault(f => f.Broj == broj);
            if (kasaFpEntity != null)
            {
                kasaFpEntity.Partner = partner;
                kasaFpEntity.Opis = opis;
                kasaFpEntity.Valuta = valuta;
                kasaFpEntity.OtpremnicaRacun = otpremnicaRacun;
                // An explicit invoiceFiskType wins. Otherwise the sign of Iznos decides: -50 gives
                // Correction, while 0 or 120 gives Normal. A null Iznos makes the comparison
                // false, which also gives Normal.
                if(invoiceFiskType.HasValue)
                {
                    kasaFpEntity.InvoiceFiskType = invoiceFiskType.Value;
                }
                else
                {  
                    if (kasaFpEntity.Iznos < 0)
                    {
                        kasaFpEntity.InvoiceFiskType = InvoiceFiskType.Correction;
                    }
                    else
                    {
                        kasaFpEntity.InvoiceFiskType = InvoiceFiskType.Normal;
                    }
                }
                SaveChanges();
            }
        }

        /// <summary>
        /// Copies the fiscal and payment fields from entity onto the stored row with the same Broj
        /// and saves. It returns the stored row, or null when no row has that Broj.
        /// </summary>
        public KasaFp UpdateIkof(KasaFp entity)
        {
            CheckConnection();
            KasaFp kasaFpEntity = _context.KasaFps.FirstOrDefault(f => f.Broj == entity.Broj);
            if (kasaFpEntity != null)
            {// ako je prazan ostavlja se postojeci zasnovanja QR. 2023.11.20
                kasaFpEntity.Dokument = entity.Dokument;
                kasaFpEntity.Datum = entity.Datum;
                kasaFpEntity.Ikof = entity.Ikof;
                if(string.IsNullOrEmpty(kasaFpEntity.QrCode))
                    kasaFpEntity.QrCode = entity.QrCode;
                kasaFpEntity.Jikr = entity.Jikr;
                kasaFpEntity.OperaterCode = entity.OperaterCode;
                kasaFpEntity.BusinessUnitCode = entity.BusinessUnitCode;
                kasaFpEntity.TcrCode = entity.TcrCode;
                kasaFpEntity.Iznos = entity.Iznos;
                kasaFpEntity.IznosPdv = entity.IznosPdv;
                kasaFpEntity.PoslatNaFp = entity.PoslatNaFp;
                
                // When the incoming Iznos is null or zero, the stored Iznos is rebuilt from the
                // incoming Gotovina plus Kartica; for example, 30 and 20 give 50.
                if((entity.Iznos ?? 0) == 0)
                {
                    kasaFpEntity.Iznos = entity.Gotovina + entity.Kartica;
                }
                
                kasaFpEntity.Gotovina = entity.Gotovina;
                kasaFpEntity.Kartica = entity.Kartica;
                kasaFpEntity.Racun = entity.Racun;
                kasaFpEntity.Kredit = entity.Kredit;
                kasaFpEntity.Porudzba = entity.Porudzba;
                kasaFpEntity.Partner = entity.Partner;

                _context.SaveChanges();
                return kasaFpEntity;
            }
            return null;
    
        }
        #endregion


        #region StavkeIKalkulacije

        /// <summary>
        /// Marks the line as cancelled but keeps its row; StornoStavkeBrisi deletes the row
        /// instead. Returns null when no line has that Broj and RedBroj.
        /// </summary>
        public KasaFpSt StornoStavke(int broj, int redBroj)
        {
            KasaFpSt stavka = _context.KasaFpSts.FirstOrDefault(x => x.Broj == broj && x.RedBroj == redBroj);
            if (stavka != null)
            {
                stavka.Storno = true;
                _context.SaveChanges();
            }

            return stavka;
        }


        /// <summary>
        /// Returns true only when a matching line existed and was removed and saved.
        /// </summary>
        public bool StornoStavkeBrisi(int broj, int redBroj)
        {
            KasaFpSt stavka = _context.KasaFpSts.FirstOrDefault(x => x.Broj == broj && x.RedBroj == redBroj);
            if (stavka != null)
            {
                _context.KasaFpSts.Remove(stavka);
                _context.SaveChanges();
                return true;
            }

            return false;
        }

        /// <summary>
        /// A RedBroj of zero or below adds the line with the next free number for its Broj. A
        /// positive RedBroj updates the existing line with that number.
        /// </summary>
        public KasaFpSt InsertOrUpdateStavka(KasaFpSt kasaFpSt)
        {
            var broj = kasaFpSt.Broj;
            var redBrojevis = _context.KasaFpSts
                .Where(x => x.Broj == broj).Select(x => x.RedBroj).ToList();
            // With existing numbers 1, 2 and 5 the new line gets 6. With no lines it gets 1, and a
            // negative maximum also gives 1.
            var max = redBrojevis.Count == 0 ? 0 : redBrojevis.Max();
            if (max < 0)
                max = 1;
            else
                max = max + 1;

            KasaFpSt stavka = null;
            if (kasaFpSt.RedBroj <= 0)
            {
                kasaFpSt.RedBroj = max;
                max = max + 1;
                kasaFpSt.Broj = broj;
                stavka = _context.KasaFpSts.Add(kasaFpSt);
            }
            else
            {
                // When no line matches, nothing is changed and the method returns null, though the
                // save below still runs.
                stavka = _context.KasaFpSts.FirstOrDefault(x => x.Broj == broj && x.RedBroj == kasaFpSt.RedBroj);
                if (stavka != null)
                {
                    // Only these five values are copied; every other property of the stored line
                    // keeps its value.
                    stavka.Kolicina = kasaFpSt.Kolicina;
                    stavka.Cena = kasaFpSt.Cena;
                    stavka.TarifaA = kasaFpSt.TarifaA;
                    stavka.Sifra = kasaFpSt.Sifra;
                    stavka.Rabat = kasaFpSt.Rabat;
                    _context.Entry(stavka).State = EntityState.Modified;
                }
            }

            // One save covers both the insert path and the update path.
            _context.SaveChanges();
            return stavka;
        }

        #endregion
    }
}
