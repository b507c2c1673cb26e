/*
 * Next atomically increments one static counter, so concurrent callers get distinct values, with 1
 * first.
 */
using System.Threading;

internal class SequenceCounter
{
	private static long current;

	internal static long Current
	{
		get { return current; }
	}

	internal static long Next()
	{
		return Interlocked.Increment(ref current);
	}
}
