/*
 * Holds process-wide settings such as connection strings, the current operator and the register as
 * static properties with public setters, so every caller shares one set of values that persist
 * until code overwrites them.
 */
namespace ZaltaRio.DataAccess
{
    public static class OpcijeDataLib
    {
        public static string KasaBroj { get; set; }
        public static string Konekcija { get; set; }
        public static string KonekcijaCE { get; set; }
        public static string Objekat { get; set; }
        public static string Operater { get; set; }
        public static string OperaterName { get; set; }
        public static string OperaterPass { get; set; }
        public static string OperaterCode { get; set; }
        public static int PromenaDefault { get; set; }
        public static bool SqlCe { get; set; }
        public static short Zakljucenje { get; set; }
    }
}
