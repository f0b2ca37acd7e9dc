/*
 * Holds the cost and count arguments of a reanimate play effect, read from the first two
 * expressions and evaluated on demand against the owner's own field.
 */
using System.Collections.Generic;

namespace Wizard
{
	public class AIPlayReanimate : AIScriptArgumentExpressions
	{
		private AIPolishConvertedExpression _reanimateCostArg;
		private AIPolishConvertedExpression _reanimateCountArg;

		private const int REANIMATE_COST_INDEX = 0;
		private const int REANIMATE_COUNT_INDEX = 1;

		public AIPlayReanimate(string text) : base(text)
		{
		}

		protected override void InitExpressions(string text)
		{
			base.InitExpressions(text);

			// With fewer than two expressions neither argument is set, so GetReanimateCost gives
			// -1 and GetReanimateCount gives 0.
			if(_exprList.Count <= 1)
			{
				return;
			}

			_reanimateCostArg = _exprList[REANIMATE_COST_INDEX];
			_reanimateCountArg = _exprList[REANIMATE_COUNT_INDEX];
		}

		public int GetReanimateCost(AIVirtualCard tagOwner, List<int> playPtn)
		{
			if(_reanimateCostArg == null)
			{
				return -1;
			}

			return (int)_reanimateCostArg.EvalArg(tagOwner, playPtn, tagOwner.SelfField, null);
		}

		public int GetReanimateCount(AIVirtualCard tagOwner, List<int> playPtn)
		{
			if(_reanimateCountArg == null)
			{
				return 0;
			}

			return (int)_reanimateCountArg.EvalArg(tagOwner, playPtn, tagOwner.SelfField, null);
		}
	}
}
