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

		public static List<T> AddRangeToList<T>( List<T> elements, List<T> list, bool isUnique = true )
		{
			if( elements == null ) return list;
			foreach( var element in elements ) list = AddElementToList( element, list, isUnique );
			return list;
		}

		/// <summary>A virtual card of a token the battle made: its numbers, on no side yet.</summary>
		public AIVirtualCard processToken( BattleCardBase token, AIVirtualField field, AIVirtualCard source = null )
		{
			var card = new AIVirtualCard( field, token, source == null || source.IsAlly );
			card.Attack = card.BaseAttack = token.Atk;
			card.Life = card.MaxLife = card.BaseLife = token.Life;
			card.Cost = card.BaseCost = token.Cost;
			return card;
		}
	}
}
