using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
	/// <summary>
	/// Matches cards against filter tokens; every filter must hold. A comparison filter
	/// (LIFE_INF ... COST_EQL) takes the value of the filter after it. Filters this simulation
	/// does not keep hold for every card.
	/// </summary>
	public static class AIFilteringUtility
	{
		public static bool CheckMatchTargetFiltering( AIVirtualCard target, List<AIVirtualCard> candidates, List<AIScriptTokenBase> filters, List<int> playPtn, AIVirtualCard owner, AISituationInfo situation )
		{
			if( target == null ) return false;
			if( candidates != null && !candidates.Contains( target ) ) return false;
			return IsMatch( target, filters, playPtn, owner, situation );
		}

		public static List<T> MultipleFiltering<T>( List<T> candidates, List<AIScriptTokenBase> filters, AIVirtualCard owner, List<int> playPtn, AISituationInfo situation, bool isBlockDead = true ) where T : AIVirtualCard
		{
			if( candidates == null ) return new List<T>();
			return candidates.Where( c => c != null && !( isBlockDead && c.IsDead ) && IsMatch( c, filters, playPtn, owner, situation ) ).ToList();
		}

		public static List<AIVirtualCard> FilteringForFollowerOnly( List<AIVirtualCard> candidates, AIVirtualCard owner, List<AIScriptTokenBase> filters, List<int> playPtn, AISituationInfo situation, bool isBlockDead )
		{
			return MultipleFiltering( candidates, filters, owner, playPtn, situation, isBlockDead ).Where( c => c.IsUnit ).ToList();
		}

		/// <summary>Cards a status change can reach (followers and leaders); amulets only with isIncludeAmulet.</summary>
		public static List<AIVirtualCard> FilteringForStatusEffectiveAbility( List<AIVirtualCard> candidates, AIVirtualCard owner, List<AIScriptTokenBase> filters, List<int> playPtn, AISituationInfo situation, bool isIncludeAmulet, bool isBlockDead )
		{
			return MultipleFiltering( candidates, filters, owner, playPtn, situation, isBlockDead ).Where( c => isIncludeAmulet || !c.IsAmulet ).ToList();
		}

		private static bool IsMatch( AIVirtualCard card, List<AIScriptTokenBase> filters, List<int> playPtn, AIVirtualCard owner, AISituationInfo situation )
		{
			if( filters == null ) return true;
			for( int i = 0; i < filters.Count; i++ )
			{
				var arg = filters[i] as AIScriptArgumentToken;
				if( arg == null ) continue;
				if( arg.ArgumentType >= AIScriptTokenArgType.LIFE_INF )
				{
					float value = i + 1 < filters.Count ? filters[++i].Eval( owner, playPtn, card.SelfField, situation ) : 0f;
					if( !Compare( card, arg.ArgumentType, value ) ) return false;
				}
				else if( !IsMatch( card, arg.ArgumentType, owner, situation ) )
				{
					return false;
				}
			}
			return true;
		}

		private static bool IsMatch( AIVirtualCard card, AIScriptTokenArgType type, AIVirtualCard owner, AISituationInfo situation )
		{
			switch( type )
			{
				case AIScriptTokenArgType.ALLY: return owner != null && card.IsAlly == owner.IsAlly;
				case AIScriptTokenArgType.OPPONENT: return owner != null && card.IsAlly != owner.IsAlly;
				case AIScriptTokenArgType.SELF: return card.IsSameCard( owner );
				case AIScriptTokenArgType.OTHER_FOLLOWER: return card.IsUnit && !card.IsSameCard( owner );
				case AIScriptTokenArgType.CLASS: return card.IsLeader;
				case AIScriptTokenArgType.FOLLOWER:
				case AIScriptTokenArgType.FOLLOWER_CARD_TYPE: return card.IsUnit;
				case AIScriptTokenArgType.AMULET: return card.IsAmulet;
				case AIScriptTokenArgType.FOLLOWER_AND_AMULET: return card.IsUnit || card.IsAmulet;
				case AIScriptTokenArgType.EVOLVED_FOLLOWER: return card.IsUnit && card.IsEvolution;
				case AIScriptTokenArgType.DAMAGED_FOLLOWER: return card.IsUnit && card.Life < card.MaxLife;
				case AIScriptTokenArgType.NO_DAMAGED_FOLLOWER: return card.IsUnit && card.Life >= card.MaxLife;
				case AIScriptTokenArgType.GUARD: return card.IsGuard;
				case AIScriptTokenArgType.KILLER: return card.IsKiller;
				case AIScriptTokenArgType.DRAIN: return card.IsDrain;
				case AIScriptTokenArgType.IN_HAND: return card.IsInHand;
				case AIScriptTokenArgType.IN_PLAY: return card.IsOnField;
				case AIScriptTokenArgType.ATTACKER:
				case AIScriptTokenArgType.PLAYED_CARD:
				case AIScriptTokenArgType.TRIGGER: return situation != null && card.IsSameCard( situation.Actor );
				case AIScriptTokenArgType.SELECTED_TARGET: return situation != null && card.IsSameCard( situation.ActionTarget );
			}
			return true;
		}

		private static bool Compare( AIVirtualCard card, AIScriptTokenArgType type, float value )
		{
			switch( type )
			{
				case AIScriptTokenArgType.LIFE_INF: return card.Life < value;
				case AIScriptTokenArgType.ATK_INF: return card.Attack < value;
				case AIScriptTokenArgType.COST_INF: return card.Cost < value;
				case AIScriptTokenArgType.BASE_COST_INF: return card.BaseCost < value;
				case AIScriptTokenArgType.LIFE_SUP: return card.Life > value;
				case AIScriptTokenArgType.ATK_SUP: return card.Attack > value;
				case AIScriptTokenArgType.COST_SUP: return card.Cost > value;
				case AIScriptTokenArgType.BASE_COST_SUP: return card.BaseCost > value;
				case AIScriptTokenArgType.ATK_EQL: return card.Attack == value;
				case AIScriptTokenArgType.LIFE_EQL: return card.Life == value;
				case AIScriptTokenArgType.COST_EQL: return card.Cost == value;
				case AIScriptTokenArgType.BASE_COST_EQL: return card.BaseCost == value;
			}
			return true;
		}
	}
}
