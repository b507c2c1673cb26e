/*
 * Exposes an adapter's OriginalList, typed only as object.
 */
namespace C1.LiveLinq
{
    internal interface IListAdapter
    {
        object OriginalList { get; }
    }
}
