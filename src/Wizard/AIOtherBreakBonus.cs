/*
 * Computes a conditional bonus for a target card: filters come from every expression except the
 * trailing value ones, and the bonus is evaluated only when the target passes them.
 */
using System.Collections.Generic;

namespace Wizard
{
	public class AIOtherBreakBonus : AIBonusArgumentWithIgnoreInBattle
	{
		private List<AIScriptTokenBase> _filters;

		public AIOtherBreakBonus(string text) : base(text)
		{
		}

		protected override void InitExpressions(string text)
		{
			base.InitExpressions(text);

			// Drops the last _valueIndexOffset expressions so only the leading ones become target
			// filters.
			List<AIPolishConvertedExpression> exprList = _exprList.GetRange(0, _exprList.Count - _valueIndexOffset);
			_filters = GetFilters(exprList);
		}

		public float GetBonusValue(AIVirtualCard tagOwner, AIVirtualCard target, AIVirtualField field, List<int> playPtn, bool useIgnoreInBattle)
		{
			if (useIgnoreInBattle && IsIgnoreInBattle)
			{
				return 0f;
			}
			// The target is matched against every referable card on the field, with no situation
			// given.
			if (!AIFilteringUtility.CheckMatchTargetFiltering(target, field.CardListSet.AllReferableCards, _filters, playPtn, tagOwner, null))
			{
				return 0f;
			}
			return _bonusValueArg.EvalArg(tagOwner, playPtn, field, null);
		}
	}
}
