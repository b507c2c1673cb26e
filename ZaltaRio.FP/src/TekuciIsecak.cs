/*
 * Holds three strings for the current receipt and a Porez that the constructor creates, so Porez
 * starts non-null.
 */
namespace ZaltaRio.FP
{
    public class TekuciIsecak
    {
        public TekuciIsecak()
        {
            this.Porez = new Porez();
        }

        public string CanVd { get; set; }

        public Porez Porez { get; set; }

        public string Inv { get; set; }

        public string InvNmb { get; set; }
    }
}
