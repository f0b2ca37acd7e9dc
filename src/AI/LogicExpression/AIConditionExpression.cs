using System.Collections.Generic;
using Wizard;

namespace AI.LogicExpression
{
	/// <summary>One condition of a tag: an expression that holds when it evaluates to non-zero.</summary>
	public class AIConditionExpression
	{
		private readonly AIPolishConvertedExpression _expression;

		public AIConditionExpression( string text )
		{
			_expression = new AIPolishConvertedExpression( text );
		}

		public bool IsTrue( AIVirtualCard owner, List<int> playPtn, AIVirtualField field, AISituationInfo situation )
		{
			return _expression.EvalArg( owner, playPtn, field, situation ) != 0f;
		}
	}
}
