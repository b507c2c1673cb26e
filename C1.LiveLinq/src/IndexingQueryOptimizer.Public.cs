/*
 * Declares hint conversion for expressions and the kinds of IndexingHint.
 */
using System.Linq.Expressions;
using C1.LiveLinq.LiveViews;
using C1.LiveLinq.Optimization.LogicalOperators;
using C1.LiveLinq.Optimization.PhysicalOperators;

namespace C1.LiveLinq
{
    internal interface IHintConverter
    {
        /// <summary>
        /// The expression is passed by ref, so a converter can replace the caller's expression
        /// while it returns the hint.
        /// </summary>
        IndexingHint Convert(ref Expression expression);
        Expression FixVariableSetting(Expression expression);
    }

    internal enum IndexingHint
    {
        Mandatory,
        Optional,
        UseExistingIndex,
        NotIndexed,
        None
    }
}
