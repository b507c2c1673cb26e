/*
 * A sequence of T that also reports the ResultOrder it follows.
 */
using System.Collections.Generic;

namespace C1.LiveLinq
{
    internal interface IOrderedSequence<T> : IEnumerable<T>
    {
        ResultOrder<T> Order { get; }
    }
}
