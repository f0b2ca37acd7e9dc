using System;
using System.Collections.Generic;

/// <summary>Searches over sequences.</summary>
public static class EnumerableExtensions
{
	/// <summary>The first element with the largest key; the default for an empty sequence.</summary>
	public static T FindMax<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector) where TKey : IComparable<TKey>
	{
		T best = default(T);
		TKey bestKey = default(TKey);
		bool found = false;
		foreach (T item in source) {
			TKey key = keySelector(item);
			if (!found || key.CompareTo(bestKey) > 0) {
				best = item;
				bestKey = key;
				found = true;
			}
		}
		return best;
	}
}
