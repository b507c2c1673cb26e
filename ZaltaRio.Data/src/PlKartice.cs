/*
 * A card type accepted on a POS terminal, with its partner code and commission, linked to its
 * terminal.
 */
using ZaltaRio.Data.Shared;


namespace ZaltaRio.Data
{
    public class PlKartice
    {
        public short PosTerminal { get; set; }
        public short CardId { get; set; }
        public string Naziv { get; set; }
        public string Partner { get; set; }
        public decimal? Provizija { get; set; }

        public virtual PlPosTerminali PlPosTerminali { get; set; }

        /// <summary>
        /// The defaults are terminal 1, partner "K000" and commission 3.
        /// </summary>
        public PlKartice()
        {
            PosTerminal = 1;
            Partner = "K000";
            Provizija = 3;
        }
    }
}
