/*
 * Parses a tag's condition text into one expression per top-level piece and checks them all
 * against a card, play pattern, field and situation. Null text counts as empty.
 */
using System.Collections.Generic;
using AI.LogicExpression;

namespace Wizard.Script
{
	/// <summary>The Condition text of a tag: comma separated conditions that must all hold.</summary>
	public class AIConditionExpressions
	{
		private readonly List<AIConditionExpression> _conditions = new List<AIConditionExpression>();

		public bool IsEmpty { get { return _conditions.Count == 0; } }

		public AIConditionExpressions( string text )
		{
			foreach( var cond in AIPolishConvertedExpression.SplitTopLevel( text ?? "" ) )
			{
				// Pieces that are blank after trimming are dropped, so empty or null text yields
				// no conditions, and CheckCondition then returns true.
				if( cond.Trim().Length > 0 ) _conditions.Add( new AIConditionExpression( cond ) );
			}
		}

		public bool CheckCondition( AIVirtualCard owner, List<int> playPtn, AIVirtualField field, AISituationInfo situation )
		{
			// Stops at the first false condition; the later ones are not evaluated.
			for( int i = 0; i < _conditions.Count; i++ )
			{
				if( !_conditions[i].IsTrue( owner, playPtn, field, situation ) ) return false;
			}
			return true;
		}
	}
}
