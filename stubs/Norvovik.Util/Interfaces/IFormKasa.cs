// Stand-in for the maker's Interfaces.IFormKasa (not available): the register screen's marker; no member of it is called.
namespace Interfaces
{
    public interface IFormKasa
    {
    }
}
