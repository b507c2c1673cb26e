/*
 * Process-wide static settings for the fiscal printer layer: till and object numbers, operator
 * identity, password and level, closure number, printer type, names and baud rates for three
 * serial ports, Best journal timeouts, an offline flag and the DLL folder. Every value sits in a
 * static field with a default and is exposed through a static property, so all code in the process
 * reads and changes one shared copy, with no locking. OperaterDefaultInt and PutanjaDlla are the
 * only members that compute anything; the rest get or set a stored value.
 */
namespace ZaltaRio.FP
{
    using log4net;
    using System;
    using System.Reflection;

    public static class Opcije
    {
        private static string _kasaBroj = "001";
        private static string _objekat = "1";
        private static string _operaterDefault = "002";
        private static string _operater = "000";
        private static string _operaterPass = "0000";
        private static string _operaterName = "Kasir 1";
        private static NivoOperateraEnum _operaterNivo = NivoOperateraEnum.Kasir;
        private static short _zakljucenje = 0;
        /// <summary>
        /// The default printer type is FiskalniServis, for which StopePoreza.Stopa creates a
        /// KasaTest when it has to read tax rates.
        /// </summary>
        private static TipFpEnum _tipFp = TipFpEnum.FiskalniServis;

        private static string _PortName = "COM2";
        private static int _BoudRate = 19200;
        private static string _CRPortName = "COM4";
        private static int _CRBoudRate = 9600;
        /// <summary>
        /// Defaults to the same COM2 as PortName.
        /// </summary>
        private static string _BarkodPortName = "COM2";
        private static int _BarkodBoudRate = 9600;
        private static bool kolicinaUDrugiRed = false;
        private static bool _otvoriArtikalKodUnosaStavkeBest = false;
        private static int _bestJurnalReadTimeOut = 30;
        private static int _bestJurnalDeleteTimeOut = 10;

        /// <summary>
        /// Starts null and is filled on the first read of PutanjaDlla, then kept for later reads.
        /// </summary>
        private static string _putanjaDlla;

        /// <summary>
        /// log4net logger named after the Opcije type.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Members carry implicit values None 0, Kasir 1, Menadzer 2 and Admin 3.
        /// </summary>
        public enum NivoOperateraEnum
        {
            None,
            Kasir,
            Menadzer,
            Admin
        }

        public static string KasaBroj
        {
            get => _kasaBroj;
            set => _kasaBroj = value;
        }

        public static string Objekat
        {
            get => _objekat;
            set => _objekat = value;
        }

        public static string Operater
        {
            get => _operater;
            set => _operater = value;
        }

        public static string OperaterDefault
        {
            get => _operaterDefault;
            set => _operaterDefault = value;
        }

        /// <summary>
        /// Returns the default operator as a number: the stored "002" gives 2, and text that does
        /// not parse (null, empty or non-digits) also gives 2.
        /// </summary>
        public static int OperaterDefaultInt
        {
            get
            {
                int operaterDefault = 2;
                // On failure TryParse sets the out value to 0 and overwrites the initial 2, so the
                // else branch has to return 2 explicitly.
                if (int.TryParse(_operaterDefault, out operaterDefault))
                {
                    return operaterDefault;
                }
                else
                {
                    return 2;
                }
            }
        }

        public static string OperaterPass
        {
            get => _operaterPass;
            set => _operaterPass = value;
        }

        public static string OperaterName
        {
            get => _operaterName;
            set => _operaterName = value;
        }

        public static NivoOperateraEnum OperaterNivo
        {
            get => _operaterNivo;
            set => _operaterNivo = value;
        }

        public static short Zakljucenje
        {
            get => _zakljucenje;
            set => _zakljucenje = value;
        }

        /// <summary>
        /// Members have explicit values 1 to 5, so no member has value 0, which is the value of an
        /// uninitialised TipFpEnum.
        /// </summary>
        public enum TipFpEnum
        {
            Fp550 = 1,
            Fp1000 = 2,
            Best = 3,
            FiskalniServis = 4,
            Test = 5
        }

        public static string PortName
        {
            get => _PortName;
            set => _PortName = value;
        }

        public static int BoudRate
        {
            get => _BoudRate;
            set => _BoudRate = value;
        }

        public static string CRPortName
        {
            get => _CRPortName;
            set => _CRPortName = value;
        }

        public static int CRBoudRate
        {
            get => _CRBoudRate;
            set => _CRBoudRate = value;
        }

        public static string BarkodPortName
        {
            get => _BarkodPortName;
            set => _BarkodPortName = value;
        }

        public static int BarkodBoudRate
        {
            get => _BarkodBoudRate;
            set => _BarkodBoudRate = value;
        }

        public static bool KolicinaUDrugiRed
        {
            get => kolicinaUDrugiRed;
            set => kolicinaUDrugiRed = value;
        }

        public static TipFpEnum TipFp
        {
            get => _tipFp;
            set => _tipFp = value;
        }

        public static bool OtvoriArtikalKodUnosaStavkeBest
        {
            get => _otvoriArtikalKodUnosaStavkeBest;
            set => _otvoriArtikalKodUnosaStavkeBest = value;
        }

        public static int BestJurnalReadTimeOut { get => _bestJurnalReadTimeOut; set => _bestJurnalReadTimeOut = value; }
        public static int BestJurnalDeleteTimeOut {
            get => _bestJurnalDeleteTimeOut;
            set => _bestJurnalDeleteTimeOut = value;
        }
        /// <summary>
        /// Has no setter, so the folder can only come from the assembly location.
        /// </summary>
        public static string PutanjaDlla {
            get {
                if(string.IsNullOrEmpty(_putanjaDlla))
                {
                    // CodeBase is a file URI; Uri.LocalPath turns it into a local file path, and
                    // GetDirectoryName strips the file name to leave the folder of the assembly
                    // that contains Opcije.
                    _putanjaDlla = System.IO.Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
                }
                return _putanjaDlla;
            }
            
        }

        /// <summary>
        /// Auto-property that starts false.
        /// </summary>
        public static bool OffLineMod { get; set; }
    }
}
