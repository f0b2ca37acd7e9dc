using System.Collections.Generic;

namespace Wizard
{
	/// <summary>Tokens a play puts on the field.</summary>
	public static class AIPlayTokenSimulationUtility
	{
		/// <summary>Ids of the ally-side tokens the actor's PlayToken and FanfareToken tags summon, or null.</summary>
		public static List<int> GetAllySideTokenIdsOfPlaySituation( AIVirtualField field, AIVirtualCard actor, List<int> playPtn, AISituationInfo situation )
		{
			List<int> ids = null;
			var tags = actor.GetPassedOtherTags( AIPlayTagType.PlayToken, playPtn, situation );
			tags.AddRange( actor.GetPassedOtherTags( AIPlayTagType.FanfareToken, playPtn, situation ) );
			foreach( var tag in tags )
			{
				var token = tag.ArgumentExpressions as AICommonTokenArgument;
				if( token != null && token.IsTokenAlly() ) ids = AIParamQuery.AddRangeToList( token.GetTokenIds( actor, playPtn, situation ), ids, false );
				var summon = tag.ArgumentExpressions as AIWhenPlaySummonToken;
				if( summon != null ) ids = AIParamQuery.AddRangeToList( summon.GetAllyTokenIdList( actor, field, playPtn, situation, true ), ids, false );
			}
			return ids;
		}
	}
}
