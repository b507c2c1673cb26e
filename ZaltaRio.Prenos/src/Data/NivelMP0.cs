using System;
using System.Collections.Generic;

namespace ZaltaRio.Prenos.Data
{
    /// <summary>Retail price levelling header (table NivelMP0).</summary>
    public partial class NivelMP0
    {
        public NivelMP0()
        {
            NivelMP = new HashSet<NivelMP>();
        }

        public int Broj { get; set; }
        public virtual ICollection<NivelMP> NivelMP { get; set; }
    }
}
