/*
 * A one-input operator; Clone rebuilds it over a new source.
 */
namespace C1.LiveLinq.Optimization.LogicalOperators
{
    internal interface IUnaryOperator : IOperator
    {
        IOperator Source { get; }
        IUnaryOperator Clone(IOperator source);
    }
}
