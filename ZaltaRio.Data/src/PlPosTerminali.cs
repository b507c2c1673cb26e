/*
 * A POS terminal with its bank and partner, owning the card types accepted on it.
 */
using ZaltaRio.Data.Shared;
using System.Collections.Generic;


namespace ZaltaRio.Data
{
    public class PlPosTerminali
    {
        public short PosTerminal { get; set; }
        public string Banka { get; set; }
        public string Partner { get; set; }
        public bool? Aktivan { get; set; }

        public virtual ICollection<PlKartice> PlKartices { get; set; }

        public PlPosTerminali()
        {
            Aktivan = true;
            // The collection starts empty as an ObservableListSource, so it can be data-bound
            // before any card is added.
            PlKartices = new ObservableListSource<PlKartice>();
        }
    }
}
