/*
 * A unary operator that orders its source by a list of key components.
 */
using System.Collections.Generic;
using C1.LiveLinq.LiveViews.Ordering;

namespace C1.LiveLinq.Optimization.LogicalOperators
{
    internal interface IOrdering : IUnaryOperator
    {
        IList<IKeyComponent> Keys { get; }
    }
}
