/*
 * Keeps KasaFp rows and day closings (Zakljucenja) for one register consistent through the shared
 * _context, and each public method calls CheckConnection before touching it. UpdateTotals rebuilds
 * one day's KasaFp amounts from their KasaFpSts children and spreads them over the payment
 * columns. ZakljucenjaInsert numbers a day's closing, stamps that number on the day's KasaFp rows,
 * and inserts or updates the closing row. The report methods return untracked queries over a
 * half-open date range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZaltaRio.Data;
using ZaltaRio.EscPos.DataModel;
using Dapper;
using System.Data.Entity;
using ZaltaRio.DataAccess.Context;
using System.Data;
using System.Data.SqlClient;

namespace ZaltaRio.DataAccess
{
    public partial class KasaUow : IKasaUow
    {
        public void UpdateTotals(DateTime datum)
        {
            CheckConnection();
            // The date is matched on its day, month and year parts, so any time of day in datum
            // selects the whole day. This query is not materialized, so the two passes below each
            // run it again against the database.
            var kasaFps = _context.KasaFps.Include(x => x.KasaFpSts).Where(
                x => x.Objekat == OpcijeDataLib.Objekat && x.Kasa == OpcijeDataLib.KasaBroj && x.Datum.Value.Day == datum.Day && x.Datum.Value.Month == datum.Month && x.Datum.Value.Year == datum.Year);

            // Only rows with no amount yet (null or zero) are rebuilt from their children.
            var list = kasaFps.Where(x => x.Iznos == null || x.Iznos == 0).ToList();
            foreach (var kasaFp in list)
            {
                var kasaFpSts = kasaFp.KasaFpSts.ToList();
                // For example, children of 10.004 and 4.5 give Iznos 14.5 after rounding to two
                // places.
                var iznos = kasaFpSts.Sum(x => x.Iznos);
                var iznosPoreza = kasaFpSts.Sum(x => x.IznosPoreza);
                kasaFp.Iznos = Math.Round(iznos, 2);
                kasaFp.IznosPdv = Math.Round(iznosPoreza, 2);
                // A single non-zero payment column takes the whole new amount. When both Gotovina
                // and Kartica are non-zero, neither is touched. Racun is used only when both are
                // zero.
                if (kasaFp.Gotovina != 0 && kasaFp.Kartica == 0)
                {
                    kasaFp.Gotovina = kasaFp.Iznos;
                    continue;
                }
                if (kasaFp.Kartica != 0 && kasaFp.Gotovina == 0)
                {
                    kasaFp.Kartica = kasaFp.Iznos;
                    continue;
                }
                if (kasaFp.Kartica == 0 && kasaFp.Gotovina == 0 && kasaFp.Racun != 0)
                {
                    kasaFp.Racun = kasaFp.Iznos;
                }
            }

            // The filter runs in the database against stored values, not against the unsaved edits
            // of the first pass. The rows it returns are the tracked instances, which carry those
            // edits.
            var list1 = kasaFps.Where(x => (x.Iznos - (x.Gotovina + x.Kartica + x.Racun + x.Kredit)) != 0).ToList();
            foreach (var kasaFp in list1)
            {
                // Placanje picks the column that takes the amount: 1 Racun, 2 Gotovina, 3 Kartica,
                // 4 Kredit. Other codes leave the row unchanged.
                if (kasaFp.Placanje == 1)
                {
                    kasaFp.Racun = kasaFp.Iznos;
                    continue;
                }
                if (kasaFp.Placanje == 2)
                {
                    kasaFp.Gotovina = kasaFp.Iznos;
                    continue;
                }
                if (kasaFp.Placanje == 3)
                {
                    // Cash already present stays, and the card takes the rest. For example, Iznos
                    // 100 and Gotovina 30 give Kartica 70.
                    if (kasaFp.Gotovina != 0)
                    {
                        kasaFp.Kartica = kasaFp.Iznos - kasaFp.Gotovina;
                        continue;
                    }
                    kasaFp.Kartica = kasaFp.Iznos;
                }
                if (kasaFp.Placanje == 4)
                {
                    kasaFp.Kredit = kasaFp.Iznos;
                    continue;
                }
            }
            // Saves when either pass found rows.
            if (list.Any() || list1.Any())
            {
                // One SaveChanges commits both passes together.
                _context.SaveChanges();
            }
        }

        public Zakljucenja ZakljucenjaInsert(Zakljucenja z)
        {
            CheckConnection();
            // The system timestamp is local time and is set on z before either branch.
            z.SisDatum = DateTime.Now;
            // This covers every closing of this Objekat and Kasa on any date. The numbering runs
            // across days.
            var dayZakljucenjas = _context.Zakljucenjas.Where(x => x.Objekat == z.Objekat && x.Kasa == z.Kasa);
            var kasaFps = _context.KasaFps.Where(
                x => x.Objekat == z.Objekat && x.Kasa == z.Kasa && x.Datum.Value.Day == z.Datum.Day && x.Datum.Value.Month == z.Datum.Month && x.Datum.Value.Year == z.Datum.Year);
            // The first closing ever is 1. A day that already has a closing reuses its number and
            // updates that row. Otherwise the number is max + 1, so closings 1 to 5 with none
            // today give 6.
            var number = 1;
            var idExist = false;
            Zakljucenja zakljucenja = null;
            if (dayZakljucenjas.Any())
            {
                number = dayZakljucenjas.Max(x => x.Zakljucenje);

                zakljucenja = dayZakljucenjas.FirstOrDefault(x => x.Datum.Day == z.Datum.Day && x.Datum.Month == z.Datum.Month && x.Datum.Year == z.Datum.Year);
                if (zakljucenja == null)
                {
                    number++;
                }
                else
                {
                    number = zakljucenja.Zakljucenje;
                    idExist = true;
                }
            }

            // Enumerating runs the query and tracks these rows. They are saved by the SaveChanges
            // in whichever branch follows.
            foreach (var kasaFp in kasaFps)
            {
                kasaFp.Zakljucenje = (short)number;
                kasaFp.ZakljucenDan = true;
            }
            // A tariff letter that is missing yields a rate of 0 through GetValueOrDefault. These
            // rates are used only as fallbacks for null Stopa values in the update branch.
            var tarife = Tarife.OrderBy(x => x.TarifaA).Select(
                x => new { TarifaA = x.TarifaA, Stopa = x.ZbirnaStopa }).ToList();
            var stopaA = (decimal)(tarife.FirstOrDefault(x => x.TarifaA == "A")?.Stopa).GetValueOrDefault();
            var stopaB = (decimal)(tarife.FirstOrDefault(x => x.TarifaA == "B")?.Stopa).GetValueOrDefault();
            var stopaC = (decimal)(tarife.FirstOrDefault(x => x.TarifaA == "C")?.Stopa).GetValueOrDefault();
            var stopaD = (decimal)(tarife.FirstOrDefault(x => x.TarifaA == "D")?.Stopa).GetValueOrDefault();
            var stopaE = (decimal)(tarife.FirstOrDefault(x => x.TarifaA == "E")?.Stopa).GetValueOrDefault();
            var stopaF = (decimal)(tarife.FirstOrDefault(x => x.TarifaA == "F")?.Stopa).GetValueOrDefault();
            var stopaG = (decimal)(tarife.FirstOrDefault(x => x.TarifaA == "G")?.Stopa).GetValueOrDefault();
            var stopaH = (decimal)(tarife.FirstOrDefault(x => x.TarifaA == "H")?.Stopa).GetValueOrDefault();
            if (!idExist)
            {
                // The new row is saved in the same SaveChanges as the day's KasaFp changes. Add
                // hands back z as the result.
                z.Zakljucenje = number;
                var result = _context.Zakljucenjas.Add(z);
                _context.SaveChanges();
                return result;
            }
            else
            {
                // This changes only z. The stored row keeps its own Zakljucenje, since that field
                // is not copied below.
                if (z.Id <= 0)
                {
                    z.Zakljucenje = number;
                }
                // update
                zakljucenja.Total = z.Total;
                // The existing row takes its values from z field by field. Its Id and Zakljucenje
                // are not overwritten.
                zakljucenja.TaxA = z.TaxA;
                zakljucenja.TaxB = z.TaxB;
                zakljucenja.TaxC = z.TaxC;
                zakljucenja.TaxD = z.TaxD;
                zakljucenja.TaxE = z.TaxE;
                zakljucenja.TaxF = z.TaxF;
                zakljucenja.TaxG = z.TaxG;
                zakljucenja.TaxH = z.TaxH;
                zakljucenja.OsnA = z.OsnA;
                zakljucenja.OsnB = z.OsnB;
                zakljucenja.OsnC = z.OsnC;
                zakljucenja.OsnD = z.OsnD;
                zakljucenja.OsnE = z.OsnE;
                zakljucenja.OsnF = z.OsnF;
                zakljucenja.OsnG = z.OsnG;
                zakljucenja.OsnH = z.OsnH;
                // A null rate on z falls back to the current tariff rate for that letter.
                zakljucenja.StopaA = z.StopaA ?? stopaA;
                zakljucenja.StopaB = z.StopaB ?? stopaB;
                zakljucenja.StopaC = z.StopaC ?? stopaC;
                zakljucenja.StopaD = z.StopaD ?? stopaD;
                zakljucenja.StopaE = z.StopaE ?? stopaE;
                zakljucenja.StopaF = z.StopaF ?? stopaF;
                zakljucenja.StopaG = z.StopaG ?? stopaG;
                zakljucenja.StopaH = z.StopaH ?? stopaH;
                zakljucenja.PorezA = z.PorezA;
                zakljucenja.PorezB = z.PorezB;
                zakljucenja.PorezC = z.PorezC;
                zakljucenja.PorezD = z.PorezD;
                zakljucenja.PorezE = z.PorezE;
                zakljucenja.PorezF = z.PorezF;
                zakljucenja.PorezG = z.PorezG;
                zakljucenja.PorezH = z.PorezH;
                zakljucenja.TcrCode = z.TcrCode;
                zakljucenja.BusinessUnitCode = z.BusinessUnitCode;
                zakljucenja.Datum = z.Datum;
                zakljucenja.Gotovina = z.Gotovina;
                zakljucenja.Kartice = z.Kartice;
                zakljucenja.Kredit = z.Kredit;
                zakljucenja.Cek = z.Cek;

                zakljucenja.OrderTotal = z.OrderTotal;
                zakljucenja.OrderTax = z.OrderTax;
                zakljucenja.OrderCount = z.OrderCount;
                zakljucenja.AvansTotal = z.AvansTotal;
                zakljucenja.AvansTax = z.AvansTax;
                zakljucenja.AvansCount = z.AvansCount;

                zakljucenja.Depozit = z.Depozit;
                zakljucenja.Withdraw = z.Withdraw;
                zakljucenja.OffLineTax = z.OffLineTax;
                zakljucenja.OffLineTotal = z.OffLineTotal;
                zakljucenja.OffLineCount = z.OffLineCount;
                zakljucenja.Storna = z.Storna;
                zakljucenja.StornaTax = z.StornaTax;
                zakljucenja.BrStorna = z.BrStorna;
                zakljucenja.Withdraw = z.Withdraw;
                zakljucenja.Depozit = z.Depozit;
                zakljucenja.Popusti = z.Popusti;
                zakljucenja.BrPopusta = z.BrPopusta;
                zakljucenja.BrArtikala = z.BrArtikala;
                // Marking the entry Modified makes the save write every column of the row, not
                // only the ones that changed.
                var result = _context.Entry(zakljucenja);
                result.State = EntityState.Modified;
                _context.SaveChanges();
                return result.Entity;
            }
        }

        /// <summary>
        /// Datum is kept when it is at or after fromDate and strictly before toDate. The result is
        /// a deferred query, so it runs on enumeration and needs the context still open.
        /// AsNoTracking means edits to the returned rows are not saved.
        /// </summary>
        public IEnumerable<KasaFp> GetReport(DateTime fromDate, DateTime toDate, string businessUnitCode, string tcrCode)
        {
            CheckConnection();
            return _context.KasaFps.Include(x => x.KasaFpSts).AsNoTracking()
                .Where(x => x.Datum >= fromDate).Where(x => x.Datum < toDate)
                .Where(x => x.BusinessUnitCode == businessUnitCode).Where(x => x.TcrCode == tcrCode);
        }

        /// <summary>
        /// This applies the same half-open range as GetReport but keys on Objekat and Kasa instead
        /// of the business unit and TCR codes.
        /// </summary>
        public IEnumerable<KasaFp> GetReportKasa(DateTime fromDate, DateTime toDate, string objekat, string kasa)
        {
            CheckConnection();
            return _context.KasaFps.Include(x => x.KasaFpSts).AsNoTracking()
                .Where(x => x.Objekat == objekat).Where(x => x.Kasa == kasa)
                .Where(x => x.Datum >= fromDate).Where(x => x.Datum < toDate);
        }
        /// <summary>
        /// Closing rows are returned without tracking or included children, and the same half-open
        /// date range applies.
        /// </summary>
        public IEnumerable<Zakljucenja> GetReportZakljucenja(DateTime fromDate, DateTime toDate, string objekat, string kasa)
        {
            CheckConnection();
            return _context.Zakljucenjas.AsNoTracking()
                .Where(x => x.Objekat == objekat).Where(x => x.Kasa == kasa)
                .Where(x => x.Datum >= fromDate).Where(x => x.Datum < toDate);
        }
    }
}
