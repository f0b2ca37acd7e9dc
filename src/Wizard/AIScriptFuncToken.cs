/*
 * Evaluates one function call of a tag expression to a float. Tokenize fills Arguments with the
 * bracketed argument expressions. Eval sends EVAL_ types to AIEvalFunctionUtility and answers each
 * other listed type from the virtual field, the owner and the situation, mostly by filtering a
 * card list with Filters, the first token of each non-empty argument. Yes/no functions give 1 or
 * 0, and a type the switch does not list gives 0.
 */
using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
	/// <summary>
	/// A function with bracketed arguments. Count functions take filter arguments (ALLY is the tag
	/// owner's side, OPPONENT the other); EVAL_ functions are the estimations run by the play search
	/// (IsHoldingEVAL), the change an effect makes to the board's worth (AIEvalFunctionUtility).
	/// </summary>
	public class AIScriptFuncToken : AIScriptTokenBase
	{
		public AIScriptTokenFuncType FuncType { get; private set; }

		public List<AIPolishConvertedExpression> Arguments { get; set; }

		public override bool IsOperand { get { return true; } }

		public bool IsEval { get { return FuncType.ToString().StartsWith( "EVAL_" ); } }

		public AIScriptFuncToken( AIScriptTokenFuncType type )
		{
			Type = AIScriptTokenType.FUNC;
			FuncType = type;
			Arguments = new List<AIPolishConvertedExpression>();
		}

		private List<AIScriptTokenBase> Filters
		{
			// A new list is built on each read, so the Reverse in ReversedArgs and the Remove in
			// EvalTagCountFromId change neither Arguments nor later reads.
			get { return Arguments.Where( a => a.TokenList.Count > 0 ).Select( a => a.TokenList[0] ).ToList(); }
		}

		private float Arg( int i, AIVirtualCard owner, List<int> playPtn, AIVirtualField field, AISituationInfo situation )
		{
			// A missing argument reads 0, so POW(2) is 2 to the power 0, which is 1.
			return i < Arguments.Count ? Arguments[i].EvalArg( owner, playPtn, field, situation ) : 0f;
		}

		public override float Eval( AIVirtualCard owner, List<int> playPtn, AIVirtualField field, AISituationInfo situation )
		{
			// EVAL_ functions get the whole argument expressions rather than Filters.
			if( IsEval ) return AIEvalFunctionUtility.Evaluate( FuncType, Arguments, owner, playPtn, field, situation );
			switch( FuncType )
			{
				case AIScriptTokenFuncType.MEMBER_COUNT:
					// Units in play on both sides are counted; a side filter such as ALLY or
					// OPPONENT narrows them.
					return Filter( field.CardListSet.BothInplayCards.Where( c => c.IsUnit ).ToList(), owner, playPtn, situation ).Count;
				case AIScriptTokenFuncType.HAND_COUNT:
					// With no filters this is the ally hand plus the field's VirtualDrawCount,
					// whichever side owns the tag.
					return Filters.Count == 0 ? field.AllyHandCards.Count + field.VirtualDrawCount : AIHandCountUtility.GetHandCount( field, Filters, owner, situation, playPtn );
				case AIScriptTokenFuncType.INPLAY_COUNT:
					return Filter( field.CardListSet.BothInplayCards, owner, playPtn, situation ).Count;
				case AIScriptTokenFuncType.DECK_COUNT:
					return Filter( DeckCards( field, owner ), owner, playPtn, situation ).Count;
				case AIScriptTokenFuncType.DECK_MAX_COST:
					// DefaultIfEmpty makes the maximum 0 when no deck card passes the filters,
					// where Max alone would throw.
					return Filter( DeckCards( field, owner ), owner, playPtn, situation ).Select( c => c.Cost ).DefaultIfEmpty( 0 ).Max();
				case AIScriptTokenFuncType.LIFE:
					return AIGetStatusUtility.GetLife( owner, field, playPtn, situation, Filters );
				case AIScriptTokenFuncType.ATTACK:
					return AIGetStatusUtility.GetAttack( owner, field, playPtn, situation, Filters );
				case AIScriptTokenFuncType.BASE_COST:
					// The first matching card's base cost is taken, 0 when none matches;
					// isBlockDead is false here as for the destroyed and discarded lists below.
					return Filter( field.CardListSet.AllReferableCards, owner, playPtn, situation, false ).Select( c => c.BaseCost ).FirstOrDefault();
				case AIScriptTokenFuncType.LEADER_MAX_LIFE:
					return Filter( new List<AIVirtualCard> { field.AllyClass, field.EnemyClass }, owner, playPtn, situation ).Select( c => c.MaxLife ).FirstOrDefault();
				case AIScriptTokenFuncType.MEMBER_MAX_ATK:
					return Filter( field.CardListSet.BothInplayCards.Where( c => c.IsUnit ).ToList(), owner, playPtn, situation ).Select( c => c.Attack ).DefaultIfEmpty( 0 ).Max();
				case AIScriptTokenFuncType.HAND_MAX_ATTACK:
					return Filter( field.AllyHandCards.Concat( field.EnemyHandCards ).ToList(), owner, playPtn, situation ).Select( c => c.Attack ).DefaultIfEmpty( 0 ).Max();
				case AIScriptTokenFuncType.INPLAY_LARGEST_LIFE:
					var largest = Filter( field.CardListSet.BothInplayCards.Where( c => c.IsUnit ).ToList(), owner, playPtn, situation ).OrderByDescending( c => c.Life ).FirstOrDefault();
					// Ratio of current to maximum life of the unit with the most life: life 3 of
					// max 5 gives 0.6; no unit, or a max life of 0 or less, gives 0.
					return largest == null || largest.MaxLife <= 0 ? 0f : (float)largest.Life / largest.MaxLife;
				case AIScriptTokenFuncType.BUFF_COUNT:
					return Filter( field.CardListSet.BothClassAndInplayCards, owner, playPtn, situation ).Sum( c => c.BuffCount );
				case AIScriptTokenFuncType.DAMAGE_COUNT:
					return Filter( field.CardListSet.BothClassAndInplayCards, owner, playPtn, situation ).Sum( c => c.SelfTurnDamagedCount + c.OpponentTurnDamagedCount );
				case AIScriptTokenFuncType.TOTAL_DAMAGE:
					// Each card's lost life is clamped at 0 before summing, so a card above its
					// max life adds nothing rather than a negative amount.
					return Filter( field.CardListSet.BothClassAndInplayCards, owner, playPtn, situation ).Sum( c => System.Math.Max( 0, c.MaxLife - c.Life ) );
				case AIScriptTokenFuncType.STACK_COUNT:
					// The side is the owner's, or the other side when the first filter is
					// OPPONENT.
					return AIStackCountUtility.GetStackCount( field, IsOpponentSide() ? !owner.IsAlly : owner.IsAlly );
				case AIScriptTokenFuncType.BROKEN_COST_SUM:
					return AIBrokenCostSumUtility.GetBrokenCostSum( field, owner, Filters, playPtn, situation );
				case AIScriptTokenFuncType.BROKEN_COUNT:
				case AIScriptTokenFuncType.DESTROYED_COUNT:
				case AIScriptTokenFuncType.LEAVE_COUNT:
					// These three types are counted the same way, over both sides' destroyed
					// cards.
					return Filter( field.AllyDestroyedCards.Concat( field.EnemyDestroyedCards ).ToList(), owner, playPtn, situation, false ).Count;
				case AIScriptTokenFuncType.BANISHED_THIS_TURN_COUNT:
					return Filter( field.AllyDestroyedCards.Concat( field.EnemyDestroyedCards ).Where( c => c.RemovedBy == AIRemovalType.Banish ).ToList(), owner, playPtn, situation, false ).Count;
				case AIScriptTokenFuncType.PLAYED_COUNT:
					var player = field.GetBattlePlayer( owner.IsAlly );
					// Plays made this turn plus, for an ally owner, each card of the given play
					// pattern: 2 plays made and a pattern of 3 cards give 5.
					return ( player == null ? 0 : player.GetCurrentTurnPlayCount() ) + ( owner.IsAlly && playPtn != null ? playPtn.Count : 0 );
				case AIScriptTokenFuncType.EVO_COUNT_IN_GAME:
					var evolver = field.GetBattlePlayer( IsOpponentSide() ? !owner.IsAlly : owner.IsAlly );
					return evolver == null ? 0 : evolver.EvolveTurns.Count;
				case AIScriptTokenFuncType.PLAY_TOKEN_COUNT:
					// Each card of the pattern gets its own PLAY situation to count the ally-side
					// tokens it would summon.
					return field.GetPlayPtnCards( playPtn ).Sum( c => TokenCount( field, c, playPtn ) );
				case AIScriptTokenFuncType.IS_TRIBE:
					return AIFilteringUtility.CheckMatchTargetFiltering( owner, null, Filters, playPtn, owner, situation ) ? 1f : 0f;
				case AIScriptTokenFuncType.IS_ATTACK_TARGET:
					return situation != null && situation.ActionType == AIOperationType.ATTACK && AIFilteringUtility.CheckMatchTargetFiltering( situation.ActionTarget, null, Filters, playPtn, owner, situation ) ? 1f : 0f;
				case AIScriptTokenFuncType.IS_CLASH_TARGET:
					// In an attack the clash partner is the target when the owner is the attacker,
					// and the attacker otherwise; a leader partner never matches.
					var clashTarget = situation == null || situation.ActionType != AIOperationType.ATTACK ? null : owner.IsSameCard( situation.Actor ) ? situation.ActionTarget : situation.Actor;
					return clashTarget != null && !clashTarget.IsLeader && AIFilteringUtility.CheckMatchTargetFiltering( clashTarget, null, Filters, playPtn, owner, situation ) ? 1f : 0f;
				case AIScriptTokenFuncType.IS_SELECTED_TARGET:
					var selected = situation == null ? null : situation.GetSituationTarget( AIScriptTokenArgType.SELECTED_TARGET );
					// 1 when any selected target passes the filters.
					return selected != null && selected.HasTarget && selected.Targets.Exists( t => AIFilteringUtility.CheckMatchTargetFiltering( t, null, Filters, playPtn, owner, situation ) ) ? 1f : 0f;
				case AIScriptTokenFuncType.IS_DISCARD_TARGET:
					return situation != null && situation.DiscardInfo != null && situation.DiscardInfo.DiscardCards.Exists( c => c.IsSameCard( owner ) ) ? 1f : 0f;
				case AIScriptTokenFuncType.DISCARD_COUNT:
					return situation == null || situation.DiscardInfo == null ? 0f : Filter( situation.DiscardInfo.DiscardCards, owner, playPtn, situation, false ).Count;
				case AIScriptTokenFuncType.IS_REANIMATE:
					return owner.BaseCard != null && owner.BaseCard.IsReanimate ? 1f : 0f;
				case AIScriptTokenFuncType.RANDOM:
					// UnityEngine's integer Random.Range excludes its maximum: RANDOM(3) gives 0,
					// 1 or 2, and RANDOM(1, 3) gives 1, 2 or 3 because of the +1.
					return Arguments.Count < 2 ? UnityEngine.Random.Range( 0, (int)Arg( 0, owner, playPtn, field, situation ) ) : UnityEngine.Random.Range( (int)Arg( 0, owner, playPtn, field, situation ), (int)Arg( 1, owner, playPtn, field, situation ) + 1 );
				case AIScriptTokenFuncType.PLAYOUT_ATTACKER_COUNT:
					return AIPlayoutAttackerCountUtility.GetPlayoutAttackerCount( field, owner, playPtn ?? EnemyAI.EmptyPlayPtn, Filters, situation );
				case AIScriptTokenFuncType.DRAW_COUNT:
					// The first two arguments are read as single argument types, NONE when absent.
					return AIDrawCountUtility.GetDrawCount( owner, field, playPtn, ArgType( 0 ), ArgType( 1 ) );
				case AIScriptTokenFuncType.SKILL_ACTIVATE_COUNT:
				case AIScriptTokenFuncType.IS_SKILL_OCCURRED:
					return EvalActivateCount( owner, playPtn, field, situation );
				case AIScriptTokenFuncType.TAG_COUNT_FROM_ID:
					return EvalTagCountFromId( owner, playPtn, field, situation );
				case AIScriptTokenFuncType.HEAL_COUNT:
					return AIHealCountUtility.GetHealCount( owner, field, situation, playPtn, Filters );
				case AIScriptTokenFuncType.FUSION_COUNT:
					return AIFusionCountUtility.GetFusionCount( owner, ReversedArgs, playPtn, situation );
				case AIScriptTokenFuncType.NOW_FUSION_COUNT:
					return AIFusionCountUtility.GetNowFusionCount( owner, Filters, playPtn );
				case AIScriptTokenFuncType.IS_SELECTABLE:
					// Every filter but the last is a target filter; the last argument is evaluated
					// as a number and passed on.
					return AIIsSelectableUtility.IsSelectable( Filters.GetRange( 0, System.Math.Max( 0, Filters.Count - 1 ) ), Arg( Arguments.Count - 1, owner, playPtn, field, situation ), owner, field, playPtn, situation ) ? 1f : 0f;
				case AIScriptTokenFuncType.FIXED_GENERIC_VALUE:
					// Only the first filter is passed on; the value is 0 when there are no
					// arguments or the owner has no base card.
					return Filters.Count == 0 || owner.BaseCard == null ? 0f : AIGetSkillGenericValueUtility.GetGenericValue( owner, Filters[0] );
				case AIScriptTokenFuncType.POW:
					return (float)System.Math.Pow( Arg( 0, owner, playPtn, field, situation ), Arg( 1, owner, playPtn, field, situation ) );
				case AIScriptTokenFuncType.CEILING:
					return (float)System.Math.Ceiling( Arg( 0, owner, playPtn, field, situation ) );
				case AIScriptTokenFuncType.FLOOR:
					return (float)System.Math.Floor( Arg( 0, owner, playPtn, field, situation ) );
			}
			return 0f;
		}

		private List<AIVirtualCard> Filter( List<AIVirtualCard> cards, AIVirtualCard owner, List<int> playPtn, AISituationInfo situation, bool isBlockDead = true )
		{
			// Every list function goes through here: the cards pass through all Filters with the
			// owner, pattern and situation; isBlockDead defaults to true.
			return AIFilteringUtility.MultipleFiltering( cards, Filters, owner, playPtn, situation, isBlockDead );
		}

		/// <summary>True when the first filter names the tag owner's opponent.</summary>
		private bool IsOpponentSide()
		{
			var first = Filters.FirstOrDefault() as AIScriptArgumentToken;
			// Only an ARG token can name a side; an id or numeric first argument means the owner's
			// side.
			return first != null && first.ArgumentType == AIScriptTokenArgType.OPPONENT;
		}

		/// <summary>The cards of both decks as the battle's players hold them, as virtual cards of their side.</summary>
		private static List<AIVirtualCard> DeckCards( AIVirtualField field, AIVirtualCard owner )
		{
			var cards = new List<AIVirtualCard>();
			// Both players' decks are read, each card converted by the field's ParamQuery, or a
			// new AIParamQuery when the field has none, then marked with the side it came from so
			// side filters can tell them apart.
			foreach( var isAlly in new[] { true, false } )
			{
				var player = field.GetBattlePlayer( isAlly );
				// A side with no battle player adds no cards.
				if( player == null ) continue;
				foreach( var card in player.DeckCardList )
				{
					var deckCard = ( field.ParamQuery ?? new AIParamQuery() ).processToken( card, field );
					deckCard.IsAlly = isAlly;
					cards.Add( deckCard );
				}
			}
			return cards;
		}

		private static int TokenCount( AIVirtualField field, AIVirtualCard card, List<int> playPtn )
		{
			var ids = AIPlayTokenSimulationUtility.GetAllySideTokenIdsOfPlaySituation( field, card, playPtn, new AISituationInfo( card, AIOperationType.PLAY ) );
			// A card that summons no ally-side token gives null, counted as 0.
			return ids == null ? 0 : ids.Count;
		}

		private AIScriptTokenArgType ArgType( int i )
		{
			return i < Arguments.Count ? AIPlayTagInitializingUtility.CreateSingleArgType( Arguments[i], null ) : AIScriptTokenArgType.NONE;
		}

		/// <summary>Arguments are read last first (skill index, then skill owner id, then the filters).</summary>
		private List<AIScriptTokenBase> ReversedArgs
		{
			// Example: arguments (A, B, #100, 2) give 2, #100, B, A, the order the summary above
			// describes.
			get { var args = Filters; args.Reverse(); return args; }
		}

		/// <summary>The first ID argument is the giver's id; the other arguments are filters.</summary>
		private float EvalTagCountFromId( AIVirtualCard owner, List<int> playPtn, AIVirtualField field, AISituationInfo situation )
		{
			var filters = Filters;
			// The first ID token anywhere among the arguments is the giver's id and is taken out
			// of the filters; with no ID token the count is 0.
			var idToken = filters.OfType<AIScriptIDToken>().FirstOrDefault();
			if( idToken == null ) return 0f;
			filters.Remove( idToken );
			return AITagCountFromIdUtility.GetTagCountFromId( owner, idToken.ID, filters, field, playPtn, situation );
		}

		private float EvalActivateCount( AIVirtualCard owner, List<int> playPtn, AIVirtualField field, AISituationInfo situation )
		{
			List<AIScriptTokenBase> filters;
			int skillOwnerId, skillIndex;
			var recorder = field.ActivateCountRecorder;
			// CheckActivateCounterFilteringArgument splits the reversed arguments into filters,
			// skill owner id and skill index; when it fails, both function types give 0.
			if( !recorder.CheckActivateCounterFilteringArgument( ReversedArgs, out filters, out skillOwnerId, out skillIndex ) ) return 0f;
			if( FuncType == AIScriptTokenFuncType.SKILL_ACTIVATE_COUNT ) return recorder.GetSkillActivateCount( owner, filters, playPtn, situation, skillOwnerId, skillIndex );
			// IS_SKILL_OCCURRED turns the recorder's answer into 1 or 0.
			return recorder.IsSkillOccurred( owner, filters, playPtn, situation, skillOwnerId, skillIndex ) ? 1f : 0f;
		}
	}
}
