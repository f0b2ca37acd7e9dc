using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
	/// <summary>
	/// Heal counts of the owner's side on its own turns: the heals already made (PLAYED, from the
	/// field's heal records) and the heals of the simulation (PLAYPTN, the healed cards' counts on
	/// the field), both when no source is named, as the draw count reads its range.
	/// </summary>
	public static class AIHealSimulationUtility
	{
		public static int GetSelfTurnHealCountAll( AIVirtualCard owner, AIVirtualField field, List<AIScriptTokenBase> filters, List<int> playPtn, AISituationInfo situation, AIScriptTokenArgType countType )
		{
			return GetSelfTurnHealCountAtCountType( owner, field, filters, playPtn, situation, countType, AIScriptTokenArgType.NONE );
		}

		public static int GetSelfTurnHealCountAtCountType( AIVirtualCard owner, AIVirtualField field, List<AIScriptTokenBase> filters, List<int> playPtn, AISituationInfo situation, AIScriptTokenArgType countType, AIScriptTokenArgType repeatType )
		{
			int count = 0;
			if( repeatType != AIScriptTokenArgType.PLAYPTN ) count += GetHealCountOfPlayed( owner, field, filters, playPtn, situation, countType );
			if( repeatType != AIScriptTokenArgType.PLAYED ) count += GetHealCountOfSimulation( owner, field, filters, playPtn, situation );
			return count;
		}

		/// <summary>Recorded heals of this turn (TURN) or of the game (GAME); 0 for any other count type.</summary>
		static int GetHealCountOfPlayed( AIVirtualCard owner, AIVirtualField field, List<AIScriptTokenBase> filters, List<int> playPtn, AISituationInfo situation, AIScriptTokenArgType countType )
		{
			int turn;
			switch( countType )
			{
				case AIScriptTokenArgType.TURN: turn = field.Turn; break;
				case AIScriptTokenArgType.GAME: turn = -1; break;
				default: return 0;
			}
			var healed = field.HealRecorderCollection.GetHealedCards( owner.IsAlly, turn );
			return AIFilteringUtility.MultipleFiltering( healed, filters, owner, playPtn, situation, false ).Count;
		}

		static int GetHealCountOfSimulation( AIVirtualCard owner, AIVirtualField field, List<AIScriptTokenBase> filters, List<int> playPtn, AISituationInfo situation )
		{
			var cards = owner.IsAlly ? field.CardListSet.AllyClassAndInplayCards : field.CardListSet.EnemyClassAndInplayCards;
			return AIFilteringUtility.MultipleFiltering( cards, filters, owner, playPtn, situation ).Sum( c => c.HealCount );
		}
	}
}
