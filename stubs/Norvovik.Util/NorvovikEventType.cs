// Stand-in for the maker's Norvovik.Util.NorvovikEventType (not available): the kinds of entry in a NorvovikEventLog.
namespace Norvovik.Util
{
    public enum NorvovikEventType
    {
        Information,
        Warning,
        Error
    }
}
