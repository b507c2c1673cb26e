/*
 * Line record tied to a parent Izlaz0 through the Izlaz0 navigation property, while that parent
 * lists its lines in Izlazs.
 */
namespace ZaltaRio.Data;

public class Izlaz
{
    public int Broj { get; set; }

    public int RedBroj { get; set; }

    public int? Sifra { get; set; }

    public decimal? Kolicina { get; set; }

    public decimal? Cena { get; set; }

    public decimal? Iznos { get; set; }

    public decimal? Rabat { get; set; }

    public string Opis { get; set; }

    public int? Protokol { get; set; }

    public bool Knjizeno { get; set; }

    public bool Porez { get; set; }

    public decimal? Stopa { get; set; }

    public int? Operater { get; set; }

    public decimal? NabCena { get; set; }

    public string Tarifa { get; set; }

    public bool? OKup { get; set; }

    public virtual Izlaz0 Izlaz0 { get; set; }

    /// <summary>
    /// Keys and several numeric fields start at zero, but Kolicina, Cena and Iznos stay null, so
    /// lifted arithmetic on them yields null until they are set.
    /// </summary>
    public Izlaz()
    {
        Broj = 0;
        RedBroj = 0;
        Sifra = 0;
        Rabat = 0;
        Protokol = 0;
        Knjizeno = false;
        Porez = false;
        Stopa = 0;
        NabCena = 0;
    }
}
