/*
 * Maps a numeric partner Tip to its name.
 */
namespace ZaltaRio.Data
{
    public class PartneriTipovi
    {
        public int Tip { get; set; }
        public string TipPartnera { get; set; }
    }
}
