/*
 * A unary operator that maps each source item through a selector lambda.
 */
using System.Linq.Expressions;
using C1.LiveLinq.Helpers;
using C1.LiveLinq.Indexing;
using C1.LiveLinq.LiveViews.Linq;
using C1.LiveLinq.LiveViews.Transformation;
using C1.LiveLinq.Metadata;
using C1.LiveLinq.Optimization.PhysicalOperators;

namespace C1.LiveLinq.Optimization.LogicalOperators
{
    internal interface IProjection : IUnaryOperator
    {
        LambdaExpression Selector { get; }
    }
}
