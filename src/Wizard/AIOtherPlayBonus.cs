using System.Collections.Generic;

namespace Wizard
{
	/// <summary>Filters of the played card, then the bonus value, then USE_MIN if the smallest bonus counts.</summary>
	public class AIOtherPlayBonus : AIUseMinArgument
	{
		private AIPolishConvertedExpression _valueArg;

		public List<AIScriptTokenBase> Filters { get; private set; }

		public AIOtherPlayBonus( string text ) : base( text ) { }

		protected override void InitExpressions( string text )
		{
			base.InitExpressions( text );
			int valueIndex = _exprList.Count - ( IsUseMin ? 2 : 1 );
			_valueArg = _exprList[valueIndex];
			Filters = GetFilters( _exprList.GetRange( 0, valueIndex ) );
		}

		public float GetEvaluateValue( AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation )
		{
			return _valueArg.EvalArg( tagOwner, playPtn, tagOwner.SelfField, situation );
		}
	}
}
