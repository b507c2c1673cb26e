/*
 * A binary join with a key selector for each side, a result selector and a key order.
 * ApplyKeyOrder returns a join with a new order.
 */
using System.Linq.Expressions;

namespace C1.LiveLinq.Optimization.LogicalOperators
{
    internal interface IJoin : IBinaryOperator
    {
        LambdaExpression OuterKeySelector { get; }
        LambdaExpression InnerKeySelector { get; }
        LambdaExpression ResultSelector { get; }
        Order KeyOrder { get; }
        bool SupportsOrdering { get; }
        IJoin ApplyKeyOrder(Order keyOrder);
    }
}
