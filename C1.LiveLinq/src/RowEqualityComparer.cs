/*
 * Compares view rows with object.Equals on the rows themselves and hashes them the same way; the
 * private constructor leaves Instance as the only comparer.
 */
using System.Collections.Generic;
using C1.LiveLinq.LiveViews;

internal class RowEqualityComparer : IEqualityComparer<ViewRow>
{
	private RowEqualityComparer()
	{
	}

	private ViewRow GetKey(ViewRow row)
	{
		return row;
	}

	public bool Equals(ViewRow x, ViewRow y)
	{
		return object.Equals(GetKey(x), GetKey(y));
	}

	public int GetHashCode(ViewRow obj)
	{
		return GetKey(obj).GetHashCode();
	}

	public static readonly RowEqualityComparer Instance = new RowEqualityComparer();
}
