/*
 * A filtering unary operator with a predicate and an order. Clone replaces the source and
 * predicate, and ApplyOrder replaces the order.
 */
using System.Linq.Expressions;

namespace C1.LiveLinq.Optimization.LogicalOperators
{
    internal interface ISelection : IUnaryOperator
    {
        LambdaExpression Predicate { get; }

        ISelection Clone(IOperator source, LambdaExpression predicate);

        OperatorOrder Order { get; }
        bool SupportsPreferredOrder { get; }
        ISelection ApplyOrder(OperatorOrder order);
    }
}
