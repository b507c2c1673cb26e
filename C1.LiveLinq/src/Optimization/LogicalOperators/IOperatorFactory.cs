/*
 * Creates follow-on logical operators from any operator: a selection from a predicate and an
 * order, an ordering from key components, and a single ordering key from a selector and an Order.
 */
using System.Linq.Expressions;
using C1.LiveLinq.LiveViews.Ordering;
using C1.LiveLinq.LiveViews.Transformation;
using System.Collections.Generic;
using C1.LiveLinq.Optimization.PhysicalOperators;
using C1.LiveLinq.Indexing.Search;

namespace C1.LiveLinq.Optimization.LogicalOperators
{
    #region Operator Factories

    internal interface IOperatorFactory
    {
        ISelection Where(LambdaExpression predicate, OperatorOrder order);
        IOrdering OrderBy(IList<IKeyComponent> keys);
        IKeyComponent CreateOrderingKey(LambdaExpression keySelector, Order order);
    }

    #endregion
}
