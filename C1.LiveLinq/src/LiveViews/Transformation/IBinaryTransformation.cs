/*
 * Describes a result built from an outer and an inner argument. The contravariant part reports
 * whether results keep references to each argument and updates a row after either side is edited.
 * The generic part adds the combining function, the owning view, and functions mapping a result
 * back to each argument.
 */
using System;
using System.Linq.Expressions;
using C1.LiveLinq.Expressions;
using C1.LiveLinq.LiveViews.Grouping;
using C1.LiveLinq.LiveViews.Linq;
using C1.LiveLinq.LiveViews.Ordering;
using C1.LiveLinq.Metadata;
using C1.LiveLinq.Indexing;
using C1.LiveLinq.LiveViews;

namespace C1.LiveLinq.LiveViews.Transformation
{
    internal interface IBinaryTransformation<in T>
    {
        bool PreservesRefToOuterArg { get; }
        bool PreservesRefToInnerArg { get; }
        bool UpdateRowAfterOuterEdit(ViewRow<T> row, int ordinal, bool isModification);
        bool UpdateRowAfterInnerEdit(ViewRow<T> row, int ordinal, bool isModification);
    }

    internal interface IBinaryTransformation<TOuter, TInner, TResult> : IBinaryTransformation<TResult>
    {
        ViewImpl<TResult> Owner { get; set; }
        Function<TOuter, TInner, TResult> Function { get; }
        TResult Transform(TOuter outer,TInner inner);
        Func<TResult, TOuter> InversedOuterFunc { get; }
        Func<TResult, TInner> InversedInnerFunc { get; }
    }
}
