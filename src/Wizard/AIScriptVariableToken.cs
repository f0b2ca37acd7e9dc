/*
 * Computes the number for one system variable from the tag owner, the virtual field, the play
 * pattern and the situation. Eval first gathers inputs shared by many cases: the living units of
 * both sides, the attackable ones, both battle players, the owner's leader and hand, the played
 * cards and the PP left. A switch then picks the variable, and several names share one case. Sides
 * are relative to the owner, and a null owner counts as the ally side. Flags yield 1 or 0, and a
 * missing field or player gives 0 for most variables. The OWN_, COUNTDOWN and card-flag cases read
 * owner directly, so they need one.
 */
using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
	/// <summary>
	/// A system variable read from the tag owner, its field, the battle's players the field was made
	/// from and the situation when evaluated. ALLY names the tag owner's side and ENEMY the other.
	/// Values the battle keeps nowhere (README, AI note) read as 0.
	/// </summary>
	public class AIScriptVariableToken : AIScriptTokenBase
	{
		/// <summary>
		/// Names which value Eval computes; Type is always VARIABLE for this token.
		/// </summary>
		public AIScriptTokenVariableType VariableType { get; private set; }

		public override bool IsOperand { get { return true; } }

		public AIScriptVariableToken( AIScriptTokenVariableType type )
		{
			Type = AIScriptTokenType.VARIABLE;
			VariableType = type;
		}

		private static List<AIVirtualCard> Units( AIVirtualField field, bool isAlly )
		{
			// With no field the list is empty, so the sums and Max/Min over it read 0.
			if( field == null ) return new List<AIVirtualCard>();
			// Only living units on the chosen side count; amulets and other non-units are left
			// out.
			return ( isAlly ? field.AllyInplayCards : field.EnemyInplayCards ).Where( c => c.IsUnit && !c.IsDead ).ToList();
		}

		/// <summary>
		/// DefaultIfEmpty makes an empty sequence give 0 instead of throwing; with no enemy units,
		/// ENEMY_MAX_ATK reads 0.
		/// </summary>
		private static float Max( IEnumerable<int> values ) { return values.DefaultIfEmpty( 0 ).Max(); }

		private static float Min( IEnumerable<int> values ) { return values.DefaultIfEmpty( 0 ).Min(); }

		public override float Eval( AIVirtualCard owner, List<int> playPtn, AIVirtualField field, AISituationInfo situation )
		{
			// true selects the ally side, and a null owner is treated as ally.
			bool side = owner == null || owner.IsAlly;
			var units = Units( field, side );
			var enemyUnits = Units( field, !side );
			// Attackability is judged against the play pattern, and only the owner's side is
			// counted.
			var attackables = units.Where( c => c.IsAttackable( playPtn ) ).ToList();
			var player = field == null ? null : field.GetBattlePlayer( side );
			var opponent = field == null ? null : field.GetBattlePlayer( !side );
			var leader = field == null ? null : side ? field.AllyClass : field.EnemyClass;
			var hand = field == null ? new List<AIVirtualCard>() : side ? field.AllyHandCards : field.EnemyHandCards;
			var played = field == null ? new List<AIVirtualCard>() : field.GetPlayPtnCards( playPtn );
			// PP left on the side after the play pattern's costs (the pattern is the ally's).
			int restPp = player == null ? 0 : player.Pp - ( side ? played.Sum( c => c.Cost ) : 0 );
			bool isEvoTurn = player != null && player.NowTurnEvol;
			switch( VariableType )
			{
				case AIScriptTokenVariableType.NOW_TURN: return field == null ? 0 : field.Turn;
				case AIScriptTokenVariableType.COUNTDOWN: return owner.ChantCount;
				// Counts every living card on the side, amulets included, against INPLAY_MAX.
				case AIScriptTokenVariableType.FIELD_SPACE: return field == null ? 0 : AIVirtualField.INPLAY_MAX - ( side ? field.AllyInplayCards : field.EnemyInplayCards ).Count( c => !c.IsDead );
				case AIScriptTokenVariableType.ALLY_UNIT_MIN: return Min( units.Select( c => c.Attack ) );
				case AIScriptTokenVariableType.ALLY_UNIT_MAX:
				case AIScriptTokenVariableType.ALLY_INPLAY_MAX_ATK: return Max( units.Select( c => c.Attack ) );
				case AIScriptTokenVariableType.ALLY_ATTACKABLE_ATK_MAX: return Max( attackables.Select( c => c.Attack ) );
				case AIScriptTokenVariableType.ALLY_NON_ATTACKABLE_ATK_MAX: return Max( units.Where( c => !c.IsAttackable( playPtn ) ).Select( c => c.Attack ) );
				// Life of the highest-attack attackable unit; OrderByDescending is stable, so on a
				// tie the unit earlier in the list wins.
				case AIScriptTokenVariableType.ALLY_MAX_ATTACKABLE_LIFE: return attackables.Count == 0 ? 0 : attackables.OrderByDescending( c => c.Attack ).First().Life;
				case AIScriptTokenVariableType.ENEMY_UNIT_MIN:
				case AIScriptTokenVariableType.ENEMY_MIN_ATK: return Min( enemyUnits.Select( c => c.Attack ) );
				case AIScriptTokenVariableType.ENEMY_UNIT_MAX:
				case AIScriptTokenVariableType.ENEMY_MAX_ATK: return Max( enemyUnits.Select( c => c.Attack ) );
				case AIScriptTokenVariableType.ENEMY_ATK_SUM: return enemyUnits.Sum( c => c.Attack );
				// The hand of the owner's opposing side: an ally owner reads GetEnemyHandCardList,
				// an enemy owner reads AllyHandCards, and only living cards count.
				case AIScriptTokenVariableType.HAND_COUNT_E: return field == null ? 0 : ( side ? field.GetEnemyHandCardList() : field.AllyHandCards ).Count( c => !c.IsDead );
				case AIScriptTokenVariableType.DECK_COUNT_E: return opponent == null ? 0 : opponent.DeckCardList.Count;
				case AIScriptTokenVariableType.PLAYPTN_COUNT: return playPtn == null ? 0 : playPtn.Count;
				// Counts the pattern's cards that take field room, meaning units and amulets.
				case AIScriptTokenVariableType.PLAYPTN_TOTAL_SPACE: return played.Count( c => c.IsUnit || c.IsAmulet );
				case AIScriptTokenVariableType.MEMBER_MAX_LIFE: return Max( units.Select( c => c.Life ) );
				case AIScriptTokenVariableType.MEMBER_ATK_SUM: return units.Sum( c => c.Attack );
				case AIScriptTokenVariableType.MEMBER_LIFE_SUM: return units.Sum( c => c.Life );
				// Each attacker adds Attack times its remaining attacks, so 3 attack with 2
				// attacks left adds 6; units that cannot attack the leader are skipped.
				case AIScriptTokenVariableType.INPLAY_ATTACK_SUM_TO_LEADER: return attackables.Where( c => !c.IsCantAttackClass() ).Sum( c => c.Attack * c.AttackableCount );
				// Only enemy units that can be attacked, as judged for this owner and pattern,
				// count.
				case AIScriptTokenVariableType.ATTACK_TARGET_ATK_MAX: return Max( enemyUnits.Where( c => !c.IsCantUnderAttack( field.ParamQuery, owner, playPtn, field ) ).Select( c => c.Attack ) );
				case AIScriptTokenVariableType.GRAVE_COUNT: return player == null ? 0 : player.CemeteryList.Count;
				case AIScriptTokenVariableType.ALLY_MAX_PP: return player == null ? 0 : player.PpTotal;
				case AIScriptTokenVariableType.ENEMY_MAX_PP: return opponent == null ? 0 : opponent.PpTotal;
				// With Pp 5 and played cards costing 2 and 1, restPp is 2; for the enemy side
				// nothing is subtracted.
				case AIScriptTokenVariableType.REST_PP: return restPp;
				// The next turn's PP, min(PP_MAX, PpTotal+1), minus what the pattern spent (Pp -
				// restPp). With PpTotal 4, Pp 4 and a pattern costing 3, the spend is 3, so the
				// result is 5-3=2 when PP_MAX is at least 5.
				case AIScriptTokenVariableType.NOW_REST_PP: return player == null ? 0 : System.Math.Min( BattleManagerBase.PP_MAX, player.PpTotal + 1 ) - ( player.Pp - restPp );
				// Also counts PP spent before the pattern: PpTotal 6 with restPp 2 gives 4.
				case AIScriptTokenVariableType.USED_PP_COUNT: return player == null ? 0 : player.PpTotal - restPp;
				case AIScriptTokenVariableType.ALLY_EP: return player == null ? 0 : player.Ep;
				case AIScriptTokenVariableType.ENEMY_EP: return opponent == null ? 0 : opponent.Ep;
				case AIScriptTokenVariableType.RALLY_COUNT: return player == null ? 0 : player.RallyCount;
				case AIScriptTokenVariableType.OWN_ATK: return owner.Attack;
				case AIScriptTokenVariableType.OWN_LIFE: return owner.Life;
				case AIScriptTokenVariableType.OWN_COST: return owner.Cost;
				case AIScriptTokenVariableType.OWN_BASE_ATK: return owner.BaseAttack;
				case AIScriptTokenVariableType.OWN_BASE_LIFE: return owner.BaseLife;
				// The largest enhance cost payable from restPp. Costs [5,8] with restPp 6 give 5;
				// if none is payable, the result is 0.
				case AIScriptTokenVariableType.ENHANCE_COST: return owner.EnhanceCostList == null ? 0 : Max( owner.EnhanceCostList.Where( c => c <= restPp ) );
				case AIScriptTokenVariableType.CHOICE_TRANSFORM_COST:
					// The first transform choice whose condition holds; its cost expression is
					// then evaluated with the same inputs.
					var choice = owner.ChoiceTransformCostList == null ? null : owner.ChoiceTransformCostList.FirstOrDefault( c => c.CheckCondition( owner, field, playPtn, situation ) );
					return choice == null ? 0 : choice.Cost.EvalArg( owner, playPtn, field, situation );
				case AIScriptTokenVariableType.BASE_SKILL_COUNT: return owner.BaseCard == null ? 0 : owner.BaseCard.BaseParameter.SkillBuildInfos.Count;
				// Life of the last unit in the living-unit list order.
				case AIScriptTokenVariableType.LAST_LIFE: return units.Count == 0 ? 0 : units[units.Count - 1].Life;
				case AIScriptTokenVariableType.LEADER_DEF_LIFE: return leader == null ? 0 : leader.MaxLife;
				case AIScriptTokenVariableType.LEADER_CURRENT_LIFE: return leader == null ? 0 : leader.Life;
				case AIScriptTokenVariableType.MAX_ATTACKABLE_COUNT: return owner.AttackableCount;
				case AIScriptTokenVariableType.HAND_MIN_COST: return Min( hand.Where( c => !c.IsDead ).Select( c => c.Cost ) );
				case AIScriptTokenVariableType.HAND_MAX_COST: return Max( hand.Where( c => !c.IsDead ).Select( c => c.Cost ) );
				case AIScriptTokenVariableType.EARTH_RITE_COUNT: return AIGetPreprocessInformationUtility.GetEarthRiteCount( owner, situation );
				case AIScriptTokenVariableType.NECROMANCE_COUNT: return AIGetPreprocessInformationUtility.GetNecromanceCount( owner, situation );
				case AIScriptTokenVariableType.IS_EVO_TURN: return isEvoTurn ? 1 : 0;
				// The isEvoTurn check runs first and ensures player is non-null before player.Ep
				// is read. The owner must also be an unevolved unit on the field.
				case AIScriptTokenVariableType.IS_ABLE_EVO: return isEvoTurn && player.Ep > 0 && owner.IsUnit && owner.IsOnField && !owner.IsEvolution ? 1 : 0;
				case AIScriptTokenVariableType.IS_F_ADV: return isEvoTurn && player.Ep >= 2 ? 1 : 0;
				case AIScriptTokenVariableType.IS_F_DISADV: return isEvoTurn && player.Ep <= 1 ? 1 : 0;
				// True once the player's PpTotal reaches 7 or more.
				case AIScriptTokenVariableType.IS_AWAKE: return player != null && player.PpTotal >= 7 ? 1 : 0;
				// Passing a null pattern judges the field as it stands; IS_TO_BE_BERSERK passes
				// playPtn to include the pattern's effects.
				case AIScriptTokenVariableType.IS_BERSERK: return field != null && AIBerserkUtility.IsToBeBerserk( field, null, situation, side ) ? 1 : 0;
				case AIScriptTokenVariableType.IS_TO_BE_BERSERK: return field != null && AIBerserkUtility.IsToBeBerserk( field, playPtn, situation, side ) ? 1 : 0;
				// True when the deck count is even.
				case AIScriptTokenVariableType.IS_RESONANCE: return player != null && player.DeckCardList.Count % 2 == 0 ? 1 : 0;
				// On the ally side the virtual draws come off first: a deck of 20 with 1 draw
				// leaves 19, which is odd, so the result is 0.
				case AIScriptTokenVariableType.IS_TO_BE_RESONANCE: return player != null && ( player.DeckCardList.Count - ( side ? field.VirtualDrawCount : 0 ) ) % 2 == 0 ? 1 : 0;
				case AIScriptTokenVariableType.IS_ALLY_FIRST: return player != null && player.IsFirst ? 1 : 0;
				// True when the player's evolve turns include the current turn.
				case AIScriptTokenVariableType.IS_USED_EVO: return player != null && player.EvolveTurns.Contains( player.Turn ) ? 1 : 0;
				case AIScriptTokenVariableType.USED_EP_COUNT: return player == null ? 0 : player.UsedEpCount;
				// With no player, the field's Turn decides instead.
				case AIScriptTokenVariableType.IS_FIRST_TURN: return ( player == null ? field != null && field.Turn == 1 : player.Turn == 1 ) ? 1 : 0;
				case AIScriptTokenVariableType.IS_ON_FIELD: return owner.IsOnField ? 1 : 0;
				case AIScriptTokenVariableType.IS_IN_HAND: return owner.IsInHand ? 1 : 0;
				case AIScriptTokenVariableType.IS_IN_PLAYPTN: return played.Contains( owner ) ? 1 : 0;
				case AIScriptTokenVariableType.IS_OWNER_TURN: return owner.IsSelfTurn ? 1 : 0;
				case AIScriptTokenVariableType.IS_ALLY: return owner.IsAlly ? 1 : 0;
				case AIScriptTokenVariableType.IS_ENEMY: return owner.IsAlly ? 0 : 1;
				case AIScriptTokenVariableType.IS_SNEAK: return owner.IsSneak ? 1 : 0;
				case AIScriptTokenVariableType.IS_MEDUSA: return owner.IsDestroyWhenAttack ? 1 : 0;
				case AIScriptTokenVariableType.IS_KILLER: return owner.IsKiller ? 1 : 0;
				case AIScriptTokenVariableType.IS_EVOLVED: return owner.IsEvolution ? 1 : 0;
				case AIScriptTokenVariableType.IS_GUARD: return owner.IsGuard ? 1 : 0;
				case AIScriptTokenVariableType.IS_RUSH: return owner.IsRush ? 1 : 0;
				case AIScriptTokenVariableType.IS_QUICK: return owner.IsQuick ? 1 : 0;
				case AIScriptTokenVariableType.IS_PLAYOUT_ATTACKER: return owner.IsUnit && ( owner.IsRush || owner.IsQuick ) ? 1 : 0;
				// True if any enhance cost fits within restPp.
				case AIScriptTokenVariableType.IS_ENHANCED: return owner.EnhanceCostList != null && owner.EnhanceCostList.Exists( c => c <= restPp ) ? 1 : 0;
				// True only when restPp cannot pay the full cost but a crystallize cost fits: Cost
				// 5, restPp 3 and a crystallize cost of 2 give 1.
				case AIScriptTokenVariableType.IS_CRYSTALIZE: return owner.CrystalizeCostList != null && restPp < owner.Cost && owner.CrystalizeCostList.Exists( c => c.Cost <= restPp ) ? 1 : 0;
				case AIScriptTokenVariableType.IS_ATTACK_LEADER: return situation != null && situation.ActionType == AIOperationType.ATTACK && situation.ActionTarget != null && situation.ActionTarget.IsLeader ? 1 : 0;
				case AIScriptTokenVariableType.IS_FANFARE: return situation != null && situation.ActionType == AIOperationType.PLAY && owner.IsSameCard( situation.Actor ) ? 1 : 0;
				case AIScriptTokenVariableType.IS_SKILL_REMOVED: return owner.IsSkillRemoved ? 1 : 0;
				case AIScriptTokenVariableType.IS_FIRST_TARGET_SELECTED: return situation != null && situation.IsTargetExists( AIScriptTokenArgType.SELECTED_TARGET ) ? 1 : 0;
				case AIScriptTokenVariableType.IS_DAMAGED: return owner.Life < owner.MaxLife ? 1 : 0;
				// Remaining attacks at or above the base card's maximum (1 when there is no base
				// card) mean none has been used.
				case AIScriptTokenVariableType.IS_NOT_ATTACK_YET: return owner.IsOnField && owner.AttackableCount >= ( owner.BaseCard == null ? 1 : owner.BaseCard.MaxAttackableCount ) ? 1 : 0;
				case AIScriptTokenVariableType.IS_LEADER: return owner.IsLeader ? 1 : 0;
				case AIScriptTokenVariableType.IS_UNTOUCHABLE: return owner.CantBeFocusedSkill ? 1 : 0;
				case AIScriptTokenVariableType.IS_FORCE_TARGETING: return owner.IsAttractSkillTarget ? 1 : 0;
			}
			// Variable types the switch does not handle yield 0.
			return 0f;
		}
	}
}
