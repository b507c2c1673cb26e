namespace C1.LiveLinq.LiveViews
{
	using System;
	using System.Diagnostics;
	using System.Linq;
	using System.Linq.Expressions;

	/// <summary>
	/// Represents a sorted view.
	/// </summary>
	/// <typeparam name="T">Type of elements.</typeparam>
	/// <see cref="T:View&lt;T&gt;"/>
	/// <see cref="T:GroupView&lt;T&gt;"/>
	public class OrderedView<T> : View<T>
	{
		internal OrderedView(OrderedOperation<T> impl)
			: base(impl)
		{
		}

		/// <summary>
		/// Performs a subsequent ordering of the rows in a sequence in ascending order according to a comparer.
		/// </summary>
		/// <typeparam name="TKey">Type of key.</typeparam>
		/// <param name="keySelector">A lambda expression that specifies the members to compare. 
		///   The type parameter of the expression is of type  <typeparam name="T">Type of elements</typeparam>.
		/// </param>
		/// <returns>An <see cref="T:OrderedView`1"/>.</returns>
		/// <remarks>
		/// <para>
		/// Example,
		/// <code><![CDATA[
		/// var consumersAndAgeGroups = persons.OrderBy(p => p.Age 
		///		                               .GroupBy(p => p.Age)
		///		                               .ThenBy(e => e.Key);         
		///	foreach (var ageGroup in consumersAndAgeGroups)
		///	{
		///		Debug.WriteLine("Age Group: {0}", ageGroup.Key);
		///		for(int i = 0; i < test.Count; i++)
		///		{
		///			Debug.WriteLine(ageGroup.Content[i]);
		///		}
		///	}
		///	]]></code>
		/// This result group objects are ordered by key value in ascending order. 
		/// Name values that have the same values of key are then sorted in ascending order. 
		/// </para>
		/// </remarks>
		public OrderedView<T> ThenBy<TKey>(Expression<Func<T, TKey>> keySelector)
		{
			return AddOrdering<TKey>(keySelector, true);
		}

		/// <summary>
		/// Performs a subsequent ordering of the rows in a sequence in ascending order according to a comparer.
		/// </summary>
		/// <typeparam name="TKey">Type of key.</typeparam>
		/// <param name="keySelector">A lambda expression that specifies the members to compare. The type parameter of the expression is of type <typeparam name="T">Type of elements</typeparam></param>
		/// <returns>An <see cref="T:OrderedView`1"/>.</returns>
		/// <remarks>
		/// <para>
		/// Example:
		/// <code><![CDATA[
		/// var consumersAndAgeGroups = persons.OrderBy(p => p.Age 
		///		                               .GroupBy(p => p.Age)
		///		                               .ThenByDescending(e => e.Key);         
		///	foreach (var ageGroup in consumersAndAgeGroups)
		///	{
		///		Debug.WriteLine("Age Group: {0}", ageGroup.Key);
		///		for(int i = 0; i < test.Count; i++)
		///		{
		///			Debug.WriteLine(ageGroup.Content[i]);
		///		}
		///	}]]></code>This result group objects are ordered by key value in descending order. 
		/// Name values that have the same values of key are then sorted in ascending order. 
		/// </para>
		/// </remarks>
		public OrderedView<T> ThenByDescending<TKey>(Expression<Func<T, TKey>> keySelector)
		{
			return AddOrdering<TKey>(keySelector, false);
		}

		/// <summary>
		/// Builds a new view rather than changing this one: the existing comparers are copied into
		/// an array one slot longer and the new key step goes last. For example, two existing steps
		/// become three, with the new step at index 2.
		/// </summary>
		internal OrderedView<T> AddOrdering<TKey>(Expression<Func<T, TKey>> keySelector, bool ascending)
		{
			var wrapper = RootOp as OrderedOperation<T>;
			var comp = new OrderingStepBase<T>[wrapper.Comparers.Length + 1];
			Array.Copy(wrapper.Comparers, comp, wrapper.Comparers.Length);
			// The new step ranks after every earlier step, so it only orders rows whose earlier
			// keys are equal.
			comp[comp.Length - 1] = new ExpressionOrderingStep<T, TKey>(C1.LiveLinq.Expressions.Lambda.ToFunc(keySelector), ascending);

			// The new ordering sits on this view's own source, not on this view, so the rows are
			// sorted once by the full comparer chain.
			return new OrderedOperation<T>(wrapper.Source.Wrapper, comp).Wrapper;
		}
	}
}
