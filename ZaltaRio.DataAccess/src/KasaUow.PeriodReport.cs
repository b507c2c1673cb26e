/*
 * Builds a period sales summary for one objekat and kasa from the KasaFps receipt headers and
 * their KasaFpSts line items, over dates from fromDate up to but not including toDate. Gross and
 * tax totals come from the headers. A per-tariff tax breakdown comes from the line items, grouped
 * first per receipt number and tariff and then per tariff. Payment totals are summed per receipt
 * in memory, then mapped onto fiscal payment method types 0 to 10. The two base queries are
 * deferred, so each Count, Sum or ToList below runs its own database query with the same filters.
 */
using DataModel = ZaltaRio.EscPos.DataModel;
using ZaltaRio.Data;
using Fiskalizacija.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;

namespace ZaltaRio.DataAccess
{
    public partial class KasaUow : IKasaUow
    {
        /// <summary>
        /// Returns a filled ZReport. A receipt dated exactly at toDate is excluded, so consecutive
        /// periods never count a receipt twice.
        /// </summary>
        public DataModel.ZReport GetReportPeriod(DateTime fromDate, DateTime toDate, string objekat, string kasa)
        {
            // Runs before either query is built, because every later aggregate goes through
            // _context.
            CheckConnection();
            // Yields one line-item collection per matching receipt; later steps flatten it with
            // SelectMany or test each collection as a whole.
            var kasaFpSts = _context.KasaFps.AsNoTracking()
                .Include(x => x.KasaFpSts)
                .Where(x => x.Objekat == objekat)
                .Where(x => x.Kasa == kasa)
                .Where(x => x.Datum >= fromDate)
                .Where(x => x.Datum < toDate)
                .Select(x => x.KasaFpSts);

            // Shared by every header-level total below; each use re-applies these four filters in
            // SQL.
            var kasaFps = _context.KasaFps.AsNoTracking()
                .Where(x => x.Objekat == objekat)
                .Where(x => x.Kasa == kasa)
                .Where(x => x.Datum >= fromDate)
                .Where(x => x.Datum < toDate);

            DataModel.ZReport report = new DataModel.ZReport();

            // Sum over a nullable column is null when no receipts fall in the range; an empty
            // period then reports zero.
            report.TotalSales = kasaFps.Sum(x => x.Iznos).GetValueOrDefault();
            report.Tax = kasaFps.Sum(x => x.IznosPdv).GetValueOrDefault();

            // Gross includes tax, so net is the difference: 120 gross with 20 tax gives 100 net.
            report.TotalNetSales = report.TotalSales - report.Tax;

            // Each line adds price times quantity less its percent discount, rounded to 4 places,
            // so Cena 100, Kolicina 2, Rabat 10 adds 180.0000. TaxRate is the first line's Stopa
            // read through .Value, so that field must be set. Adding 0.0000m keeps at least four
            // decimal places of scale.
            List<DataModel.TaxReportBroj> taxReportBroj = kasaFpSts
                .SelectMany(x => x)
                .GroupBy(x => new { x.Broj, x.TarifaA })
                .Select(x => new DataModel.TaxReportBroj()
                {
                    Broj = x.Select(y => y.Broj).FirstOrDefault(),
                    TaxName = x.Select(y => y.TarifaA).FirstOrDefault(),
                    TaxRate = x.Select(y => y.Stopa).FirstOrDefault().Value,
                    TaxAmount = 0,
                    Total = x.Sum(y => decimal.Round((decimal)(y.Cena * y.Kolicina * (1 - y.Rabat / 100)), 4) + 0.0000m)
                }).ToList();

            foreach (var row in taxReportBroj)
            {
                row.Total = decimal.Round(row.Total, 4) + 0.0000m;
                // Tax is taken out of a tax-inclusive total: Total × (1 − 1/(1 + rate/100)). For
                // Total 120 at rate 20 this is 120 × (1 − 1/1.2) = 20.0000.
                row.TaxAmount = decimal.Round(row.Total * ((1m) - ((1m) / ((1m) + (row.TaxRate / 100)))), 4) + 0.0000m;
            }

            // Regroups the per-receipt rows by tariff name, taking the rate from the first row.
            // Totals are summed after rounding each row to 2 places, while tax amounts are summed
            // at 4 places and rounded only in the loop below.
            List<DataModel.TaxReport> taxReport = taxReportBroj
                .GroupBy(x => x.TaxName)
                .Select(x => new DataModel.TaxReport()
                {
                    TaxName = x.First().TaxName,
                    TaxRate = x.First().TaxRate,
                    Total = x.Sum(y => decimal.Round(y.Total, 2)),
                    TaxAmount = x.Sum(y => y.TaxAmount)
                }).ToList();
            // Lists the highest rate first. ToList creates a new list, so clearing taxReport
            // afterwards leaves report.TaxReport intact.
            report.TaxReport = taxReport.OrderByDescending(x => x.TaxRate).ToList();

            foreach (var row in report.TaxReport)
            {
                row.Total = decimal.Round(row.Total, 2);
                row.TaxAmount = decimal.Round(row.TaxAmount, 2);
                // The base is derived from the already rounded values, so Total 120.00 and
                // TaxAmount 20.00 give TaxBase 100.00 and the three always agree.
                row.TaxBase = decimal.Round(row.Total - row.TaxAmount, 2);
            }

            taxReportBroj.Clear();
            taxReport.Clear();

            // Quantity counts receipts, not lines, whose summed line discount is above zero. Total
            // is the discounted money, Kolicina × Cena × Rabat/100, e.g. 2 × 100 × 10/100 = 20,
            // and is zero when no lines match.
            report.DiscountReport = new DataModel.DiscountReport()
            {
                Quantity = kasaFpSts.Where(x => x.Sum(y => y.Rabat) > 0).Count(),
                Total = kasaFpSts.SelectMany(x => x).Sum(y => y.Kolicina * y.Cena * (y.Rabat / 100)).GetValueOrDefault(),
            };

            // In-memory accumulators for the per-receipt payment amounts fetched below.
            decimal gotovina = 0;
            decimal kartica = 0;
            decimal racun = 0;
            decimal kredit = 0;
            decimal avans = 0;
            decimal porudzba = 0;

            // Only the payment columns are fetched, and the loop runs over the materialized rows.
            foreach (var fp in kasaFps.Select(x => new { x.Gotovina, x.Kartica, x.Racun, x.Kredit, x.Avans, x.Porudzba, x.Placanje, x.Promena }))
            {
                // Receipts with Placanje Porudzba put their cash and Porudzba amounts into the order
                // bucket only. They are skipped for every other payment total.
                if (fp.Placanje == (int)PlacanjeKasa.Porudzba)
                {
                    porudzba += (fp.Gotovina ?? 0) + (fp.Porudzba ?? 0);
                    continue;
                }
                // A null payment column counts as zero.
                gotovina += fp.Gotovina ?? 0;
                kartica += fp.Kartica ?? 0;
                racun += fp.Racun ?? 0;
                kredit += fp.Kredit ?? 0;
                avans += fp.Avans ?? 0;
            }

            // Each entry's PaymentInt comes from PlacanjeToPaymentType, and the lookups in the
            // loop below match on that number. If two buckets map to the same number,
            // FirstOrDefault uses the earlier one.
            List<DataModel.PaymentReport> paymentCount = new List<DataModel.PaymentReport>()
            {
                new DataModel.PaymentReport(){ Payment = PlacanjeKasa.Gotovina.ToPaymentType().ToString(), Amount = gotovina, Cash = true, PaymentInt = PlacanjeKasa.Gotovina.PlacanjeToPaymentType() },
                new DataModel.PaymentReport(){ Payment = PlacanjeKasa.Kartica.ToPaymentType().ToString(), Amount = kartica, Cash = true , PaymentInt = PlacanjeKasa.Kartica.PlacanjeToPaymentType() },
                new DataModel.PaymentReport(){ Payment = PlacanjeKasa.Racun.ToPaymentType().ToString(), Amount = racun, Cash = false , PaymentInt = PlacanjeKasa.Racun.PlacanjeToPaymentType() },
                new DataModel.PaymentReport(){ Payment = PlacanjeKasa.BusinessCard.ToPaymentType().ToString(), Amount = kredit, Cash = false , PaymentInt = PlacanjeKasa.BusinessCard.PlacanjeToPaymentType() },
                new DataModel.PaymentReport(){ Payment = PlacanjeKasa.Avans.ToPaymentType().ToString(), Amount = avans, Cash = false , PaymentInt = PlacanjeKasa.Avans.PlacanjeToPaymentType() },
                new DataModel.PaymentReport(){ Payment = PlacanjeKasa.Porudzba.ToPaymentType().ToString(), Amount = porudzba, Cash = true , PaymentInt = PlacanjeKasa.Porudzba.PlacanjeToPaymentType() }
            };

            List<DataModel.PaymentReport> payment = new List<DataModel.PaymentReport>();

            // Walks fiscal payment method values 0 through 10 and labels each with a readable
            // prefix plus the enum name. Only Gotovina, KarticaDebit, Faktura, Porudzbina, Kredit
            // and Avans copy an amount from paymentCount. The others keep Amount 0 and are dropped
            // at the end of each iteration.
            for (int i = 0; i < 11; i++)
            {
                PaymentFiskMethodType fiskMethod = (PaymentFiskMethodType)i;

                DataModel.PaymentReport paymentReport = new DataModel.PaymentReport()
                {
                    Amount = 0,
                    Payment = fiskMethod.ToString(),
                    PaymentInt = i
                };

                if (fiskMethod == PaymentFiskMethodType.Gotovina)
                {
                    paymentReport.Payment = "Gotovina (" + paymentReport.Payment + ")";

                    // When no bucket maps to this number, paytn is null and the amount stays 0.
                    var paytn = paymentCount.FirstOrDefault(x => x.PaymentInt == (int)PaymentFiskMethodType.Gotovina);
                    paymentReport.Cash = true;
                    if (paytn != null)
                        paymentReport.Amount = paytn.Amount;
                }

                if (fiskMethod == PaymentFiskMethodType.KarticaDebit)
                {
                    paymentReport.Cash = true;
                    paymentReport.Payment = "Kartica (" + paymentReport.Payment + ")";

                    var paytn = paymentCount.FirstOrDefault(x => x.PaymentInt == (int)PaymentFiskMethodType.KarticaDebit);
                    if (paytn != null)
                        paymentReport.Amount = paytn.Amount;
                }

                if (fiskMethod == PaymentFiskMethodType.OstalaGotovina)
                {
                    paymentReport.Cash = true;
                    paymentReport.Payment = "Ostala gotovina (" + paymentReport.Payment + ")";
                }

                if (fiskMethod == PaymentFiskMethodType.BiznisKarta)
                {
                    paymentReport.Cash = false;
                    paymentReport.Payment = "Biznis k. (" + paymentReport.Payment + ")";
                }

                if (fiskMethod == PaymentFiskMethodType.Faktura)
                {
                    paymentReport.Payment = "Faktura (" + paymentReport.Payment + ")";

                    var paytn = paymentCount.FirstOrDefault(x => x.PaymentInt == (int)PaymentFiskMethodType.Faktura);
                    if (paytn != null)
                        paymentReport.Amount = paytn.Amount;
                }

                if (fiskMethod == PaymentFiskMethodType.Porudzbina)
                {
                    paymentReport.Payment = "Porudzba (" + paymentReport.Payment + ")";

                    var paytn = paymentCount.FirstOrDefault(x => x.PaymentInt == (int)PaymentFiskMethodType.Porudzbina);
                    if (paytn != null)
                        paymentReport.Amount = paytn.Amount;
                }

                if (fiskMethod == PaymentFiskMethodType.Kredit)
                {
                    paymentReport.Payment = "Kredit (" + paymentReport.Payment + ")";

                    var paytn = paymentCount.FirstOrDefault(x => x.PaymentInt == (int)PaymentFiskMethodType.Kredit);
                    if (paytn != null)
                        paymentReport.Amount = paytn.Amount;
                }

                if (fiskMethod == PaymentFiskMethodType.Avans)
                {
                    paymentReport.Cash = false;
                    paymentReport.Payment = "Avans (" + paymentReport.Payment + ")";

                    var paytn = paymentCount.FirstOrDefault(x => x.PaymentInt == (int)PaymentFiskMethodType.Avans);
                    if (paytn != null)
                        paymentReport.Amount = paytn.Amount;
                }

                if (fiskMethod == PaymentFiskMethodType.Bon)
                {
                    paymentReport.Cash = false;
                    paymentReport.Payment = "Vaucer (" + paymentReport.Payment + ")";
                }

                if (fiskMethod == PaymentFiskMethodType.Faktoring)
                {
                    paymentReport.Cash = false;
                    paymentReport.Payment = "Faktoring (" + paymentReport.Payment + ")";
                }

                if (fiskMethod == PaymentFiskMethodType.Drugo)
                {
                    paymentReport.Cash = false;
                    paymentReport.Payment = "Ostalo (" + paymentReport.Payment + ")";
                }

                // Omits every method whose amount is zero. A method with a negative sum is still
                // listed.
                if (paymentReport.Amount != 0)
                {
                    payment.Add(paymentReport);
                }
            }

            report.Payments = payment;

            // Stornirano == true leaves out rows where the flag is false or null.
            report.CorectiveCount = kasaFps.Where(x => x.Stornirano == true).Count();
            report.CorectiveTotal = kasaFps.Where(x => x.Stornirano == true).Sum(x => x.Iznos);
            report.CorectiveTax = kasaFps.Where(x => x.Stornirano == true).Sum(x => x.IznosPdv);

            // Receipts with no Jikr value are counted as offline.
            report.OffLineCount = kasaFps.Where(x => x.Jikr == null).Count();
            report.OffLineTotal = kasaFps.Where(x => x.Jikr == null).Sum(x => x.Iznos);
            report.OffLineTax = kasaFps.Where(x => x.Jikr == null).Sum(x => x.IznosPdv);

            // Advance invoices are picked by their fiscal invoice type, separately from the Avans
            // payment amount summed above.
            report.AvansCount = kasaFps.Where(x => x.InvoiceFiskType == InvoiceFiskType.AdvanceInvoice).Count();
            report.AvansTotal = kasaFps.Where(x => x.InvoiceFiskType == InvoiceFiskType.AdvanceInvoice).Sum(x => x.Iznos);
            report.AvansTax = kasaFps.Where(x => x.InvoiceFiskType == InvoiceFiskType.AdvanceInvoice).Sum(x => x.IznosPdv);

            return report;
        }

    }
}
