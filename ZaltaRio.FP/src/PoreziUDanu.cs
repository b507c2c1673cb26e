/*
 * Pairs a double Zrate with a Porez that the constructor creates, so Porez starts non-null.
 */
namespace ZaltaRio.FP
{
    public class PoreziUDanu
    {
        public PoreziUDanu()
        {
            this.Porez = new Porez();
        }

        public double Zrate { get; set; }

        public Porez Porez { get; set; }
    }
}
