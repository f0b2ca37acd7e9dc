/*
 * True only for a non-null sequence with at least one element.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cute
{
	public static class CollectionExtension
	{
		public static bool IsNotNullOrEmpty<T>( this IEnumerable<T> source )
		{
			return source != null && source.Any();
		}
	}
}
