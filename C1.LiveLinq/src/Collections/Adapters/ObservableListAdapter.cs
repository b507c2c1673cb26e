using System.Collections;
using System.Collections.Generic;
using System;

namespace C1.LiveLinq.Collections.Adapters
{
    /// <summary>
    /// Adapts <see cref="IObservableSource{T}"/> to the IList interface forwarding change notifications
    /// from the source to the adapter.
    /// </summary>
    /// <typeparam name="T">Type of items in the view and the source.</typeparam>
    /// <remarks>
    /// Generally, changes to the source list do not result in events being raised by this object. The only
    /// changes that do produce events are those that occur when the source list also raises an event. For
    /// example, if the adapted list is sorted, this object won't raise any event when a new item is added to the list
    /// (because the new element's position is not known at the time of the call). However, when the source
    /// list fires <see cref="IObservableSource{T}.Changed"/> event (which happens slightly later) then this
    /// object will fire the <see cref="IObservableSource{T}.Changed"/> event too.
    /// </remarks>
    internal class ObservableListAdapter<T> : ListAdapter<T>, IObservableSource<T>
    {
        /// <summary>
        /// Held alongside the base list so that events and ordinal queries go straight to the
        /// observable source rather than through the IList view of it.
        /// </summary>
        private readonly IObservableSource<T> _source;

        /// <summary>
        /// The base receives the source cast to IList, which is null when the source does not
        /// implement IList; only the forwarded members below use the source itself.
        /// </summary>
        internal ObservableListAdapter(IObservableSource<T> source)
            : base(source as IList)
        {
            _source = source;
        }

        #region IObservableSource<T> members

        /// <summary>
        /// Occurs when an item in the view has been added, edited, deleted or moved; or the view's content is completely replaced.
        /// </summary>
        public event EventHandler<SourceChangeEventArgs<T>> Changed
        {
            // Handlers are attached directly to the source, so the sender seen by a handler is the
            // source and not this adapter, and no events are raised here on their own.
            add { _source.Changed += value; }
            // Removal must mirror the add exactly, because the handler is stored only in the
            // source's invocation list.
            remove { _source.Changed -= value; }
        }
        /// <include file='Doc/LiveLinqDocProviders.xml' path='doc/ObservableSource/method[@name="EnableItemOrdinals"]/*' />
        /// <summary>
        /// Enables item ordinal support if the view doesn't already have it. If the view already supports
        /// item ordinals then this method has no effect.
        /// </summary>
        /// <remarks>
        /// If the view does not support item ordinals, this method will typically result in rebuilding the
        /// entire view once, but all subsequent changes can then take advantage of the ordinal support.
        /// </remarks>
        public void EnableItemOrdinals()
        {
            // May rebuild the whole source view once; the cost falls on the source, not on this
            // adapter.
            _source.EnableItemOrdinals();
        }
        /// <include file='Doc/LiveLinqDocProviders.xml' path='doc/ObservableSource/prop[@name="SupportsItemOrdinals"]/*' />
        /// <summary>
        /// Gets a value indicating whether the view supports item ordinals.
        /// </summary>
        /// <value>
        /// Always <c>false</c> unless <see cref="EnableItemOrdinals"/> was explicitly called at least once.
        /// </value>
        /// <remarks>
        /// <para>
        /// This property specifies whether item ordinals are enabled in this object (either because the
        /// caller called <see cref="EnableItemOrdinals"/> to enable them or because they are enabled by
        /// default in some other way). When this property returns <c>false</c>, <see cref="IndexOf"/> method may be very slow,
        /// depending on whether the view is sorted or not.
        /// </para>
        /// <para>
        /// Generally, it's best to call <see cref="EnableItemOrdinals"/> if the program requires fast and complete
        /// implementation of the <see cref="IndexOf"/> and <see cref="IList{T}.Item"/>[<see cref="int"/>] methods.
        /// </para>
        /// </remarks>
        public bool SupportsItemOrdinals
        {
            get { return _source.SupportsItemOrdinals; }
        }
        /// <include file='Doc/LiveLinqDocProviders.xml' path='doc/ObservableSource/prop[@name="IsDeletedStateAvailable"]/*' />
        /// <summary>
        /// Determines whether the view has the information about Deleted flag and OriginalItem for each item.
        /// </summary>
        /// <remarks>
        /// This property is always <c>false</c> for Live Queries' views, and certain XML Live Objects' views. For other views, for example ADO.NET Live Tables' views,
        /// it is <c>true</c> when the underlying object (e.g. <see cref="System.Data.DataTable"/>) provide the information.
        /// </remarks>
        public bool IsDeletedStateAvailable
        {
            // Decided from the source object, not from the adapter, so the answer matches what the
            // wrapped view can provide.
            get { return DeletedStateOf<T>.IsAvailable(_source); }
        }
        /// <include file='Doc/LiveLinqDocProviders.xml' path='doc/ListEditing2/prop[@name="CreateNew"]/*' />
        /// <inheritdoc />
        public Func<T> CreateNew
        {
            // Returns the source's factory as it is, which may be null if the source defines none.
            get { return _source.CreateNew; }
        }
        #endregion
    }
}
