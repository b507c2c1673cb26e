/*
 * A key segment that also compares items, and carries a comparer for extracted keys and its sort
 * direction.
 */
using System.Collections;
using System.Collections.Generic;

namespace C1.LiveLinq.LiveViews.Ordering
{
    internal interface IOrderingKeySegment<T> : IKeySegment<T>, IComparer<T>, IKeyComponent<T>, IKeyComponent
    {
        IComparer<object> KeyComparer { get; }
        bool Ascending { get; }
    }
}
