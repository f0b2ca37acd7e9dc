/*
 * Decides which virtual cards a list of filter tokens selects. MultipleFiltering drops null cards
 * and, by default, dead ones, keeps the cards IsMatch passes, then lets PickExtremes narrow them
 * by attack, cost or first follower. The follower-only and status variants cut that result
 * further. IsMatch walks the tokens in order: comparison types take the next token as their number
 * and go to Compare, other types go to the per-type switch, and tokens that are not argument
 * tokens are skipped.
 */
using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
	/// <summary>
	/// Matches cards against filter tokens; every filter must hold. A comparison filter
	/// (LIFE_INF ... PLAY_COUNT_EQL) takes the value of the filter after it. A card property the
	/// battle does not keep (most tribes, card classes) matches no card.
	/// </summary>
	public static class AIFilteringUtility
	{
		/// <summary>
		/// A null target never matches. When candidates are given, the target must be in that list.
		/// Unlike MultipleFiltering, this check neither blocks dead cards nor picks extremes.
		/// </summary>
		public static bool CheckMatchTargetFiltering( AIVirtualCard target, List<AIVirtualCard> candidates, List<AIScriptTokenBase> filters, List<int> playPtn, AIVirtualCard owner, AISituationInfo situation )
		{
			if( target == null ) return false;
			if( candidates != null && !candidates.Contains( target ) ) return false;
			return IsMatch( target, filters, playPtn, owner, situation );
		}

		public static List<T> MultipleFiltering<T>( List<T> candidates, List<AIScriptTokenBase> filters, AIVirtualCard owner, List<int> playPtn, AISituationInfo situation, bool isBlockDead = true ) where T : AIVirtualCard
		{
			// A null candidate list gives an empty list, not null.
			if( candidates == null ) return new List<T>();
			return PickExtremes( candidates.Where( c => c != null && !( isBlockDead && c.IsDead ) && IsMatch( c, filters, playPtn, owner, situation ) ).ToList(), filters );
		}

		public static List<AIVirtualCard> FilteringForFollowerOnly( List<AIVirtualCard> candidates, AIVirtualCard owner, List<AIScriptTokenBase> filters, List<int> playPtn, AISituationInfo situation, bool isBlockDead )
		{
			// Extremes are picked before non-followers are dropped. If the card with the top value
			// is not a follower, the result can be empty even though followers passed the filters.
			return MultipleFiltering( candidates, filters, owner, playPtn, situation, isBlockDead ).Where( c => c.IsUnit ).ToList();
		}

		/// <summary>Cards a status change can reach (followers and leaders); amulets only with isIncludeAmulet.</summary>
		public static List<AIVirtualCard> FilteringForStatusEffectiveAbility( List<AIVirtualCard> candidates, AIVirtualCard owner, List<AIScriptTokenBase> filters, List<int> playPtn, AISituationInfo situation, bool isIncludeAmulet, bool isBlockDead )
		{
			// Amulets are dropped only after the extremes are picked, so the same emptying can
			// happen here.
			return MultipleFiltering( candidates, filters, owner, playPtn, situation, isBlockDead ).Where( c => isIncludeAmulet || !c.IsAmulet ).ToList();
		}

		private static bool IsMatch( AIVirtualCard card, List<AIScriptTokenBase> filters, List<int> playPtn, AIVirtualCard owner, AISituationInfo situation )
		{
			// A null filter list matches every card, and so does an empty one.
			if( filters == null ) return true;
			for( int i = 0; i < filters.Count; i++ )
			{
				var arg = filters[i] as AIScriptArgumentToken;
				if( arg == null ) continue;
				// The >= test relies on the enum order: every type from LIFE_INF onward is treated
				// as a comparison.
				if( arg.ArgumentType >= AIScriptTokenArgType.LIFE_INF )
				{
					// The number comes from the next token, evaluated against the card's own
					// field, and i moves past that token so it is not tested as a filter. When no
					// token follows, the value is 0, so a trailing LIFE_SUP means Life > 0.
					float value = i + 1 < filters.Count ? filters[++i].Eval( owner, playPtn, card.SelfField, situation ) : 0f;
					if( !Compare( card, arg.ArgumentType, value ) ) return false;
				}
				else if( !IsMatch( card, arg.ArgumentType, owner, situation, playPtn ) )
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Matches one filter type. Side tests need an owner, so ALLY, OPPONENT and the side-bound
		/// leader and amulet types fail when owner is null.
		/// </summary>
		private static bool IsMatch( AIVirtualCard card, AIScriptTokenArgType type, AIVirtualCard owner, AISituationInfo situation, List<int> playPtn )
		{
			var battleCard = card.BaseCard;
			switch( type )
			{
				case AIScriptTokenArgType.ALL:
				case AIScriptTokenArgType.BOTH: return true;
				case AIScriptTokenArgType.ALLY: return owner != null && card.IsAlly == owner.IsAlly;
				case AIScriptTokenArgType.OPPONENT: return owner != null && card.IsAlly != owner.IsAlly;
				case AIScriptTokenArgType.SELF: return card.IsSameCard( owner );
				case AIScriptTokenArgType.OTHER_FOLLOWER: return card.IsUnit && !card.IsSameCard( owner );
				case AIScriptTokenArgType.CLASS: return card.IsLeader;
				case AIScriptTokenArgType.ALLY_CLASS: return card.IsLeader && owner != null && card.IsAlly == owner.IsAlly;
				case AIScriptTokenArgType.ENEMY_CLASS: return card.IsLeader && owner != null && card.IsAlly != owner.IsAlly;
				case AIScriptTokenArgType.FOLLOWER:
				case AIScriptTokenArgType.FOLLOWER_CARD_TYPE: return card.IsUnit;
				case AIScriptTokenArgType.SPELL: return card.IsSpell;
				case AIScriptTokenArgType.AMULET:
				case AIScriptTokenArgType.FIELD: return card.IsAmulet;
				// Countdown amulets match, and so does any card whose battle card is a chant
				// field.
				case AIScriptTokenArgType.CHANT_FIELD: return card.IsCountdownAmulet || battleCard != null && battleCard.IsChantField;
				case AIScriptTokenArgType.NOT_COUNTDOWN_AMULET: return card.IsAmulet && !card.IsCountdownAmulet;
				case AIScriptTokenArgType.ALLY_AMULET: return card.IsAmulet && owner != null && card.IsAlly == owner.IsAlly;
				case AIScriptTokenArgType.FOLLOWER_AND_AMULET: return card.IsUnit || card.IsAmulet;
				case AIScriptTokenArgType.EVOLVED_FOLLOWER: return card.IsUnit && card.IsEvolution;
				case AIScriptTokenArgType.EVOLVED: return card.IsEvolution;
				// A follower at life 3 of max 5 is damaged. One at 5 of 5 is not, and matches
				// NO_DAMAGED_FOLLOWER instead.
				case AIScriptTokenArgType.DAMAGED_FOLLOWER: return card.IsUnit && card.Life < card.MaxLife;
				case AIScriptTokenArgType.NO_DAMAGED_FOLLOWER: return card.IsUnit && card.Life >= card.MaxLife;
				case AIScriptTokenArgType.BUFFED_FOLLOWER:
				case AIScriptTokenArgType.BUFFED_FOLLOWER_CARD_TYPE: return card.IsUnit && card.BuffCount > 0;
				case AIScriptTokenArgType.GUARD: return card.IsGuard;
				case AIScriptTokenArgType.KILLER: return card.IsKiller;
				case AIScriptTokenArgType.DRAIN: return card.IsDrain;
				case AIScriptTokenArgType.SNEAK: return card.IsSneak;
				case AIScriptTokenArgType.MEDUSA: return card.IsDestroyWhenAttack;
				case AIScriptTokenArgType.RUSH: return card.IsRush;
				case AIScriptTokenArgType.QUICK: return card.IsQuick;
				// A card with no field passes a null parameter query.
				case AIScriptTokenArgType.NOT_BE_ATTACKED: return card.IsCantUnderAttack( card.SelfField == null ? null : card.SelfField.ParamQuery, null, playPtn, card.SelfField );
				case AIScriptTokenArgType.UNION_BURST: return battleCard != null && battleCard.HasUnionBurst;
				// A card counts as having a last word when any of its skill build infos has the
				// timing "when_destroy".
				case AIScriptTokenArgType.LASTWORD: return battleCard != null && battleCard.BaseParameter.SkillBuildInfos.Exists( b => b._timing == "when_destroy" );
				case AIScriptTokenArgType.CRYSTALIZE: return card.CrystalizeCostList != null && card.CrystalizeCostList.Count > 0;
				case AIScriptTokenArgType.DESTRUCTIBLE: return !card.IsIndestructible;
				case AIScriptTokenArgType.UNTOUCHABLE: return card.CantBeFocusedSkill;
				case AIScriptTokenArgType.FORCE_TARGETING: return card.IsAttractSkillTarget;
				// A card with removed skills, or with no skill hashes at all, counts as
				// skill-less.
				case AIScriptTokenArgType.NO_SKILL: return card.IsSkillRemoved || card.BattleSkillHashList == null || card.BattleSkillHashList.Count == 0;
				case AIScriptTokenArgType.WHITE_RITUAL: return battleCard != null && battleCard.IsTribe( CardBasePrm.TribeType.WHITE_RITUAL );
				case AIScriptTokenArgType.ATTACKABLE: return card.IsAttackable( playPtn );
				case AIScriptTokenArgType.CANT_ATTACK: return card.IsUnit && !card.IsAttackable( playPtn );
				case AIScriptTokenArgType.PREVIOUS_TURN_ATTACKED: return battleCard != null && battleCard.IsPreviousTurnAttacked;
				case AIScriptTokenArgType.IN_HAND: return card.IsInHand;
				case AIScriptTokenArgType.IN_PLAY: return card.IsOnField;
				case AIScriptTokenArgType.BANISHED_TARGET: return card.IsDead && card.RemovedBy == AIRemovalType.Banish;
				case AIScriptTokenArgType.PLAYED:
				// The card must still be in hand and be among the cards the play pattern plays on
				// its own field.
				case AIScriptTokenArgType.PLAYPTN: return card.IsInHand && card.SelfField != null && card.SelfField.GetPlayPtnCards( playPtn ).Contains( card );
				case AIScriptTokenArgType.ATTACKER:
				case AIScriptTokenArgType.EVOLVER:
				case AIScriptTokenArgType.SUMMON_FOLLOWER:
				case AIScriptTokenArgType.PLAYED_CARD:
				// All these roles mean the situation's actor; with no situation, nothing matches.
				case AIScriptTokenArgType.TRIGGER: return situation != null && card.IsSameCard( situation.Actor );
				// The clash target is the other side of the action from the owner. If the owner is
				// the actor, the action target matches; otherwise the actor does.
				case AIScriptTokenArgType.CLASH_TARGET: return situation != null && owner != null && card.IsSameCard( owner.IsSameCard( situation.Actor ) ? situation.ActionTarget : situation.Actor );
				case AIScriptTokenArgType.SELECTED_TARGET:
				case AIScriptTokenArgType.SECOND_SELECTED_TARGET:
					// The selection is looked up by the token's own type, so SELECTED_TARGET and
					// SECOND_SELECTED_TARGET read different selections.
					var selected = situation == null ? null : situation.GetSituationTarget( type );
					return selected != null && selected.HasTarget && selected.Targets.Exists( t => t.IsSameCard( card ) );
				// Every card on the action target's side matches, the target itself included.
				case AIScriptTokenArgType.SELECTED_TARGET_SIDE: return situation != null && situation.ActionTarget != null && card.IsAlly == situation.ActionTarget.IsAlly;
				// A card matches if it is in any of the real target lists.
				case AIScriptTokenArgType.REAL_SKILL_TARGET: return situation != null && situation.RealTargetInformationList != null && situation.RealTargetInformationList.Exists( r => r.TargetList.Exists( t => t.IsSameCard( card ) ) );
				// The battle keeps no other tribe, no card class (clan), no neutral or children token
				// mark, no accelerate, spellboost or crystalized state, no zero-EP evolve, no first
				// turn in play and no last drawn card: no card has them.
				case AIScriptTokenArgType.LEGION: case AIScriptTokenArgType.LORD: case AIScriptTokenArgType.ARTIFACT:
				case AIScriptTokenArgType.MANARIA: case AIScriptTokenArgType.MACHINE: case AIScriptTokenArgType.FOOD:
				case AIScriptTokenArgType.LEVIN: case AIScriptTokenArgType.NATURE: case AIScriptTokenArgType.LOOT:
				case AIScriptTokenArgType.BANQUET: case AIScriptTokenArgType.HERO: case AIScriptTokenArgType.ARMED:
				case AIScriptTokenArgType.AI_TRIBE: case AIScriptTokenArgType.ELF: case AIScriptTokenArgType.ROYAL:
				case AIScriptTokenArgType.WITCH: case AIScriptTokenArgType.DRAGON: case AIScriptTokenArgType.NECROMANCER:
				case AIScriptTokenArgType.VAMPIRE: case AIScriptTokenArgType.BISHOP: case AIScriptTokenArgType.NEMESIS:
				case AIScriptTokenArgType.NEUTRAL: case AIScriptTokenArgType.CHILDREN_TOKEN: case AIScriptTokenArgType.ACCELERATE:
				case AIScriptTokenArgType.ALL_SPELLBOOST: case AIScriptTokenArgType.CRYSTALIZE_HOLDER: case AIScriptTokenArgType.CONSUME_EP_ZERO:
				case AIScriptTokenArgType.FIRST_TURN: case AIScriptTokenArgType.LAST_DRAW_CARD:
					return false;
			}
			// The rest (select types, timings, durations, damage kinds) say how a tag acts, not which card it takes.
			return true;
		}

		/// <summary>Cards with the smallest or largest attack or cost among those left; OLDEST_FOLLOWER keeps the first follower.</summary>
		private static List<T> PickExtremes<T>( List<T> cards, List<AIScriptTokenBase> filters ) where T : AIVirtualCard
		{
			// Filters are applied in the order written, each narrowing what the earlier ones left.
			// Ties are all kept: MAX_ATTACK over attacks 2, 5 and 5 keeps both cards with 5.
			if( filters == null || cards.Count == 0 ) return cards;
			foreach( var arg in filters.OfType<AIScriptArgumentToken>() )
			{
				System.Func<T, int> value = null;
				bool isMax = arg.ArgumentType == AIScriptTokenArgType.MAX_ATTACK || arg.ArgumentType == AIScriptTokenArgType.MAX_COST;
				if( arg.ArgumentType == AIScriptTokenArgType.MIN_ATTACK || arg.ArgumentType == AIScriptTokenArgType.MAX_ATTACK ) value = c => c.Attack;
				if( arg.ArgumentType == AIScriptTokenArgType.MIN_COST || arg.ArgumentType == AIScriptTokenArgType.MAX_COST ) value = c => c.Cost;
				// Keeps only the first follower in list order, so every non-follower is dropped as
				// well.
				if( arg.ArgumentType == AIScriptTokenArgType.OLDEST_FOLLOWER ) cards = cards.Where( c => c.IsUnit ).Take( 1 ).ToList();
				// The check skips types that pick no extreme and avoids calling Max or Min on an
				// empty list.
				if( value == null || cards.Count == 0 ) continue;
				int best = isMax ? cards.Max( value ) : cards.Min( value );
				cards = cards.Where( c => value( c ) == best ).ToList();
			}
			return cards;
		}

		/// <summary>
		/// INF means strictly less and SUP strictly greater. For example, ATK_INF 3 passes attack 2
		/// but not attack 3. EQL compares the int exactly with the float value.
		/// </summary>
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
				case AIScriptTokenArgType.COUNTDOWN_EQL: return card.IsCountdownAmulet && card.ChantCount == value;
				// Compares the play count this turn of the card's side's player, so every card on
				// one side gets the same answer.
				case AIScriptTokenArgType.PLAY_COUNT_EQL: return card.SelfField != null && card.SelfField.GetBattlePlayer( card.IsAlly ) != null && card.SelfField.GetBattlePlayer( card.IsAlly ).GetCurrentTurnPlayCount() == value;
			}
			// A comparison type with no case here rejects every card.
			return false;
		}
	}
}
