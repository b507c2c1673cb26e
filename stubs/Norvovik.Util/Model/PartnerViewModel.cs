// Stand-in for the maker's Norvovik.Model.PartnerViewModel (not available): the customer fields the
// new-customer form edits.
namespace Norvovik.Model
{
    public class PartnerViewModel
    {
        public string Partner { get; set; }
        public string Pib { get; set; }
        public string NazivFirme { get; set; }
        public string Mesto { get; set; }
        public string Ulica { get; set; }
    }
}
