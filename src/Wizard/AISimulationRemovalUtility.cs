using System.Collections.Generic;

namespace Wizard
{
	/// <summary>Which cards a removal skill takes in the simulation.</summary>
	public static class AISimulationRemovalUtility
	{
		/// <summary>
		/// Gain of removing a card for the side isAllySide: an opponent card gains its field value,
		/// an own card loses it (its leave bonus counts for the card's side either way).
		/// </summary>
		private static float RemovalGain( AIVirtualCard card, bool isAllySide, List<int> playPtn )
		{
			float value = AIEvaluateTagExtension.EvaluateValueOnField( card, playPtn, true, true, true, false ) - AIEvaluateTagExtension.GetAllLeaveBonus( card, playPtn, true );
			return card.IsAlly == isAllySide ? -value : value;
		}

		/// <summary>The target with the most (Best) or least (Worst) gain for the owner's side; leaders and independent cards are not taken.</summary>
		public static AIVirtualCard SelectRemovalTarget( List<AIVirtualCard> candidates, AIVirtualCard owner, AIVirtualField field, List<int> playPtn, AISelectTargetPattern pattern, AIRemovalType type )
		{
			var sorted = Sort( candidates, owner.IsAlly, playPtn, pattern );
			return sorted.Count > 0 ? sorted[0] : null;
		}

		/// <summary>The count targets of most (Best) or least (Worst) gain for the ally side.</summary>
		public static List<AIVirtualCard> SelectMultipleRemovalTargets( List<AIVirtualCard> candidates, AIVirtualField field, List<int> playPtn, AISelectTargetPattern pattern, AIRemovalType type, int count )
		{
			var sorted = Sort( candidates, true, playPtn, pattern );
			return sorted.GetRange( 0, System.Math.Min( System.Math.Max( 0, count ), sorted.Count ) );
		}

		private static List<AIVirtualCard> Sort( List<AIVirtualCard> candidates, bool isAllySide, List<int> playPtn, AISelectTargetPattern pattern )
		{
			var list = candidates == null ? new List<AIVirtualCard>() : candidates.FindAll( c => !c.IsLeader && !c.IsDead && !c.IsIndependent );
			// OrderBy keeps the candidates' order on ties.
			var sign = pattern == AISelectTargetPattern.Best ? -1f : 1f;
			return new List<AIVirtualCard>( System.Linq.Enumerable.OrderBy( list, c => sign * RemovalGain( c, isAllySide, playPtn ) ) );
		}
	}
}
