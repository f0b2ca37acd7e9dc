/*
 * Parses a play-point recovery effect whose last expression is the amount and whose earlier
 * expressions are filters for the played card.
 */
using System.Collections.Generic;

namespace Wizard
{
	public class AIPlayRecoverPP : AIScriptArgumentExpressions
	{
		private AIPolishConvertedExpression _numberArgument;
		public List<AIScriptTokenBase> Filters
		{
			get;
			private set;
		}

		private readonly int NUM_ARG_OFFSET = 1;

		public AIPlayRecoverPP(string text) : base(text)
		{

		}

		protected override void InitExpressions(string text)
		{
			base.InitExpressions(text);
			var filterStart = _exprList.Count - NUM_ARG_OFFSET;
			
			// Captured before any insertion, so it keeps pointing at the amount expression.
			_numberArgument = _exprList[filterStart];

			// A lone amount gets a SELF filter put in front: "2" becomes [SELF, 2], filterStart
			// moves from 0 to 1, and the filters are built from SELF alone.
			if( _exprList.Count == 1)
			{
				AIPolishConvertedExpression expr = new AIPolishConvertedExpression("SELF");
				_exprList.Insert(0, expr);
				filterStart++;
 			}

			Filters = GetFilters(_exprList.GetRange(0, filterStart));
		}

		public bool GetFilteredCards(AIVirtualCard tagOwner, AIVirtualCard playCard, AIVirtualField field, List<int> playPtn, List<AIVirtualCard> candidates, AISituationInfo situation)
		{
			return AIFilteringUtility.CheckMatchTargetFiltering(playCard, candidates, Filters, playPtn, tagOwner, situation);
		}

		public int GetPlayRecoverPp(AIVirtualCard tagOwner, List<int> playPtn, AIVirtualField field, AISituationInfo situation)
		{
			return (int) _numberArgument.EvalArg(tagOwner, playPtn, field, situation);
		}
	}
}
