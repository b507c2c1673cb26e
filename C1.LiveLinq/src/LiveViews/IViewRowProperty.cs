/*
 * Describes a column of a view row: its ordinal, the item property behind it, its read-only state,
 * an updater property and an immediate-update flag.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using C1.LiveLinq.Linq;
using C1.LiveLinq.Metadata;
using C1.LiveLinq.LiveViews.Linq;
using C1.LiveLinq.LiveViews.Ordering;
using C1.LiveLinq.LiveViews.SelectMany;
using C1.LiveLinq.LiveViews.Transformation;
using C1.LiveLinq.Listeners;
using C1.LiveLinq.LiveViews.Aggregation;
using C1.LiveLinq.Threading;
using System.Runtime;

namespace C1.LiveLinq.LiveViews
{
    internal interface IViewRowProperty
    {
        int Ordinal { get; set; }
        PropertyDescriptor ItemProperty { get; }
        bool IsReadOnly { get; }
        UpdaterProperty UpdaterProperty { get; }
        bool ImmediateUpdate { get; set; }
        /// <summary>
        /// The read-only state of the copy is chosen by the caller.
        /// </summary>
        IViewRowProperty Clone(bool readOnly);
    }
}
