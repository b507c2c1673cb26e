// Stand-in for the maker's Interfaces.IFormBase (not available): a screen's marker; no member of it is called.
namespace Interfaces
{
    public interface IFormBase
    {
    }
}
