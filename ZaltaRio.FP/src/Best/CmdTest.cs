/*
 * Implements ICmd without any device or file access. Every send method returns true, DajCmdOk
 * returns the text "OK" rather than a path, and Slanje and Greska are plain stored properties.
 */
namespace ZaltaRio.FP.Best
{
    public class CmdTest : ICmd
    {
        public bool Slanje { get; set; }

        public string Greska { get; set; }

        public bool Izvrsi(Cmd.KomandaHcp komanda)
        {
            return true;
        }

        public bool Displej(string red1, string red2)
        {
            return true;
        }

        public bool Depozit(Cmd.KomandaHcp komanda, double depozit)
        {
            return true;
        }

        public string DajCmdOk()
        {
            return "OK";
        }

        public bool PosaljiPlu(PLU plu)
        {
            return true;
        }

        public bool PosaljiRcp(RECEIPT rcp)
        {
            return true;
        }
    }
}
