/*
 * Enumerates the printer kinds, with Nepoznat first and so the default value.
 */
namespace ZaltaRio.FP.Pos.Define{
    public enum PrinterType
    {
        Nepoznat,
        Galeb,
        HCP_Integra,
        HCP_Best,
        HCP_Best_LC,
        Thermal
    }
}
