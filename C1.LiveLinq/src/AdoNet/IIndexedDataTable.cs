/*
 * Lets callers bracket work on a table with paired BeginUpdate and EndUpdate calls.
 */
namespace C1.LiveLinq.AdoNet
{
    internal interface IIndexedDataTable
    {
        void BeginUpdate();
        void EndUpdate();
    }
}
