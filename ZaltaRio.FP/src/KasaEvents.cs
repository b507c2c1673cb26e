/*
 * Declares the two event delegate shapes and the action enums that describe what a register or
 * block event reports.
 */
namespace ZaltaRio.FP
{
	public delegate void KasaEventHandler(object sender, KasaCancelEventArgs e);
    public delegate void KasaBlokEventHandler(object sender, KasaBlokCancelEventArgs e);
	
	public enum KasaAction { None, Poruka, PortOtvoren, PortZatvoren, StatusLos, ArtikalNePostoji, SintaxError, Error };

    public enum KasaBlokAkcija { None, Zavrsen, StornoRacuna, Greska }
}
