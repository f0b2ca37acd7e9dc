using System.Collections.Generic;

namespace Wizard
{
	/// <summary>Query helpers of the AI; lists are made on the first add.</summary>
	public class AIParamQuery
	{
		public static List<T> AddElementToList<T>( T element, List<T> list, bool isUnique = true )
		{
			if( list == null ) list = new List<T>();
			if( !isUnique || !list.Contains( element ) ) list.Add( element );
			return list;
		}
	}
}
