namespace C1.LiveLinq.LiveViews
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Collections;

	/// <summary>
	/// Represents a group in a <see cref="T:View&lt;T&gt;"/>.
	/// </summary>
	/// <typeparam name="TKey">Group key type.</typeparam>
	/// <typeparam name="TElement">Type of element in a group.</typeparam>
	[DebuggerDisplay(@"\{ Count= {Count}, Key= {Key} \}")]
	[DebuggerTypeProxy(typeof(GroupViewDebugProxy))]
	public sealed class GroupView<TKey, TElement> : View<TElement>, IGrouping<TKey, TElement>
	{
		/// <summary>
		/// The impl must also implement IGrouping&lt;TKey, ViewRow&lt;TElement&gt;&gt;, or Key
		/// returns null through the 'as' cast and then throws.
		/// </summary>
		internal GroupView(ViewImpl<TElement> impl)
			: base(impl)
		{
		}

		/// <summary>
		/// Gets the group key.
		/// </summary>
		public TKey Key
		{
			get
			{
				// The key comes from the root operation, not from any element, so an empty group
				// still has a key.
				return (RootOp as IGrouping<TKey, ViewRow<TElement>>).Key;
			}
		}

		internal IEnumerable<TElement> Content
		{
			get { return this; }
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			// The braces are passed as arguments because a literal '{' in a format string would be
			// read as a placeholder.
			return String.Format("{0} Count = {1}, Key = {2} {3}", '{', RootOp.Count, Key, '}');
		}

		/// <summary>
		/// Despite the name this loads nothing; it returns null when TKeySource does not match the
		/// operation's actual key source type.
		/// </summary>
		internal GroupingOperation<TKeySource, TKey, TElement> EnsureLoaded<TKeySource>()
		{
			return RootOp as GroupingOperation<TKeySource, TKey, TElement>;
		}

		/// <summary>
		/// Gets the source view from that this one is obtained.
		/// </summary>
		/// <returns>A <see cref="T:View"/> related to this one.</returns>
		public View Parent
		{
			// RootOp must be a ViewOperation; otherwise the 'as' cast yields null and this getter
			// throws.
			get
			{
				return (RootOp as ViewOperation).Source.Wrapper;
			}
		}

		#region View methods

		/// <summary>
		/// Specifies how this <see cref="T:View"/> maintains its contents; 
		/// that is, when the results are refreshed and in what way.
		/// </summary>
		public override ViewMaintenanceMode MaintenanceMode
		{
			// A group has no maintenance state of its own, so every maintenance member forwards to
			// the parent view and affects all of its groups.
			get { return Parent.MaintenanceMode; }
			set { Parent.MaintenanceMode = value; }
		}

		/// <summary>
		/// Specifies if this <see cref="T:View"/> uses deferred view maintenance.
		/// </summary>
		public override bool DeferredMaintenance
		{
			get { return Parent.DeferredMaintenance; }
		}

		/// <summary>
		/// Rebuilds the view, throwing out all cached data and refetching everything from underlying data sources.
		/// </summary>
		public override void Rebuild()
		{
			Parent.Rebuild();
		}

		/// <summary>
		/// Maintains the view, scanning underlying data sources for changes.
		/// </summary>
		public override void Maintain()
		{
			Parent.Maintain();
		}

		/// <summary>
		/// Purge any empty groups from this view.
		/// </summary>
		public override void PurgeEmptyGroups()
		{
			Parent.PurgeEmptyGroups();
		}

		#endregion

		/// <summary>
		/// Descriptors used to bind to Key and Content by name.
		/// </summary>
		internal static readonly PropertyDescriptor KeyDescriptor = new NamedPropertyDescriptor(typeof(GroupView<TKey, TElement>), "Key");
		internal static readonly PropertyDescriptor ContentDescriptor = new NamedPropertyDescriptor(typeof(GroupView<TKey, TElement>), "Content");
	}
}
