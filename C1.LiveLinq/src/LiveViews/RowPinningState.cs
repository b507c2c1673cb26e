namespace C1.LiveLinq.LiveViews
{
	using System.ComponentModel;
	using System.Linq.Expressions;
	using C1.LiveLinq.Linq;

	/// <summary>
	/// Represents the pinning state of a row.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class RowPinningState
	{
		/// <summary>
		/// Signed pin counter: a positive value means the row is pinned, a negative value means it
		/// is reverse-pinned, and zero means neither.
		/// </summary>
		internal int PinCount;

		internal bool IsPinned
		{
			get { return PinCount > 0; }
		}

		internal bool IsReversePinned
		{
			get { return PinCount < 0; }
		}

		/// <summary>
		/// Gets a copy of this <see cref="T:RowPinningState"/>.
		/// </summary>
		public RowPinningState Clone()
		{
			// The copy carries only the counter, so changing the copy never affects this instance.
			return new RowPinningState { PinCount = this.PinCount };
		}

		/// <summary>
		/// Provides a default value of <see cref="T:RowPinningState"/>.
		/// </summary>
		public static RowPinningState Default = new RowPinningState();
	}
}
