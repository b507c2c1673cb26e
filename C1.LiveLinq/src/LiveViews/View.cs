namespace C1.LiveLinq.LiveViews
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Globalization;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Collections.Specialized;
	using System.Linq.Expressions;
	using C1.LiveLinq.Linq;
	using System.IO;
	using System.Xml.Serialization;
	using System.Data;
	using System.Windows;
	using C1.LiveLinq.Metadata;
	using System.Windows.Markup;
	using System.Xml.Linq;
	using System.ComponentModel.DataAnnotations;
	using C1.LiveLinq.Utils.DataBinding;
	using System.Collections.ObjectModel;
	using C1.LiveLinq.Utils;

	/// <summary>
	/// Represents an untyped view that produces zero, one or more rows. 
	/// </summary>
	/// <remarks>
	/// <para>
	/// The <see cref="T:View"/> normally represents a collection in the client
	/// environment and supports collection-style operations like add, insert, remove and move. 
	/// </para>
	/// <para>
	/// When an error occurs in maintaining a <see cref="T:View"/>, the error can be accessed through <see cref="Error"/> property on either a row or the <see cref="T:View"/> itself.
	/// </para>
	/// </remarks>
	public abstract class View : IList, IDisposable, INotifyCollectionChanged, INotifyPropertyChanged, IDeferrable, IValidatable, IListSource, ITypedList, IItemProperties, ICollectionView, IEditableCollectionView
	{
		/// <summary>
		/// Holds the CollectionChanged subscribers that were added through the explicit interface
		/// event.
		/// </summary>
		internal NotifyCollectionChangedEventHandler CollectionChangedHandler;
		private ReadOnlyCollection<ItemPropertyInfo> propInfos;
		/// <summary>
		/// Shared by all views; nothing in this class changes it.
		/// </summary>
		internal static int ViewCount = 0;

		/// <summary>
		/// While this is above zero, event subscriptions are recorded but not forwarded to the
		/// operation tree.
		/// </summary>
		internal int DeferralDepth;

		internal abstract ViewRowCollection CreateRowCollection();

		/// <summary>
		/// Binds a handler to the <see cref="T:Changed" /> event.
		/// </summary>
		/// <param name="handler">A  <see cref="T:Action"/> receiving instances of <see cref="T:SourceChangeEventArgs&lt;TSource&gt;"/>.</param>
		/// <returns>The token that ties the handler to the event.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public abstract IDisposable Bind(Action<SourceChangeEventArgs<object>> handler);

		internal abstract void PrepareEvents(bool doCheck = true);
		internal abstract IList GetList();
		
		internal abstract View<object> CreateDynamicView();

		internal abstract void SubscribeDelegate(Delegate handler);

		internal abstract void UnsubscribeDelegate(Delegate handler);

		internal abstract void EnableItemOrdinals();

		/// <summary>
		/// Creates a collection view over this view.
		/// </summary>
		/// <returns>An <see cref="T:ICollectionView"/>.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public abstract ICollectionView CreateCollectionView();

		internal abstract System.Collections.ObjectModel.ReadOnlyObservableCollection<object> CreateGroups();

		/// <summary>
		/// Gets underlying <see cref="Type"/> of items in the view.
		/// </summary>
		/// <remarks>
		/// <para>Usually, this type is the same as the element type of the source sequence.</para>
		/// </remarks>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public System.Type ItemType
		{
			get { return RootOp.ItemType; }
		}

		/// <summary>
		/// Gets the collection of <see cref="ViewRow"/> associated with this view.
		/// </summary>
		public ViewRowCollection Rows
		{
			get { return CreateRowCollection(); }
		}

		internal bool IsUpdateTarget
		{
			get { return RootOp.IsUpdateTarget; }
		}

		internal string GetImplTypeName()
		{
			return RootOp.GetType().Name;
		}

		internal void EnsureLoaded()
		{
			RootOp.OnExpectedToBeLoaded();
		}

		/// <summary>
		/// Gets the value that indiates how elements are ordered in a view.
		/// </summary>
		/// <value>An <see cref="ViewOrder"/> enumeration value.</value>
		public ViewOrder Order
		{
			get
			{
				// The result is the least-preserved order among this operation and its source
				// views, using the enum's numeric order.
				var rootOrder = RootOp.Order;
				switch (rootOrder)
				{
					case ViewOrder.NotPreserved: return ViewOrder.NotPreserved;
					case ViewOrder.PartiallyPreserved:
						{
							var valueFromSourceViews = GetOrderFromSourceView();
							if (valueFromSourceViews == null)
								return ViewOrder.PartiallyPreserved;
							// Partial preservation at the root caps the result, even when the
							// sources fully preserve order.
							return Min(valueFromSourceViews.Value, ViewOrder.PartiallyPreserved);
						}
					case ViewOrder.Preserved:
						{
							var valueFromSourceViews = GetOrderFromSourceView();
							if (valueFromSourceViews == null)
								return rootOrder;
							// A preserving root passes through whatever order its sources have.
							return valueFromSourceViews.Value;
						}
				}
				return ViewOrder.NotPreserved;
			}
		}

		private ViewOrder? GetOrderFromSourceView()
		{
			// No source view means a leaf; the caller then falls back to the root's own order.
			if (RootOp.ArgView1 == null)
				return null;
			if (RootOp.ArgView2 == null)
				return RootOp.ArgView1.View.Wrapper.Order;
			// With two source views the result is only as ordered as the less ordered of the two.
			return Min(
				RootOp.ArgView1.View.Wrapper.Order,
				RootOp.ArgView2.View.Wrapper.Order);
		}

		/// <summary>
		/// Returns the smallest of two values.
		/// </summary>
		/// <param name="a">The first number.</param>
		/// <param name="b">The second number.</param>
		/// <returns>The smaller of the values.</returns>
		private ViewOrder Min(ViewOrder a, ViewOrder b)
		{
			// Relies on ViewOrder values rising from NotPreserved to Preserved.
			return (ViewOrder)Math.Min((int)a, (int)b);
		}

		internal ViewType ImplType
		{
			get { return RootOp.Type; }
		}

		#region LINQ Connector

		/// <summary>
		/// Gets the underlying <see cref="V:ViewImpl"/>.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ViewImpl RootOp { get; private set; }

		#endregion

		/// <summary>
		/// Starts with an empty delegate so raising the event never needs a null check.
		/// </summary>
		[CLSCompliant(false), EditorBrowsable(EditorBrowsableState.Never)]
		public PropertyChangedEventHandler _propertyChanged = (@do, @if) => { };

		#region Ctor

		
		internal View(ViewImpl impl)
		{
			RootOp = impl;
			// By default, navigation that goes past either end wraps to the first item.
			MoveToFirstOnReset = true;
		}

		#endregion

		#region IEnumerable implementation
		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.Generic.IEnumerator`1"/> which can be used to iterate
		/// through the collection.
		/// </returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			// Enumerates the items held by the rows, not the ViewRow objects.
			return this.Rows.AsEnumerable().Select(r => r.ValueInternal).GetEnumerator();
		}
		#endregion


		#region ICollection implementation

		void ICollection.CopyTo(Array array, int index)
		{
			Argument.NotNull(array, "array");
			Argument.NotLess(index, 0, "index");

			// Checks space before the empty case, so an undersized array throws even when the view
			// has no rows.
			if (array.Length - index < this.Count)
				throw new OverflowException(EMCommon.Argument_ArrayIsTooSmall);
			if (this.Count == 0)
				return;
			// Checks the index bounds only when the array is non-empty.
			if (array.Length > 0)
				Argument.NotGreater(index, array.Length - 1, "index");

			// Count and Rows each build a new row collection; the size check assumes the view does
			// not change in between.
			foreach (var item in this.Rows)
				array.SetValue(item.ValueInternal, index++);
		}

		/// <summary>
		/// Gets the number of rows in the view.
		/// </summary>
		public int Count
		{
			get { return this.Rows.Count; }
		}

		object ICollection.SyncRoot
		{
			get { return ((ICollection)this.Rows).SyncRoot; }
		}

		bool ICollection.IsSynchronized
		{
			get { return ((ICollection)this.Rows).IsSynchronized; }
		}

		#endregion

		#region IList implementation

		int IList.Add(object value)
		{
			throw NotSupported();
		}

		bool IList.Contains(object value)
		{
			// Looks for a row whose item equals the value, not for the row object itself.
			return AsViewRow(value) != null;
		}

		int IList.IndexOf(object value)
		{
			// Matches by item equality and returns the first match when items repeat.
			return Sequence.IndexOf(this.Rows, r => object.Equals(r.ValueInternal, value));
		}

		void IList.Insert(int index, object value)
		{
			throw NotSupported();
		}

		/// <summary>
		/// If no row matches, null is passed to the row collection's Remove.
		/// </summary>
		void IList.Remove(object value)
		{
			((IList)this.Rows).Remove(AsViewRow(value));
		}

		void IList.RemoveAt(int index)
		{
			this.Rows.RemoveAt(index);
		}

		/// <summary>
		/// Gets or sets the row at a specified index in the view.
		/// </summary>
		/// <param name="index">A zero-based index value that stands for a position of row in the view.</param>
		/// <remarks>
		/// This is an indexed property. It allows treating <see cref="View"/> as read/write collection-like object.
		/// </remarks>
		object IList.this[int index]
		{
			get { return this.Rows[index].ValueInternal; }
			set { throw NotSupported(); }
		}

		bool IList.IsFixedSize
		{
			get { return ((IList)this.Rows).IsFixedSize; }
		}

		void IList.Clear()
		{
			this.Rows.Clear();
		}

		internal static Exception NotSupported()
		{
			return new NotSupportedException();
		}
		#endregion

		#region IList<T> implementation

		/// <summary>
		/// Gets a value indicating whether the view is read-only.
		/// </summary>
		public bool IsReadOnly
		{
			get { return ((IList)this.Rows).IsReadOnly; }
		}

		#endregion

		#region INotifyCollectionChanged implementation

		event NotifyCollectionChangedEventHandler INotifyCollectionChanged.CollectionChanged
		{
			// Synchronized adds and removes serialize changes to the handler chain on this
			// instance.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				// Event plumbing and item ordinals must be ready before the first subscriber can
				// receive index-based notifications.
				PrepareEvents(false);
				this.EnableItemOrdinals();
				this.CollectionChangedHandler += value;
				this.UpdateEventSubscription(value, true);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.CollectionChangedHandler -= value;
				this.UpdateEventSubscription(value, false);
			}
		}
		#endregion

		#region INotifyPropertyChanged implementation

		event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				PrepareEvents(false);
				this._propertyChanged += value;
				this.UpdateEventSubscription(value, true);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this._propertyChanged -= value;
				this.UpdateEventSubscription(value, false);
			}
		}

		#endregion

		/// <summary>
		/// Raises a <see cref="E:INotifyPropertyChanged.PropertyChanged"/> event for a given property name.
		/// </summary>
		/// <param name="propertyName">Name of the property changed.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OnPropertyChanged(string propertyName)
		{
			_propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Gets or sets data binding mode to <see cref="T:DataBindingMode"/>. Default <see cref="F:DataBindingMode.Default"/>.
		/// </summary>
		public DataBindingMode DataBindingMode { get; set; }

		/// <summary>
		/// Application.Current is set only once a WPF Application exists in this AppDomain.
		/// </summary>
		static bool IsWpfApp()
		{
			return Application.Current != null;
		}

		internal DataBindingMode ResolveBindingMode()
		{
			var mode = DataBindingMode;

			// Default falls back to WinForms unless a WPF application is detected; any failure
			// while probing WPF also leaves WinForms.
			if(mode == DataBindingMode.Default)
			{
				mode = DataBindingMode.WinForms;
				try
				{
					if (IsWpfApp())
						mode = DataBindingMode.WPF;
				}
				catch { }
			}

			return mode;
		}

		#region IListSource implementation

		IList IListSource.GetList()
		{
			// The view is loaded before the list is handed to a binding source.
			EnsureLoaded();
			return GetList();
		}

		bool IListSource.ContainsListCollection
		{
			get { return false; }
		}

		#endregion

		#region ITypedList implementation

		PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
		{
			// Enhanced items expose the row's properties, redirected so each property reads from
			// the row behind the item.
			if (RootOp.ItemsAreEnhanced)
				return PropertyDescriptorExtensions.Map(Rows.GetItemProperties(listAccessors), p => new RowItemPropertyDescriptor(p));
			if (listAccessors == null || listAccessors.Length == 0)
			{
				// Only public properties are exposed, each dispatched through a transaction on the
				// operation tree.
				var props = PropertyDescriptorExtensions.PublicOnly(RootOp.ItemProperties).ToArray();
				var collection = new PropertyDescriptorCollection(props);
				return PropertyDescriptorExtensions.DispatchTo(PropertyDescriptorExtensions.GetExposedProperties(collection), RootOp.CreateOpTreeTransaction());
			}
			else
			{
				return Rows.GetItemProperties(listAccessors);
			}
		}

		String ITypedList.GetListName(PropertyDescriptor[] listAccessors)
		{
			return ItemType.Name + "View";
		}

		#endregion

		#region IItemProperties implementation

		/// <summary>
		/// Returns a collection of <see cref="T:ItemPropertyInfo"/> for properies available for describing the current item.
		/// </summary>
		/// <value>A <see cref="T:ReadOnlyCollection&lt;ItemPropertyInfo&gt;"/>.</value>
		ReadOnlyCollection<ItemPropertyInfo> IItemProperties.ItemProperties
		{
			get
			{
				ITypedList imp = this;
				return
					 propInfos ??
					 (propInfos = BindingHelper.ToItemPropertyInfos(imp.GetItemProperties(null)));
			}
		}



		#endregion

		/// <summary>
		/// Enables dynamic query operators on algebraic types that are not of type <see cref="T:IObservable&lt;T&gt;"/>. 
		/// </summary>
		/// <param name="type">The algebraic type that must be allowed to return from query.</param>
		public static void AllowInResult(System.Type type)
		{
			Argument.NotNull(type, "type");
			// The registration is global and affects every view.
			ResultTypeRegistry.allowedInResTypes.Add(type);
		}


		/// <summary>
		/// Returns a <see cref="V:View"/> of objects of type <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>A <see cref="V:View"/> of objects of type <see cref="T:System.Object"/>.</returns>
		public View<object> AsDynamic()
		{
			return CreateDynamicView();
		}

		/// <summary>
		/// Gets the <see cref="T:ITransaction"/> of the <see cref="View"/>.
		/// </summary>
		public ITransaction Transaction 
		{
			get { return RootOp.Transaction; }
		}

		/// <summary>
		/// Sets the specified <see cref="T:ITransaction"/> and the flag allowing paths as properties to this <see cref="V:View"/>.
		/// </summary>
		/// <param name="transaction">The <see cref="T:ITransaction"/>.</param>
		/// <param name="allowPropertyPaths">
		/// Specifies whether to allow this <see cref="V:View"/> to have paths as properties.
		/// <see langword="true" />; if the view has paths as its properties, otherwise <see langword="false" />.
		/// <b>Default value is false.</b>
		/// </param>
		public void SetTransaction(ITransaction transaction, bool allowPropertyPaths = false)
		{
			RootOp.SetTransaction(transaction, allowPropertyPaths);
			// Notifies bindings after the operation tree has taken the new transaction.
			this.OnPropertyChanged("Transaction");
		}

		void IDeferrable.BindsInhibit()
		{
			// Calls must be balanced; a missing uninhibit leaves all later subscriptions
			// unforwarded.
			DeferralDepth++;
		}

		void IDeferrable.BindsUninhibit()
		{
			DeferralDepth--;
		}

		internal void UpdateEventSubscription(Delegate handler, bool add)
		{
			// During deferral the handler is only kept in the local chain; the operation tree is
			// not told about it.
			if (DeferralDepth > 0)
				return;
			if (add)
				SubscribeDelegate(handler);
			else
				UnsubscribeDelegate(handler);
		}

		/// <summary>
		/// Specifies whether view should return first item if some operation leaves no current item.
		/// </summary>
		/// <value></value>
		/// <remarks>
		/// Allowed values are:
		/// <list type="bullet">
		/// 	<item><description><typeparamref name="true"/> - view returns first item as a result of invoking MoveCurrentTo[Next\Previous] on last\first item following.</description></item>
		/// 	<item><description><typeparamref name="false"/> - view returns null as a result of invoking MoveCurrentTo[Next\Previous] on last\first item following. CurrentItem property is also set to null.</description></item>
		/// </list>
		/// Default value: true.
		/// </remarks>
		public bool MoveToFirstOnReset { get; set; }

		internal void MoveCurrentIfOutOfRange()
		{
			ICollectionView _this = this;
			// Puts the current position back on the first item after a change leaves it outside
			// the rows.
			if (_this.IsCurrentAfterLast || _this.IsCurrentBeforeFirst)
				_this.MoveCurrentToFirst();
		}

		#region IMaintainable implementation

		/// <summary>
		/// Specifies how this <see cref="View"/> maintains its contents; 
		/// that is, when the results are refreshed and in what way.
		/// </summary>
		public virtual ViewMaintenanceMode MaintenanceMode
		{
			get { return RootOp.MaintenanceMode; }
			set { RootOp.MaintenanceMode = value; }
		}

		/// <summary>
		/// Specifies if this <see cref="View"/> uses deferred view maintenance.
		/// </summary>
		public virtual bool DeferredMaintenance
		{
			get { return RootOp.DeferredMaintenance; }
		}

		/// <summary>
		/// Rebuilds the view, throwing out all cached data and refetching everything from underlying data sources.
		/// </summary>
		public virtual void Rebuild()
		{
			EnsureLoaded();
			RootOp.RebuildRecursive();
		}

		/// <summary>
		/// Maintains the view, scanning underlying data sources for changes.
		/// </summary>
		public virtual void Maintain()
		{
			EnsureLoaded();
			RootOp.Maintain(false);
		}

		/// <summary>
		/// Purge any empty groups from this view.
		/// </summary>
		public virtual void PurgeEmptyGroups()
		{
			RootOp.PurgeEmptyGroups();
		}
		#endregion

		void IValidatable.Validate()
		{
			ValidateAnyway(false);
		}

		internal void ValidateAnyway()
		{
			ValidateAnyway(false);
		}

		/// <summary>
		/// Validates the view.
		/// </summary>
		internal virtual void ValidateAnyway(bool suppressItemValidation)
		{
			RootOp.ValidateAnyway(suppressItemValidation);
			Rows.ValidateErrors();
		}

		internal bool HasRowsOf(View view)
		{
			return RootOp.HasRowsOf(view.RootOp);
		}

		/// <summary>
		/// Disposes all the workers in the view.
		/// </summary>
		void IDisposable.Dispose()
		{
			Dispose();
		}

		internal virtual void Dispose()
		{
			RootOp.Dispose();
		}

		private ViewRow AsViewRow(object value)
		{
			return ((IEnumerable<ViewRow>)this.Rows).FirstOrDefault(r => object.Equals(r.ValueInternal, value));
		}

		internal virtual void ResetViewState()
		{
		}

		/// <summary>
		/// Defers maintenance until the end of using block.
		/// </summary>
		/// <returns></returns>
		public IDisposable DeferMaintenance()
		{
			return RootOp.DeferMaintenance();
		}

		#region AsCollectionViewFactory

		public ICollectionViewFactory AsCollectionViewFactory()
		{
			return CollectionViewFactory.Create(this);
		}

		#endregion

		#region ICollectionView implementation

		private ICollectionView LiveCollectionView
		{
			get { return Rows; }
		}

		private IEditableCollectionView LiveEditableCollectionView
		{
			get { return Rows; }
		}

		/// <summary>
		/// Gets a value that indicates whether this instance supports filtering of its contents.
		/// </summary>
		bool ICollectionView.CanFilter
		{
			get { return LiveCollectionView.CanFilter; }
		}

		/// <summary>
		/// The caller's predicate works on items, and the proxy adapts it to the rows the live
		/// collection view filters.
		/// </summary>
		Predicate<object> filter;
		Predicate<object> filterProxy;
		/// <summary>
		/// Gets or sets a callback used to determine if an item is suitable for inclusion in the view.
		/// </summary>
		Predicate<object> ICollectionView.Filter
		{
			get
			{
				// If the filter was replaced directly on the live collection view, this view's
				// copy is dropped and null is returned.
				if (filterProxy != LiveCollectionView.Filter)
					filterProxy = filter = null;
				return filter;
			}
			set
			{
				filter = value;
				if (filter == null)
					filterProxy = null;
				else
					filterProxy = r => filter.Invoke(((ViewRow)r).ValueInternal);
				LiveCollectionView.Filter = filterProxy;
			}
		}

		/// <summary>
		/// Gets a value that indicates whether this instance supports sorting of its contents.
		/// </summary>
		bool ICollectionView.CanSort
		{
			get { return LiveCollectionView.CanSort; }
		}

		/// <summary>
		/// Gets a collection of <see cref="T:System.ComponentModel.SortDescription"/> that describes how the items in this instance are sorted.
		/// </summary>
		SortDescriptionCollection ICollectionView.SortDescriptions
		{
			get { return LiveCollectionView.SortDescriptions; }
		}

		private ObservableCollection<GroupDescription> groupDescriptions;

		/// <summary>
		/// Group descriptions receive rows from the live view, so each row is unwrapped to its item
		/// before the inner description sees it.
		/// </summary>
		private class GroupDescriptionWrapper : GroupDescription
		{
			internal GroupDescription InnerDescription;

			public override object GroupNameFromItem(object item, int level, System.Globalization.CultureInfo culture)
			{
				var viewRow = item as ViewRow;
				if (viewRow != null)
					item = viewRow.ValueInternal;
				return InnerDescription.GroupNameFromItem(item, level, culture);
			}

			public override bool NamesMatch(object groupName, object itemName)
			{
				return InnerDescription.NamesMatch(groupName, itemName);
			}
		}

		private class RowItemPropertyDescriptor : PropertyDescriptorDecorator
		{
			public RowItemPropertyDescriptor(PropertyDescriptor descriptor)
				: base(descriptor)
			{
			}

			/// <summary>
			/// Property values are read from the row behind the item; components that are not row
			/// items yield null.
			/// </summary>
			public override object GetTarget(object component)
			{
				var rowItem = component as IViewRowItem;
				if (rowItem == null)
					return null;
				return rowItem.GetRow();
			}
		}

		/// <summary>
		/// Gets a value that indicates whether this instance supports grouping.
		/// </summary>
		bool ICollectionView.CanGroup
		{
			get { return true; }
		}

		/// <summary>
		/// Gets a collection of <see cref="T:System.ComponentModel.GroupDescription"/>, which describe how items in the collection are grouped in this instance.
		/// </summary>
		System.Collections.ObjectModel.ObservableCollection<System.ComponentModel.GroupDescription> ICollectionView.GroupDescriptions
		{
			get
			{
				if (groupDescriptions == null)
				{
					groupDescriptions = new ObservableCollection<GroupDescription>();

					// redirect operation to collection view's
					groupDescriptions.CollectionChanged += (s, e) =>
					{
						switch (e.Action)
						{
							case NotifyCollectionChangedAction.Move:
							case NotifyCollectionChangedAction.Reset:
								this.LiveCollectionView.GroupDescriptions.Clear();
								foreach (var desc in groupDescriptions)
									LiveCollectionView.GroupDescriptions.Add(new GroupDescriptionWrapper { InnerDescription = desc });
								break;
							default:
								if (e.NewItems != null)
								{
									int index = e.NewStartingIndex;
									foreach (GroupDescription desc in e.NewItems)
										LiveCollectionView.GroupDescriptions.Insert(index++, new GroupDescriptionWrapper { InnerDescription = desc });
								}

								if (e.OldItems != null)
									CollectionExtensions.RemoveAll(LiveCollectionView.GroupDescriptions, rgd => e.OldItems.Contains(((GroupDescriptionWrapper)rgd).InnerDescription));
								break;
						}
					};
				}
				return groupDescriptions;
			}
		}

		/// <summary>
		/// Gets a collection of top-level groups.
		/// </summary>
		System.Collections.ObjectModel.ReadOnlyObservableCollection<object> ICollectionView.Groups
		{
			get { return CreateGroups(); }
		}

		/// <summary>
		/// Gets the current item in the view.
		/// </summary>
		public object CurrentItem
		{
			get { return ((ICollectionView)this).CurrentItem; }
		}

		object ICollectionView.CurrentItem
		{
			get
			{
				// The current item is a row on the live view and is returned as its item.
				var currentViewRow = (ViewRow)LiveCollectionView.CurrentItem;
				if (currentViewRow == null) return null;
				return currentViewRow.ValueInternal;
			}
		}

		/// <summary>
		/// Gets the position of the current item in the view.
		/// </summary>
		int ICollectionView.CurrentPosition
		{
			get { return LiveCollectionView.CurrentPosition; }
		}

		event CurrentChangingEventHandler ICollectionView.CurrentChanging
		{
			add { LiveCollectionView.CurrentChanging += value; }
			remove { LiveCollectionView.CurrentChanging -= value; }
		}

		event EventHandler ICollectionView.CurrentChanged
		{
			add { LiveCollectionView.CurrentChanged += value; }
			remove { LiveCollectionView.CurrentChanged -= value; }
		}

		/// <summary>
		/// Gets a value that indicates whether the position of the current item is past the end of the view.
		/// </summary>
		bool ICollectionView.IsCurrentAfterLast
		{
			get { return LiveCollectionView.IsCurrentAfterLast; }
		}

		/// <summary>
		/// Gets a value that indicates whether the position of the current item is before the beginning of the view.
		/// </summary>
		bool ICollectionView.IsCurrentBeforeFirst
		{
			get { return LiveCollectionView.IsCurrentBeforeFirst; }
		}

		bool ICollectionView.MoveCurrentTo(object item)
		{
			// When no row holds the item, null is passed, which clears the current item.
			return LiveCollectionView.MoveCurrentTo(Rows.AsEnumerable().FirstOrDefault(r => object.Equals(r.ValueInternal, item)));
		}

		bool ICollectionView.MoveCurrentToFirst()
		{
			return LiveCollectionView.MoveCurrentToFirst();
		}

		bool ICollectionView.MoveCurrentToLast()
		{
			return LiveCollectionView.MoveCurrentToLast();
		}

		bool ICollectionView.MoveCurrentToNext()
		{
			return LiveCollectionView.MoveCurrentToNext();
		}

		bool ICollectionView.MoveCurrentToPosition(int position)
		{
			return LiveCollectionView.MoveCurrentToPosition(position);
		}

		bool ICollectionView.MoveCurrentToPrevious()
		{
			return LiveCollectionView.MoveCurrentToPrevious();
		}

		object IEditableCollectionView.AddNew()
		{
			return ((ViewRow)LiveEditableCollectionView.AddNew()).ValueInternal;
		}

		bool IEditableCollectionView.CanAddNew
		{
			get { return LiveEditableCollectionView.CanAddNew; }
		}

		void IEditableCollectionView.CancelNew()
		{
			LiveEditableCollectionView.CancelNew();
		}

		void IEditableCollectionView.CommitNew()
		{
			LiveEditableCollectionView.CommitNew();
		}

		object IEditableCollectionView.CurrentAddItem
		{
			get
			{
				var row = (ViewRow)LiveEditableCollectionView.CurrentAddItem;
				if (row == null) return null;
				return row.ValueInternal;
			}
		}

		bool IEditableCollectionView.IsAddingNew
		{
			get { return LiveEditableCollectionView.IsAddingNew; }
		}

		NewItemPlaceholderPosition IEditableCollectionView.NewItemPlaceholderPosition
		{
			get { return LiveEditableCollectionView.NewItemPlaceholderPosition; }
			set { LiveEditableCollectionView.NewItemPlaceholderPosition = value; }
		}

		bool IEditableCollectionView.CanCancelEdit
		{
			get { return LiveEditableCollectionView.CanCancelEdit; }
		}

		void IEditableCollectionView.CancelEdit()
		{
			LiveEditableCollectionView.CancelEdit();
		}

		void IEditableCollectionView.CommitEdit()
		{
			LiveEditableCollectionView.CommitEdit();
		}

		object IEditableCollectionView.CurrentEditItem
		{
			get
			{
				var row = (ViewRow)LiveEditableCollectionView.CurrentEditItem;
				if (row == null) return null;
				return row.ValueInternal;
			}
		}

		void IEditableCollectionView.EditItem(object item)
		{
			var row = AsViewRow(item);
			if (row != null)
				LiveEditableCollectionView.EditItem(row);
		}

		bool IEditableCollectionView.IsEditingItem
		{
			get { return LiveEditableCollectionView.IsEditingItem; }
		}

		bool IEditableCollectionView.CanRemove
		{
			get { return LiveEditableCollectionView.CanRemove; }
		}

		/// <summary>
		/// Items with no matching row are silently ignored.
		/// </summary>
		void IEditableCollectionView.Remove(object item)
		{
			var row = AsViewRow(item);
			if (row != null)
				LiveEditableCollectionView.Remove(row);
		}

		void IEditableCollectionView.RemoveAt(int index)
		{
			LiveEditableCollectionView.RemoveAt(index);
		}


		bool ICollectionView.Contains(object item)
		{
			return ((IList)this).Contains(item);
		}

		/// <summary>
		/// Gets or sets the culture information used by the view.
		/// </summary>
		CultureInfo ICollectionView.Culture
		{
			get { return LiveCollectionView.Culture; }
			set { LiveCollectionView.Culture = value; }
		}

		bool ICollectionView.IsEmpty
		{
			get { return LiveCollectionView.IsEmpty; }
		}

		IDisposable ICollectionView.DeferRefresh()
		{
			return DeferRefresh();
		}

		/// <summary>
		/// Used to create deferred refresh scope.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual IDisposable DeferRefresh()
		{
			// The live view's refresh is deferred first and released last, so maintenance ends
			// before the refresh runs.
			var liveViewDiposer = this.LiveCollectionView.DeferRefresh();
			var viewDiposer = DeferMaintenance();

			return Utils.Disposable.Create(() =>
			{
				viewDiposer.Dispose();
				liveViewDiposer.Dispose();
			});
		}

		void ICollectionView.Refresh()
		{
			this.LiveCollectionView.Refresh();
		}

		System.Collections.IEnumerable ICollectionView.SourceCollection
		{
			// Exposes items instead of rows while keeping this view as the owner of the
			// collection.
			get { return new SourceCollectionDecorator(LiveCollectionView.SourceCollection.Cast<ViewRow>().Select(r => r.ValueInternal), this); }
		}
		#endregion
	}
}
