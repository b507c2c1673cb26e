namespace ZaltaRio.FP
{
    /// <summary>
    /// Klasa koja referencira dijagnosticke informacije iz kase
    /// </summary>
    public class DiagInform
    {
        /// <summary>
        /// Izracunati Cyc
        /// </summary>
        public string Calc
        {
            get;
            set;
        }
        /// <summary>
        /// Verzija softvera kase
        /// </summary>
        public string FwRev
        {
            get;
            set;
        }
        /// <summary>
        /// Izracunati Chksum
        /// </summary>
        public string Chk
        {
            get;
            set;
        }

        /// <summary>
        /// Stored as a string like every other value here; nothing in this class parses or checks
        /// the text it holds.
        /// </summary>
        public string Switches
        {
            get;
            set;
        }
        /// <summary>
        /// Država firme koja koristi softver kase
        /// </summary>
        public string Country
        {
            get;
            set;
        }
        /// <summary>
        /// 8bite Serial Number kase
        /// </summary>
        public string SerialNumber
        {
            get;
            set;
        }
        /// <summary>
        /// FiscMem
        /// </summary>
        public string FiscalMode
        {
            get;
            set;
        }
    }
}
