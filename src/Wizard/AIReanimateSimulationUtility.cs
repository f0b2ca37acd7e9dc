using System.Collections.Generic;

namespace Wizard
{
	/// <summary>Reanimate: the follower of the highest cost up to the given cost among the owner's side's destroyed cards.</summary>
	public static class AIReanimateSimulationUtility
	{
		/// <summary>The base id of the card reanimated, or -1 when none qualifies.</summary>
		public static int EvalReanimateTokenID( AIVirtualCard tagOwner, int cost, List<int> playPtn )
		{
			var field = tagOwner.SelfField;
			var destroyed = tagOwner.IsAlly ? field.AllyDestroyedCards : field.EnemyDestroyedCards;
			AIVirtualCard found = null;
			foreach( var card in destroyed )
			{
				if( card.IsUnit && card.BaseCost <= cost && ( found == null || card.BaseCost > found.BaseCost ) ) found = card;
			}
			return found == null ? -1 : found.BaseId;
		}
	}
}
