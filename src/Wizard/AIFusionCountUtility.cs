/*
 * Counts how many fusion ingredients of a card pass a filter list. GetFusionCount gathers the
 * ingredients from the card, or from its pre-transform form. During a fusion action by that same
 * card, it also adds the selected targets. GetNowFusionCount uses only the ingredients the card
 * holds now.
 */
using System.Collections.Generic;

namespace Wizard
{

	/// <summary>
	/// 融合カードを装備させるために合致している数を計算するクラス
	/// </summary>
	public static class AIFusionCountUtility
	{
		public static int GetFusionCount( AIVirtualCard tagOwner, List<AIScriptTokenBase> argList, List<int> playPtn, AISituationInfo situation )
		{
			List<AIVirtualCard> candidates = null;
			if ( tagOwner.FusionIngredients != null )
			{
				// The ingredients are copied into a new list, so adding targets later leaves the
				// ingredient list itself unchanged.
				candidates = new List<AIVirtualCard>( tagOwner.FusionIngredients.CardList );
			}
			else if ( tagOwner.BeforeTransformCard != null && tagOwner.BeforeTransformCard.FusionIngredients != null )
			{
				// A transformed card without its own ingredients falls back to the ingredients of
				// the card it came from.
				candidates = new List<AIVirtualCard>( tagOwner.BeforeTransformCard.FusionIngredients.CardList );
			}
			if ( situation != null )
			{
				// 融合アクションの場合はまだ場に繋げられているだけなので、標的リストにも入れておく
				AIFusionSituationInfo fSituation = situation as AIFusionSituationInfo;
				if ( fSituation != null && fSituation.Actor.IsSameCard( tagOwner ) )
				{
					// AddRangeToList receives candidates, which may still be null when the card
					// has no ingredients yet.
					if ( fSituation.IsTargetExists( AIScriptTokenArgType.TARGET_SELECT ) )candidates = AIParamQuery.AddRangeToList( fSituation.GetSituationTarget( AIScriptTokenArgType.TARGET_SELECT ).Targets, candidates, false );
				}
			}
			if ( candidates == null || candidates.Count <= 0 ) return 0;

			// The caller's filter list is reversed in place before filtering, so its order is
			// changed after the call.
			argList.Reverse();
			List<AIVirtualCard> countHit = AIFilteringUtility.MultipleFiltering( candidates, argList, tagOwner, playPtn, situation, true );
			return countHit == null ? 0 : countHit.Count;
		}

		public static int GetNowFusionCount( AIVirtualCard tagOwner, List<AIScriptTokenBase> filters, List<int> playPtn )
		{
			if ( tagOwner.FusionIngredients == null ) return 0;

			// No situation is passed here, so only the ingredients held now are filtered.
			List<AIVirtualCard> countHit = AIFilteringUtility.MultipleFiltering( tagOwner.FusionIngredients.CardList, filters, tagOwner, playPtn, null, true );
			return countHit == null ? 0 : countHit.Count;
		}
	}//AIFusionCountUtility
}
