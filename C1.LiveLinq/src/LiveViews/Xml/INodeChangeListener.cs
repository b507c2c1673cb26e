/*
 * Receives a NodeChange together with the source row it concerns.
 */
namespace C1.LiveLinq.LiveViews.Xml
{
    internal interface INodeChangeListener<T>
    {
        void OnSourceNodeChanged(ViewRow<T> sourceRow, NodeChange change);
    }
}
