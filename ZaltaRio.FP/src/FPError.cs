/*
 * Error type for the fiscal printer layer that can carry a numeric error code and the command code
 * it failed on. ToString puts the command name in front of the base error text when a command code
 * is set.
 */
using System;
using System.Text;

namespace ZaltaRio.FP
{
    public class FPError : Norvovik.Util.NorvovikError
    {
        private KodFp550 _KodKomande;
        private int _KodGreske;
        public int KodGreske
        {
            get { return _KodGreske; }
            set { _KodGreske = value; }
        }

        public KodFp550 KodKomande
        {
            get { return _KodKomande; }
            set { _KodKomande = value; }
        }

        public FPError(Exception ex):base(ex) 
        {
        }

        public FPError(Exception ex, string strOpis)
            : base(ex, strOpis)
        {
        }

        public FPError(string sOpisGreske) : base(sOpisGreske)
        {
        }

        public FPError(string sOpisGreske, int kodGreske)
            : base(sOpisGreske) 
        {
            // Only this constructor sets the error code, and the other constructors leave it at 0.
            _KodGreske = kodGreske;
        }

        public FPError(Exception ex, KodFp550 kodKomande, string strOpis)
            : base(ex, strOpis)
        {
            _KodKomande = kodKomande;
            // Copies the command's name into the inherited CommandText as well.
            CommandText = kodKomande.ToString();
        }

        public override string ToString()
        {
            string greska = base.ToString();
            StringBuilder sb = new StringBuilder();
            // A zero command code counts as unset, so only the three-argument constructor can
            // produce the prefix; otherwise the result is just the base text.
            if (KodKomande!=0)
            {
                sb.Append("FP Greška Cmd: ");
                sb.Append(KodKomande.ToString());
                sb.Append(": ");
            }
            sb.Append(greska);
            return  sb.ToString(); 
        }
    }
}
