/*
 * A binary operator that combines its inputs through a result selector; SwapArgs returns it with
 * the sides exchanged.
 */
using System.Linq.Expressions;

namespace C1.LiveLinq.Optimization.LogicalOperators
{
    internal interface ICartesianProduct : IBinaryOperator
    {
        LambdaExpression ResultSelector { get; }
        bool PreservesOrder { get; }
        ICartesianProduct SwapArgs();
    }
}
