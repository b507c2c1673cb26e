using C1.LiveLinq.Collections;
using System.Linq.Expressions;
using C1.LiveLinq.Listeners;
using C1.LiveLinq.LiveViews.Grouping;
using C1.LiveLinq.Helpers;
using C1.LiveLinq.LiveViews.Ordering;
using C1.LiveLinq.Metadata;
using System.Diagnostics.CodeAnalysis;
using C1.LiveLinq.Debug;
using C1.LiveLinq.LiveViews.Transformation;

namespace C1.LiveLinq.LiveViews.SelectMany
{
    /// <summary>
    /// This inferface is used to display the "parent"/"source" of a Select; i.e. for a view v that is a
    /// <see cref="ExpansionView{TSource, TCollection, TResult}"/>, source of v displays "So"
    /// (TOuter of the <see cref="ExpansionView{TSource, TCollection, TResult}"/>) and the selected collection item.
    /// </summary>
    internal interface IExpansionResultRow
    {
        /// <summary>
        /// Row of the source view from which this result row was expanded.
        /// </summary>
        ViewRow Source { get; }
    }
}
