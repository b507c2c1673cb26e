/*
 * A typed row that stores its item in the untyped base ValueInternal and casts it back to T on
 * read. It exposes the owning view implementation as ViewImpl<T>. Property notifications built
 * from a RowChange carry the changed property's name when the change's extra info is a
 * PropertyDescriptor.
 */
namespace C1.LiveLinq.LiveViews
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Linq.Expressions;
	using C1.LiveLinq.Linq;
	using System.Reflection;

	/// <summary>
	/// Represents a row in a <see cref="T:View&lt;T&gt;"/>.
	/// </summary>
	/// <typeparam name="T">Type of row items.</typeparam>
	[DebuggerDisplay("{Item}", Type = "ViewRow")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class ViewRow<T> : ViewRow
	{
		internal ViewImpl<T> TypedImpl
		{
			get { return (ViewImpl<T>)viewImpl; }
		}

		/// <summary>
		/// Gets the typed row item.
		/// </summary>
		public T Item
		{
			get
			{
				return (T)ValueInternal;
			}
			set
			{
				ValueInternal = value;
			}
		}

		internal bool ValueEquals(T other)
		{
			return EqualityComparer<T>.Default.Equals(Item, other);
		}

		internal ViewRow(T item, ViewImpl<T> view) : base(view, item) { }

		private static string GetChangedPropertyName(RowChange<T> change)
		{
			var prop = change.AdditonalInfo as PropertyDescriptor;
			// Yields null when no PropertyDescriptor is attached, and OnPropertyChanged receives
			// that null as is.
			return prop == null ? null : prop.Name;
		}

		internal void OnPropertyChanged(RowChange<T> change)
		{
			OnPropertyChanged(GetChangedPropertyName(change));
		}

		internal static PropertyInfo ItemProperty = typeof(ViewRow<T>).GetProperty("Item", typeof(T));
		internal static readonly ParameterExpression RowParameter = Expression.Parameter(typeof(ViewRow<T>), "row");
		/// <summary>
		/// A shared row.Item expression over a single row parameter, for building lambdas that read
		/// a row's item.
		/// </summary>
		internal static readonly Expression ItemAccessExpression = Expression.Property(RowParameter, ItemProperty);
	}
}
