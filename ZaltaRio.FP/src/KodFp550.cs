/*
 * Lists the command codes for the register, each stored as one byte, and serves as the cmd
 * argument of IKasa.KomandaFP.
 */
namespace ZaltaRio.FP
{
	/// <summary>
	/// The byte base keeps every value within 0 to 255, so a member converts to a single byte with
	/// a cast; the values are not contiguous, so codes cannot be computed by adding to a member.
	/// </summary>
	public enum KodFp550 : byte
	{
		/// <summary>
		/// None is zero, the enum's default, so an unassigned KodFp550 field reads as None rather
		/// than as a real command.
		/// </summary>
		None = 0,
		BrisiDisplej = 0x21,
		DispDole = 0x23,
		OtvoriNefiskalni = 0x26,
		ZatvNefisk = 0x27,
		StampaSlobodnogTeksta = 0x2A,
		PostaviHederFuter = 0x2B,
		PomeriPapir = 0x2C,
		SeciPapir = 0x2D,
		DispGore = 0x2F,
		OtvoriRacun = 0x30,
		Porstope = 0x32,
		MedjuZbir = 0x33,
		Prodaja = 0x34,
		Placanje = 0x35,
		StampaSlobodnogFiskalnogTeksta = 0x36,
		ZatvoriRacun = 0x38,
		StornoRacuna = 0x39,
		ProdajaBezDispl = 0x3A,
		ZadajVreme = 0x3D,
		Uzmivreme = 0x3E,
		DispVreme = 0x3F,
		Zadnjidnevni = 0x40,
		PoreziuDanu = 0x41,
		NaplateUdanu = 0x43,
		JosDnevnih = 0x44,
		DnevniIzvestaj = 0x45,
		UplataIsplata = 0x46,
		StampajDiajgnostiku = 0x47,
		KrajFiskalizacije = 0x48,
		ProdajaPoBrojuDetaljni = 0x49,
		UzmiStatus = 0x4A,
		StatFiskTrans = 0x4C,
		ProdajaPoDatumuZbirni = 0x4F,
		Uzbuna = 0x50,
		MesecniIzvestaj = 0x51,
		SetujDecimale = 0x53,
		Diaginform = 0x5A,
		ProdajaPoDatumuDetaljni = 0x5E,
		ProdajaPoBrojuZbirni = 0x5F,
		PostaviPorezStope = 0x60,
		TrenPorez = 0x61,
		PibZadaj = 0x62,
		PibUzmi = 0x63,
		DispCeo = 0x64,
		PromeniLozinku = 0x65,
		PostaviOperatera = 0x66,
		TekuciIsecak = 0x67,
		NulirajOperatera = 0x68,
		IzvestajKasira = 0x69,
		OtvaranjeLadice = 0x6A,
		Artikli = 0x6B,
		Izvestaj108 = 0x6C,
		Duplikat = 0x6D,
		PareUDanu = 0x6E,
		IspisSvihArtikala = 0x6F,
		PodaciZaKasira = 0x70,
		ZadnjiDokument = 0x71,
		InfoOZakljucenju = 0x72,
        Jurnal = 0x77
	}
}
