/*
 * Builds a Z-report for one object and register over the half-open range from fromDate up to, but
 * not including, toDate. Sales, tax and payment totals come from the KasaFps invoices. The
 * per-rate tax lines and the discount totals come from the Zakljucenja closing rows. Payment
 * columns are summed into basic totals, and those totals are then placed onto the fiscal
 * payment-method list by their PaymentInt value. Counts and sums for storno, offline and advance
 * invoices are added last.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using ZaltaRio.Data;
using Fiskalizacija.Models;

namespace ZaltaRio.DataAccess
{
    using ZaltaRio.EscPos.DataModel;

    /// <summary>
    /// Unit of work koji je veca od repositotija
    /// </summary>
    public partial class KasaUow : IKasaUow
    {
        /// <summary>
        /// Ostali metodi
        /// </summary>
        public ZReport GetReportFromZakljucenja(DateTime fromDate, DateTime toDate, string objekat, string kasa)
        {
            CheckConnection();

            // Both queries are deferred. The Datum filter includes fromDate and excludes toDate,
            // so to cover a whole day the caller passes the next midnight as toDate.
            var closeInvoices = _context.Zakljucenjas
                .Where(x=>x.Objekat == objekat && x.Kasa == kasa && x.Datum >= fromDate && x.Datum < toDate);

            // This query is only composed here. Every later Sum, Count or foreach on it sends its
            // own database query.
            var invoices = _context.KasaFps.AsNoTracking()
                .Where(x => x.Objekat == objekat && x.Kasa == kasa && x.Datum >= fromDate && x.Datum < toDate);
           


            ZReport zReport = new ZReport();
            // Sum over nullable columns gives null when no invoice matches; an empty range then
            // reports zero.
            zReport.TotalSales = invoices.Sum(x => x.Iznos).GetValueOrDefault();
            zReport.Tax = invoices.Sum(x => x.IznosPdv).GetValueOrDefault();
            // Net sales are gross minus tax. For example, 121.00 total with 21.00 tax gives
            // 100.00.
            zReport.TotalNetSales = zReport.TotalSales - zReport.Tax;


          

            // All matching Zakljucenja rows are summed per calendar year and only the first group
            // is kept. A range that crosses a year boundary therefore reports one year's rate and
            // discount totals only. When no rows match, every total is zero.
            var taxGrups = closeInvoices.GroupBy(x => new { Godina = x.Datum.Year }).Select(x => new
            {
                Broj = x.Key.Godina,
                TaxA = (decimal)x.Sum(y => y.TaxA),
                TaxB = (decimal)x.Sum(y => y.TaxB),
                TaxC = (decimal)x.Sum(y => y.TaxC),
                TaxD = (decimal)x.Sum(y => y.TaxD),
                TaxE = (decimal)x.Sum(y => y.TaxE),
                Popusti = (decimal)x.Sum(y => y.Popusti),
                BrPopusta = (decimal)x.Sum(y => y.BrPopusta),
                Total = (decimal)x.Sum(y => y.Total),
            }).ToList().FirstOrDefault() ?? new { Broj = 0, TaxA = 0m, TaxB = 0m, TaxC = 0m, TaxD = 0m, TaxE = 0m, Popusti = 0m, BrPopusta = 0m, Total = 0m };

            List<TaxReport> reports = new List<TaxReport>();

                // Rate A is added even when its total is zero. Rates B to E are added only when
                // their total is non-zero, so the report always has at least one tax line.
                reports.Add(new TaxReport()
                {
                    Total = taxGrups.TaxA,
                    TaxName = "A",
                    TaxRate = 21.0m
                }) ;

            if (taxGrups.TaxB != decimal.Zero)
            {
                reports.Add(new TaxReport()
                {
                    Total = taxGrups.TaxB,
                    TaxName = "B",
                    TaxRate = 7.0m
                });
            }

            if (taxGrups.TaxC != decimal.Zero)
            {
                reports.Add(new TaxReport()
                {
                    Total = taxGrups.TaxC,
                    TaxName = "C",
                    TaxRate = 0.0m
                });
            }

            if (taxGrups.TaxD != decimal.Zero)
            {
                reports.Add(new TaxReport()
                {
                    Total = taxGrups.TaxD,
                    TaxName = "D",
                    TaxRate = 0.0m
                });
            }

            if (taxGrups.TaxE != decimal.Zero)
            {
                reports.Add(new TaxReport()
                {
                    Total = taxGrups.TaxE,
                    TaxName = "E",
                    TaxRate = 0.0m
                });
            }

            // Sorting puts A (21) before B (7) and then the zero-rate lines. OrderByDescending is
            // stable, so C, D and E keep the order they were added in.
            zReport.TaxReport = reports.OrderByDescending(x => x.TaxRate).ToList();

            foreach(var tax in zReport.TaxReport)
            {
                // Total is a gross amount that already contains tax, so tax is Total × (1 − 1/(1 +
                // rate/100)). For example, 100 at 21% gives 100 − 82.6446 = 17.3554, which is
                // 17.36 after rounding. Zero-rate lines get zero tax.
                tax.TaxAmount = decimal.Round( tax.Total * (1-((decimal)1 / (1+tax.TaxRate/new decimal(100)))),4)+0.0000m;
                // Total and tax are rounded to two places before the base is taken, so TaxBase +
                // TaxAmount equals the printed Total exactly. For example, 100.00 − 17.36 gives
                // 82.64.
                tax.Total = decimal.Round(tax.Total, 2);
                tax.TaxAmount= decimal.Round(tax.TaxAmount, 2);
                tax.TaxBase = decimal.Round(tax.Total-tax.TaxAmount, 2);
            }

            // zReport.TaxReport is a separate list made by ToList, so clearing this list does not
            // empty the report. The TaxReport objects were already updated in place by the loop
            // above.
            reports.Clear();

            zReport.DiscountReport = new DiscountReport()
            {
                Quantity = taxGrups.BrPopusta,
                Total = taxGrups.Popusti
            };


            // These running totals stay zero when no invoice matches, and the payment lines for
            // them are then omitted.
            decimal gotovina = 0;
            decimal kartica = 0;
            decimal racun = 0;
            decimal kredit = 0;
            decimal isplata = 0;
            decimal avans = 0;

            // The projection reads only the payment columns and the Placanje type in one query.
            // Promena is selected but not added to any total.
            foreach (var item in invoices.Select(x => new { Gotovina = x.Gotovina, Kartica = x.Kartica, Racun = x.Racun, Kredit = x.Kredit, Placanje=x.Placanje, Promena = x.Promena, Avans = x.Avans }))
            {
                // Porudzba invoices count only their cash column as a payout. They are left out of
                // every other payment total, so sales totals do not include them.
                if (item.Placanje==(int)PlacanjeKasa.Porudzba)
                {
                    isplata += item.Gotovina.GetValueOrDefault();
                    continue;
                }

                // A null payment column counts as zero.
                gotovina += item.Gotovina.GetValueOrDefault();
                kartica += item.Kartica.GetValueOrDefault();
                racun += item.Racun.GetValueOrDefault();
                kredit += item.Kredit.GetValueOrDefault();
                avans+=item.Avans.GetValueOrDefault();
            }



            // The fiscal loop below finds these entries only by PaymentInt. Changing what
            // PlacanjeToPaymentType returns changes which amount lands on which fiscal line. Only
            // Amount is carried over; Payment and Cash are set again below.
            var basicreport = new List<PaymentReport>()
            {
                new PaymentReport(){Payment=PlacanjeKasa.Gotovina.ToPaymentType().ToString(), Amount= gotovina,Cash=true, PaymentInt=PlacanjeKasa.Gotovina.PlacanjeToPaymentType() },
                new PaymentReport(){Payment=PlacanjeKasa.Kartica.ToPaymentType().ToString(), Amount= kartica,Cash=true, PaymentInt=PlacanjeKasa.Kartica.PlacanjeToPaymentType() },
                new PaymentReport(){Payment=PlacanjeKasa.Racun.ToPaymentType().ToString(), Amount= racun, Cash=false, PaymentInt=PlacanjeKasa.Racun.PlacanjeToPaymentType()},
                new PaymentReport(){Payment=PlacanjeKasa.BusinessCard.ToPaymentType().ToString(), Amount = kredit, Cash = false, PaymentInt=PlacanjeKasa.BusinessCard.PlacanjeToPaymentType() },
                new PaymentReport(){Payment=PlacanjeKasa.Porudzba.ToPaymentType().ToString(), Amount = isplata, Cash = true, PaymentInt=PlacanjeKasa.Porudzba.PlacanjeToPaymentType() },
                 new PaymentReport(){Payment=PlacanjeKasa.Avans.ToPaymentType().ToString(), Amount = avans, Cash = false, PaymentInt=PlacanjeKasa.Avans.PlacanjeToPaymentType() }
            };


           var payments = new List<PaymentReport>();

            // Walks fiscal payment methods 0 to 10 and builds one candidate line for each. The
            // label is a local name followed by the enum name in parentheses.
            for (int i = 0; i < 11; i++)
            {
                var payType = (PaymentFiskMethodType)i;
                var report = new PaymentReport() { Amount = 0, Payment = payType.ToString(), PaymentInt= i };

                if (payType == PaymentFiskMethodType.Gotovina)
                {
                    report.Payment = "Gotovina (" + report.Payment + ")";

                    // Each lookup takes the first basicreport entry with that PaymentInt. When
                    // none matches, the line keeps Amount 0.
                    var basic = basicreport.FirstOrDefault(x => x.PaymentInt == 0);

                    report.Cash = true;

                    if (basic!=null)
                    report.Amount = basic.Amount;
                    
                }

                if (payType == PaymentFiskMethodType.PlatnaKarticaKesh)
                {
                    report.Payment = "Kartica (" + report.Payment + ")";
                    report.Cash=true;
                    var basic = basicreport.FirstOrDefault(x => x.PaymentInt == 1);

                    if (basic != null)
                        report.Amount = basic.Amount;
                }

                // This method and the Biznis k., Vaucer, Faktoring and Ostalo methods get a label
                // and a Cash flag but no amount. They always stay at zero and are dropped by the
                // check at the end of the loop.
                if (payType == PaymentFiskMethodType.OstaleGotovinskeTransakcije)
                {
                    report.Cash = true;
                    report.Payment = "Ostala gotovina (" + report.Payment + ")";                   
                }

                if (payType == PaymentFiskMethodType.UgovorBoraveku)
                {
                    report.Cash = false;
                    report.Payment = "Biznis k. (" + report.Payment + ")";
                }

                if (payType == PaymentFiskMethodType.OstaliBeskontaniInstrumenti)
                {
                    report.Payment = "Faktura (" + report.Payment + ")";
                    var basic = basicreport.FirstOrDefault(x => x.PaymentInt == 7);

                    if (basic != null)
                        report.Amount = basic.Amount;
                }

                if (payType == PaymentFiskMethodType.Porudzbina)
                {
                    report.Payment = "Porudzba (" + report.Payment + ")";
                    var basic = basicreport.FirstOrDefault(x => x.PaymentInt == 5);

                    if (basic != null)
                        report.Amount = basic.Amount;
                }

                // The Kredit line takes its amount from whichever basic entry has PaymentInt 4.
                if (payType == PaymentFiskMethodType.Poravnanje)
                {
                    report.Payment = "Kredit (" + report.Payment + ")";
                    var basic = basicreport.FirstOrDefault(x => x.PaymentInt == 4);

                    if (basic != null)
                        report.Amount = basic.Amount;
                }
                if (payType == PaymentFiskMethodType.Avans)
                {
                    report.Payment = "Avans (" + report.Payment + ")";
                    report.Cash = false;
                    var basic = basicreport.FirstOrDefault(x => x.PaymentInt == 6);

                    if (basic != null)
                        report.Amount = basic.Amount;
                }

                if (payType == PaymentFiskMethodType.Vaucer)
                {
                    report.Cash = false;
                    report.Payment = "Vaucer (" + report.Payment + ")";
                }

                if (payType == PaymentFiskMethodType.Faktoring)
                {
                    report.Cash = false;
                    report.Payment = "Faktoring (" + report.Payment + ")";
                }

                if (payType == PaymentFiskMethodType.OstaloBeskontano)
                {
                    report.Cash = false;
                    report.Payment = "Ostalo (" + report.Payment + ")";
                }

                

                // Only lines with a non-zero amount reach the report. Negative amounts are kept.
                if (report.Amount != decimal.Zero)
                    payments.Add(report);
                

            }


            zReport.Payments = payments;

            // Each of these counts and sums queries the invoices again with its own filter. Unlike
            // TotalSales, the sums are not defaulted, so a range with no matching invoice returns
            // a null sum.
            zReport.CorectiveCount = invoices.Where(x => x.Stornirano == true).Count();
            zReport.CorectiveTotal = invoices.Where(x => x.Stornirano == true).Sum(x => x.Iznos);
            zReport.CorectiveTax = invoices.Where(x => x.Stornirano == true).Sum(x => x.IznosPdv);

            // An invoice with no Jikr value is counted as offline.
            zReport.OffLineCount = invoices.Where(x => x.Jikr == null).Count();
            zReport.OffLineTotal = invoices.Where(x => x.Jikr == null).Sum(x => x.Iznos);
            zReport.OffLineTax = invoices.Where(x => x.Jikr == null).Sum(x => x.IznosPdv);

            // Both sides are cast to int because the entity's enum type and InvoiceFiskType are
            // compared by their numeric value.
            zReport.AvansCount = invoices.Where(x => (int)x.InvoiceFiskType == (int)InvoiceFiskType.AdvanceInvoice).Count();
            zReport.AvansTotal = invoices.Where(x => (int)x.InvoiceFiskType == (int)InvoiceFiskType.AdvanceInvoice).Sum(x => x.Iznos);
            zReport.AvansTax = invoices.Where(x => (int)x.InvoiceFiskType == (int)InvoiceFiskType.AdvanceInvoice).Sum(x => x.IznosPdv);

            return zReport;
        }
    }
}
