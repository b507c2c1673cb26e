/*
 * Distinguishes the two kinds of index change, Add and Remove. Add is value 0, so it is the
 * default.
 */
using System.Linq.Expressions;
using C1.LiveLinq.LiveViews;
using C1.LiveLinq.LiveViews.Grouping;
using C1.LiveLinq.LiveViews.Linq;
using C1.LiveLinq.LiveViews.Ordering;
using C1.LiveLinq.LiveViews.Transformation;
using C1.LiveLinq.Listeners;
using C1.LiveLinq.Metadata;
using System.Diagnostics.CodeAnalysis;
using C1.LiveLinq.Threading;


namespace C1.LiveLinq.Indexing
{
    internal enum IndexChangeType
    {
        Add, Remove
    }
}
