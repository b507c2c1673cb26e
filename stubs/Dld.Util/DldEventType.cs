// Stand-in for the maker's Dld.Util.DldEventType (not available): the kinds of entry in a DldEventLog.
namespace Dld.Util
{
    public enum DldEventType
    {
        InformationEvent,
        WarningEvent,
        ErrorEvent
    }
}
