/*
 * A unary operator defined by a collection selector and a result selector.
 */
using System.Linq.Expressions;

namespace C1.LiveLinq.Optimization.LogicalOperators
{
    internal interface IExpansion : IUnaryOperator
    {
        LambdaExpression CollectionSelector { get; }
        LambdaExpression ResultSelector { get; }
    }
}
