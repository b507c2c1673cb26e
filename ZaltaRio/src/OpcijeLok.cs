using System;
using System.Configuration;
using Norvovik.Util;
using ZaltaRio.DataAccess;
using ZaltaRio.FP;

namespace ZaltaRio
{
    /// <summary>
    /// The register's settings: ProcitajOpcije reads the program's config into the static options the
    /// data, printer and transfer code read.
    /// </summary>
    public static class OpcijeLok
    {
        /// <summary>The shop database; the same connection for the data layer and the maker's helpers.</summary>
        public static string Konekcija
        {
            get { return OpcijeDataLib.Konekcija; }
            set { OpcijeDataLib.Konekcija = NorvovikKonekcija.ConString = value; }
        }

        public static void ProcitajOpcije()
        {
            var s = Properties.Settings.Default;
            Konekcija = ConfigurationManager.ConnectionStrings["KasaDb"]?.ConnectionString ?? Konekcija;
            OpcijeDataLib.KasaBroj = KasaUow.Kasa = Opcije.KasaBroj = s.Kasa;
            OpcijeDataLib.Objekat = KasaUow.Objekat = Opcije.Objekat = s.Objekat;
            OpcijeDataLib.Operater = Opcije.Operater = s.Operater;
            OpcijeDataLib.OperaterCode = s.OperaterCode;
            OpcijeDataLib.OperaterName = Opcije.OperaterName = s.OperaterName;
            Opcije.TipFp = (Opcije.TipFpEnum)Enum.Parse(typeof(Opcije.TipFpEnum), s.TipFp);
            Opcije.PortName = s.PortName;
            Opcije.BoudRate = s.BoudRate;
        }
    }
}
