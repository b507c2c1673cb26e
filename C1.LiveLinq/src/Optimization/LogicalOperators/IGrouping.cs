/*
 * A unary grouping operator with key components, a key-building lambda and an element selector.
 * Clone replaces the source, keys and key builder.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

namespace C1.LiveLinq.Optimization.LogicalOperators
{
    internal interface IGrouping : IUnaryOperator
    {
        IList<IKeyComponent> Keys { get; }
        LambdaExpression KeyBuilder { get; }
        LambdaExpression ElementSelector { get; }
        IGrouping Clone(IOperator source, IEnumerable<IKeyComponent> keys, LambdaExpression keyBuilder);
    }
}
