/*
 * Plain mutable record of one integer key and string properties, with no constructor or logic, so
 * every string starts null and nothing checks the format of any value.
 */
namespace ZaltaRio.Data;

public class Firma
{
    public int Id { get; set; }

    public string Sifra { get; set; }

    public string Naziv { get; set; }

    public string Ime { get; set; }

    public string Mesto { get; set; }

    public string Adresa { get; set; }

    public string ZiroRacun { get; set; }

    public string Telefon { get; set; }

    public string Slika { get; set; }

    public string Baza { get; set; }

    public string MaticniBroj { get; set; }

    public string RegBroj { get; set; }

    public string SifraDelatnosti { get; set; }

    public string Fax { get; set; }

    public string Pib { get; set; }

    public string SifraPoslovnice { get; set; }

    /// <summary>
    /// ZiroRacun through ZiroRacun3 and Banka through Banka3 are separate properties; nothing in
    /// this type links one to another or checks their contents.
    /// </summary>
    public string ZiroRacun1 { get; set; }

    public string ZiroRacun2 { get; set; }

    public string ZiroRacun3 { get; set; }

    public string Banka { get; set; }

    public string Banka1 { get; set; }

    public string Banka2 { get; set; }

    public string Banka3 { get; set; }

    public string Opstina { get; set; }

    public string Direktor { get; set; }

    public string PibRadnika { get; set; }

    public string Email { get; set; }
}
