namespace C1.LiveLinq.LiveViews
{
	using System.ComponentModel;

	/// <summary>
	/// Represents a result view of aggregate functions (such as Max, Min, Average, etc.).
	/// </summary>
	/// <remarks>
	/// The aggregate function may produce zero or only one row.
	/// </remarks>
	/// <example>
	/// <code><![CDATA[
	/// var averageAge = new ObservableCollection<Person>(...)
	///	                     .AsLive()
	///	                     .Average(p => p.Age);
	///	Assert.AreEqual(averageAge.Value , 38.5);
	///	]]></code>
	/// This <see cref="T:AggregationView&lt;TSource, TResult&gt;"/> calculates the agerage value of all Persons's age. 
	/// </example>
	/// <typeparam name="TSource">The type of the source.</typeparam>
	/// <typeparam name="TResult">The type of the result.</typeparam>
	public class AggregationView<TSource, TResult> : View<TResult>, IValueView, INotifyPropertyChanged
	{
		/// <summary>
		/// Kept in a field so the change handler stays reachable for as long as this view exists.
		/// </summary>
		private ChangeHandlerRef<RowChange<TResult>> _changed;
		
		internal AggregationView(AggregationOperation<TSource, TResult> impl)
			: base(impl)
		{
			// The event args are created once and reused for every change notification.
			var valueChanged = new PropertyChangedEventArgs("Value");

			// Any row change in the aggregate raises PropertyChanged for "Value", so bindings
			// re-read Value instead of rows.
			this._changed = new ChangeHandlerRef<RowChange<TResult>>
			{
				Changed = (s, e) => this._propertyChanged(this, valueChanged)
			};
			// The handler is added to the root operation's change events and is never removed in
			// this code.
			RootOp.ChangeEvents.Add(this._changed);
		}

		/// <summary>
		/// Gets the value of this to the result view of aggregate functions (such as Max, Min, Average, etc.).
		/// </summary>
		/// <remarks>
		/// <para>
		/// For example, 
		/// 
		/// <code><![CDATA[
		/// var averageAge = new ObservableCollection<Person>(...)
		///	                     .AsLive()
		///	                     .Average(p => p.Age);
		///	Assert.AreEqual(averageAge.Value , 38.5);
		///	]]></code>
		/// This <see cref="T:AggregationView&lt;TSource, TResult&gt;"/> calculates the agerage value of all Persons's age. 
		/// </para>
		/// </remarks>
		public TResult Value
		{
			get { return ((AggregationOperation<TSource, TResult>)RootOp).Value; }
		}

		object IValueView.Value
		{
			get { return Value; }
		}
		
		/// <summary>
		/// Calls GetValue with false, while Value reads the operation's Value property; use this
		/// method where the other read path must be avoided.
		/// </summary>
		internal TResult GetValueSafe()
		{
			return ((AggregationOperation<TSource, TResult>)RootOp).GetValue(false);
		}
	}
}
