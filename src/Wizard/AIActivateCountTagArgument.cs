using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// Argument of an activate-count tag: the skill it counts for (owner id and skill index), the
	/// turn's cap (-1: none) and the side whose turn start resets it (NONE: never), written last
	/// in that order: "..., #ownerId, skillIndex, turnMax, ALLY|OPPONENT|BOTH|NONE".
	/// </summary>
	public class AIActivateCountTagArgument : AIScriptArgumentExpressions
	{
		protected const int SKILL_OWNER_ID_OFFSET = 4;
		private const int SKILL_INDEX_OFFSET = 3;
		private const int TURN_MAX_OFFSET = 2;
		private const int RESET_SIDE_OFFSET = 1;

		public int SkillOwnerId { get; private set; }
		public int SkillIndex { get; private set; }
		public int TurnMaxActivateCount { get; private set; }
		public AIScriptTokenArgType ResetSideType { get; private set; }

		public AIActivateCountTagArgument( string text ) : base( text ) { }

		protected override void InitExpressions( string text )
		{
			base.InitExpressions( text );
			int cnt = _exprList.Count;
			SkillOwnerId = EvalID( cnt - SKILL_OWNER_ID_OFFSET );
			SkillIndex = (int)EvalArg( cnt - SKILL_INDEX_OFFSET, null, null, null );
			TurnMaxActivateCount = (int)EvalArg( cnt - TURN_MAX_OFFSET, null, null, null );
			ResetSideType = AIPlayTagInitializingUtility.CreateSingleArgType( _exprList[cnt - RESET_SIDE_OFFSET], new[] { AIScriptTokenArgType.ALLY, AIScriptTokenArgType.OPPONENT, AIScriptTokenArgType.BOTH } );
		}
	}
}
