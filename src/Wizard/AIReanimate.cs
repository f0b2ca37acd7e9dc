/*
 * Simulates a reanimate effect: the first expression is a cost, evaluated at run time and turned
 * into a token id that is summoned on the owner's side of the virtual field.
 */
using System.Collections.Generic;

namespace Wizard
{
	public class AIReanimate : AIScriptArgumentExpressions
	{
		private AIPolishConvertedExpression _costArgument;

		public AIReanimate(string text) : base(text)
		{
		}

		protected override void InitExpressions(string text)
		{
			base.InitExpressions(text);
			if(_exprList.Count > 0)
			{
				_costArgument = _exprList[0];
			}
		}

		public override void Execute(AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn, AISituationInfo situation = null)
		{
			int tokenId = AIReanimateSimulationUtility.EvalReanimateTokenID(tagOwner, (int) _costArgument.EvalArg(tagOwner, playPtn, field, situation), playPtn);
			// A non-positive id means nothing is summoned.
			if(tokenId > 0)
			{
				AISummonTokenUtility.SummonTokenOnVirtualField(new List<int>(){tokenId}, tagOwner, field, situation, tagOwner.IsAlly, AISummonTokenUtility.TokenType.Reanimate, true);
			}
		}
	}
}
