/*
 * Plain data holder with four string properties and no behavior.
 */
namespace ZaltaRio.Data;

public class Art3X
{
    public string Id { get; set; }
    public string BarCode { get; set; }
    public string PluNaziv { get; set; }
    public string IdDrugi { get; set; }
}
