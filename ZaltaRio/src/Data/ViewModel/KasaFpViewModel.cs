/*
 * Holds the receipt the register screen edits and converts it to and from the KasaFp entity.
 * FromKasaFp builds the view model with its lines in RedBroj order. The screen then changes lines
 * in the bound Stavke list, and GetZbir refreshes the computed total. ToKasaFp copies the header
 * and lines back into a new KasaFp.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Fiskalizacija.Models;

namespace ZaltaRio.Data.ViewModel
{
    /// <summary>
    /// The receipt the register screen works on: the KasaFP header with its lines as
    /// KasaFpStavkaViewModel, in a list the receipt grid is bound to.
    /// </summary>
    public class KasaFpViewModel : INotifyPropertyChanged
    {
        public int Broj { get; set; }
        public string Kasa { get; set; }
        public string Objekat { get; set; }
        public short? Operater { get; set; }
        public string OperaterCode { get; set; }
        public int? Placanje { get; set; }
        public int? Promena { get; set; }
        public bool? Zamena { get; set; }
        public InvoiceFiskType InvoiceFiskType { get; set; }
        public string BusinessUnitCode { get; set; }
        public string TcrCode { get; set; }
        public DateTime? Datum { get; set; }
        public DateTime? DatumFiskal { get; set; }
        public DateTime? Valuta { get; set; }
        public string Ikof { get; set; }
        public string Dokument { get; set; }
        public string Partner { get; set; }
        public string PartnerPopust { get; set; }
        public decimal? PopustNaRacun { get; set; }
        public decimal? Kredit { get; set; }
        public decimal? Avans { get; set; }
        public short? BrojRata { get; set; }

        private BindingList<KasaFpStavkaViewModel> _stavke = new();

        public BindingList<KasaFpStavkaViewModel> Stavke
        {
            get { return _stavke; }
            set
            {
                _stavke = value;
                // Only this setter and GetZbir raise PropertyChanged. The other header properties
                // are plain auto-properties, so a binding does not see their changes.
                OnPropertyChanged();
            }
        }

        /// <summary>Sum of the lines, rounded to 2 places as KasaFp.Ukupno.</summary>
        public decimal Ukupno => Math.Round(Stavke.Sum(s => s.Iznos), 2);

        /// <summary>
        /// Ukupno is computed rather than stored, so nothing reports its change; a caller uses
        /// GetZbir after editing lines to notify bindings and get the value. Math.Round sends a
        /// midpoint to the even digit, so lines summing to 2.345 give 2.34.
        /// </summary>
        public decimal GetZbir()
        {
            decimal ukupno = Ukupno;
            OnPropertyChanged(nameof(Ukupno));
            return ukupno;
        }

        /// <summary>
        /// Copies each header field one to one and converts the lines in list order, so the entity
        /// gets the lines in the order the grid shows them.
        /// </summary>
        public static KasaFp ToKasaFp(KasaFpViewModel vm)
        {
            var k = new KasaFp
            {
                Broj = vm.Broj,
                Kasa = vm.Kasa,
                Objekat = vm.Objekat,
                Operater = vm.Operater,
                OperaterCode = vm.OperaterCode,
                Placanje = vm.Placanje,
                Promena = vm.Promena,
                Zamena = vm.Zamena,
                InvoiceFiskType = vm.InvoiceFiskType,
                BusinessUnitCode = vm.BusinessUnitCode,
                TcrCode = vm.TcrCode,
                Datum = vm.Datum,
                DatumFiskal = vm.DatumFiskal,
                Valuta = vm.Valuta,
                Ikof = vm.Ikof,
                Dokument = vm.Dokument,
                Partner = vm.Partner,
                PartnerPopust = vm.PartnerPopust,
                PopustNaRacun = vm.PopustNaRacun,
                Kredit = vm.Kredit,
                Avans = vm.Avans,
                BrojRata = vm.BrojRata
            };
            foreach (var st in vm.Stavke)
            {
                k.KasaFpSts.Add(KasaFpStavkaViewModel.ToKasaFpSt(st));
            }
            return k;
        }

        /// <summary>
        /// Lines are sorted by RedBroj whatever order the collection holds. The BindingList wraps a
        /// new list, so adding to or removing from Stavke leaves k.KasaFpSts untouched.
        /// </summary>
        public static KasaFpViewModel FromKasaFp(KasaFp k)
        {
            return new KasaFpViewModel
            {
                Broj = k.Broj,
                Kasa = k.Kasa,
                Objekat = k.Objekat,
                Operater = k.Operater,
                OperaterCode = k.OperaterCode,
                Placanje = k.Placanje,
                Promena = k.Promena,
                Zamena = k.Zamena,
                InvoiceFiskType = k.InvoiceFiskType,
                BusinessUnitCode = k.BusinessUnitCode,
                TcrCode = k.TcrCode,
                Datum = k.Datum,
                DatumFiskal = k.DatumFiskal,
                Valuta = k.Valuta,
                Ikof = k.Ikof,
                Dokument = k.Dokument,
                Partner = k.Partner,
                PartnerPopust = k.PartnerPopust,
                PopustNaRacun = k.PopustNaRacun,
                Kredit = k.Kredit,
                Avans = k.Avans,
                BrojRata = k.BrojRata,
                Stavke = new BindingList<KasaFpStavkaViewModel>(k.KasaFpSts.OrderBy(s => s.RedBroj).Select(KasaFpStavkaViewModel.FromKasaFpSt).ToList())
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling member's name, so the Stavke setter reports
        /// "Stavke" without spelling it out.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call does nothing when no handler is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
