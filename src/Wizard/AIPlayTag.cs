using System.Collections.Generic;
using Wizard.Script;

namespace Wizard
{
	/// <summary>
	/// One AI tag of a card: its type, its condition and its arguments, built by
	/// AIPlayTagInitializingUtility from the three words of the tag.
	/// </summary>
	public class AIPlayTag
	{
		/// <summary>Words of a tag: type, condition, argument.</summary>
		public const int TAG_WORDS_LENTGH = 3;

		public AIPlayTagType Type { get; private set; }

		public AIConditionExpressions Condition { get; private set; }

		public AIScriptArgumentExpressions ArgumentExpressions { get; private set; }

		public AIPlayTag( AIPlayTagType type, AIConditionExpressions condition, AIScriptArgumentExpressions argument )
		{
			Type = type;
			Condition = condition;
			ArgumentExpressions = argument;
		}

		public AIPlayTag Clone()
		{
			return new AIPlayTag( Type, Condition, ArgumentExpressions.Clone() );
		}

		public bool CheckCondition( AIVirtualCard owner, List<int> playPtn, AIVirtualField field, AISituationInfo situation )
		{
			return Condition.CheckCondition( owner, playPtn, field, situation );
		}

		public float EvalArg( AIVirtualCard owner, List<int> playPtn, AIVirtualField field, AISituationInfo situation, int index = 0 )
		{
			return ArgumentExpressions.EvalArg( index, owner, playPtn, field, situation );
		}

		public int EvalID( int index )
		{
			return ArgumentExpressions.EvalID( index );
		}

		public bool IsHoldingEVAL()
		{
			return ArgumentExpressions.IsHoldingEVAL();
		}
	}
}
