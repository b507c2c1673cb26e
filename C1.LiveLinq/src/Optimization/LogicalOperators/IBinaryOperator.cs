/*
 * A logical operator with two inputs; Clone rebuilds it around new outer and inner inputs.
 */
namespace C1.LiveLinq.Optimization.LogicalOperators
{
    internal interface IBinaryOperator : IOperator, IOperatorFactory
    {
        IOperator Outer { get; }
        IOperator Inner { get; }
        IBinaryOperator Clone(IOperator outer, IOperator inner);
    }
}
