using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
	/// <summary>
	/// A function with bracketed arguments. Count functions take filter arguments; EVAL_ functions
	/// are the estimations run by the play search (IsHoldingEVAL) and read as 0 here.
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
			get { return Arguments.Where( a => a.TokenList.Count > 0 ).Select( a => a.TokenList[0] ).ToList(); }
		}

		private float Arg( int i, AIVirtualCard owner, List<int> playPtn, AIVirtualField field, AISituationInfo situation )
		{
			return i < Arguments.Count ? Arguments[i].EvalArg( owner, playPtn, field, situation ) : 0f;
		}

		public override float Eval( AIVirtualCard owner, List<int> playPtn, AIVirtualField field, AISituationInfo situation )
		{
			switch( FuncType )
			{
				case AIScriptTokenFuncType.MEMBER_COUNT:
					return AIFilteringUtility.MultipleFiltering( field.AllyInplayCards.Where( c => c.IsUnit ).ToList(), Filters, owner, playPtn, situation ).Count;
				case AIScriptTokenFuncType.HAND_COUNT:
					return AIFilteringUtility.MultipleFiltering( field.AllyHandCards, Filters, owner, playPtn, situation ).Count;
				case AIScriptTokenFuncType.INPLAY_COUNT:
					return AIFilteringUtility.MultipleFiltering( field.CardListSet.BothInplayCards, Filters, owner, playPtn, situation ).Count;
				case AIScriptTokenFuncType.PLAYOUT_ATTACKER_COUNT:
					return AIPlayoutAttackerCountUtility.GetPlayoutAttackerCount( field, owner, playPtn ?? EnemyAI.EmptyPlayPtn, Filters, situation );
				case AIScriptTokenFuncType.DRAW_COUNT:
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
					return AIIsSelectableUtility.IsSelectable( Filters.GetRange( 0, System.Math.Max( 0, Filters.Count - 1 ) ), Arg( Arguments.Count - 1, owner, playPtn, field, situation ), owner, field, playPtn, situation ) ? 1f : 0f;
				case AIScriptTokenFuncType.FIXED_GENERIC_VALUE:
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

		private AIScriptTokenArgType ArgType( int i )
		{
			return i < Arguments.Count ? AIPlayTagInitializingUtility.CreateSingleArgType( Arguments[i], null ) : AIScriptTokenArgType.NONE;
		}

		/// <summary>Arguments are read last first (skill index, then skill owner id, then the filters).</summary>
		private List<AIScriptTokenBase> ReversedArgs
		{
			get { var args = Filters; args.Reverse(); return args; }
		}

		/// <summary>The first ID argument is the giver's id; the other arguments are filters.</summary>
		private float EvalTagCountFromId( AIVirtualCard owner, List<int> playPtn, AIVirtualField field, AISituationInfo situation )
		{
			var filters = Filters;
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
			if( !recorder.CheckActivateCounterFilteringArgument( ReversedArgs, out filters, out skillOwnerId, out skillIndex ) ) return 0f;
			if( FuncType == AIScriptTokenFuncType.SKILL_ACTIVATE_COUNT ) return recorder.GetSkillActivateCount( owner, filters, playPtn, situation, skillOwnerId, skillIndex );
			return recorder.IsSkillOccurred( owner, filters, playPtn, situation, skillOwnerId, skillIndex ) ? 1f : 0f;
		}
	}
}
