using System.Collections.Generic;

namespace Wizard
{
	/// <summary>Puts token cards in play on the virtual field, from the battle's token cards by id.</summary>
	public static class AISummonTokenUtility
	{
		public enum TokenType
		{
			Normal,
			Reanimate,
		}

		/// <summary>Tokens that find no room on the side are lost.</summary>
		public static List<AIVirtualCard> SummonTokenOnVirtualField( List<int> tokenIds, AIVirtualCard tagOwner, AIVirtualField field, AISituationInfo situation, bool isAlly, TokenType type = TokenType.Normal, bool isFromDestroyed = false )
		{
			var summoned = new List<AIVirtualCard>();
			foreach( var id in tokenIds )
			{
				var source = field.AI.tokenManager.GetTokenFromId( id, isAlly );
				if( source == null )
				{
					AIConsoleUtility.LogError( "AISummonTokenUtility: no token " + id );
					continue;
				}
				var card = field.ParamQuery.processToken( source, field, tagOwner );
				card.IsAlly = isAlly;
				if( !field.AddInplayCard( card ) ) break;
				summoned.Add( card );
			}
			return summoned;
		}
	}
}
