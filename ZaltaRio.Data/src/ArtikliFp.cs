/*
 * Mutable data record whose constructor fills most properties with starting values, so a newly
 * built instance is null only in Artikal, NazivArtikla, Barkod, Plu, PluVaga and Tip.
 */
namespace ZaltaRio.Data;

public class ArtikliFp
{
    public ArtikliFp()
    {
        Jm = "kom";
        Tarifa = "A";
        // Cena, Zalihe, Kategorija and Rabat are nullable but start at zero, so they become null
        // only if a caller sets them that way.
        Cena = 0m;
        Zalihe = 0m;
        Marker = true;
        SlobodnaCena = false;
        Decimale = true;
        Kategorija = 0;
        Rabat = 0m;
        UnosL = "N";
    }

    public int Sifra { get; set; }

    public string Artikal { get; set; }

    public string NazivArtikla { get; set; }
    public string Jm { get; set; }
    public string Tarifa { get; set; }
    public decimal? Cena { get; set; }
    public string Barkod { get; set; }
    public int? Plu { get; set; }
    public decimal? Zalihe { get; set; }
    public bool Marker { get; set; }
    public bool SlobodnaCena { get; set; }
    public bool Decimale { get; set; }
    public int? Kategorija { get; set; }
    public decimal? Rabat { get; set; }
    public string UnosL { get; set; }
    public int? PluVaga { get; set; }
    public short? Tip { get; set; }
}
