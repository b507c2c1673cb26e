/*
 * Describes a group inside a grouping view. A non-generic part gives its owner view and count. A
 * generic part is an IGrouping of element rows while being fed source rows, and it carries flags
 * for removal state, its own row and a wrapper view.
 */
using System.Collections.Generic;
using System.Linq;
using C1.LiveLinq.Listeners;

namespace C1.LiveLinq.LiveViews.Grouping
{
    internal interface IGroupImpl
    {
        ViewImpl Owner { get; }
        int Count { get; }
    }

    /// <summary>
    /// Elements are ViewRow&lt;TElement&gt;, while additions and removals take
    /// ViewRow&lt;TSource&gt;, so a group works with both sides and GetSource links them.
    /// </summary>
    internal interface IGroupImpl<TSource, TKey, TElement> : IGrouping<TKey, ViewRow<TElement>>, IGroupImpl
    {
        void OnSourceRowEdited(ViewRow<TSource> row, bool itemReplaced, TSource oldItem);
        void AddInternal(ViewRow<TSource> row, bool raiseEvents);
        bool RemoveInternal(ViewRow<TSource> row, TSource oldItem);
        void ClearInternal();
        bool ContainsInternal(ViewRow<TSource> row);
        bool IsRemoving { get; set; }
        IEnumerable<ViewRow<TSource>> SourceRows { get; }
        bool Removed { get; set; }
        ViewRow<GroupView<TKey, TElement>> Row { get; set; }
        GroupView<TKey, TElement> Wrapper { get; }

        void RaiseReset();

        bool EnsureInitialized(bool build);
        IEnumerable<ViewRow> AsRowSequence();

        ViewRow<TSource> GetSource(ViewRow<TElement> element);
    }
}
