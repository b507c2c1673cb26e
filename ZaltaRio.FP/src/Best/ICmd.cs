/*
 * Contract for sending commands, two display lines, a deposit, PLU and receipt records to a
 * device, each reporting success as bool.
 */
using ZaltaRio.FP.Best;
namespace ZaltaRio.FP.Best
{
	public interface ICmd
	{
		bool Slanje { get; set; }
		string Greska { get; set; }
		bool Izvrsi(Cmd.KomandaHcp komanda);
		bool Displej(string  red1, string red2);
		bool Depozit(Cmd.KomandaHcp komanda, double depozit);
		string DajCmdOk();
        bool PosaljiPlu(PLU plu);
        bool PosaljiRcp(RECEIPT rcp);
    }
}
