/*
 * Exposes what a group needs from its grouping view. That covers the source argument, key
 * selection, the transformation from source to element, listener tracking, property collections,
 * and entry points for rebuilding and maintenance.
 */
using System.ComponentModel;
using C1.LiveLinq.LiveViews.Ordering;
using C1.LiveLinq.LiveViews.Transformation;
using C1.LiveLinq.Listeners;

namespace C1.LiveLinq.LiveViews.Grouping
{
    internal interface IGroupingView<TSource, TKey, TElement>
    {
        ViewArgument<TSource> Source { get; }
        TKey SelectKey(TSource item);
        ListenerTracker Listeners { get; }
        void ResetSourceLogs();
        /// <summary>
        /// Turns TSource items into the TElement values that groups expose.
        /// </summary>
        UnaryTransformation<TSource, TElement> ElementTransformation { get; }
        ViewRowPropertyDescriptorCollection ElementRowProperties { get; }

        bool IsDeletedStateAvailable { get; }
        PropertyDescriptorCollection ElementProperties { get; }
        void RebuildRecursive();
        bool Maintain(bool force);
        void Rebuild();
        bool EnsureInitialized(bool build);
        void OnExpectedToBeLoaded();
        ViewRowPropertyDescriptor SourceKeyProperty { get; set; }
    }
}
