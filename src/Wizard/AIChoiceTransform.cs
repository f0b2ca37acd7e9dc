/*
 * Turns each script expression into a choice-transform cost entry on the owner card, with every
 * entry sharing the same optional condition.
 */
using Wizard.Script;
using System.Collections.Generic;

namespace Wizard
{
	public class AIChoiceTransformCostInformation
	{
		public AIPolishConvertedExpression Cost;
		public AIConditionExpressions Condition { get; private set; }

		public void SetCondition( AIConditionExpressions cond )
		{
			this.Condition = cond;
		}

		public bool CheckCondition( AIVirtualCard owner, AIVirtualField field, List<int> playPtn, AISituationInfo situation )
		{

			// An entry without a condition, or with an empty one, always passes.
			if( this.Condition == null || this.Condition.IsEmpty ) return true;

			return this.Condition.CheckCondition( owner, playPtn, field, situation );
		}
	}

	public class AIChoiceTransform : AIScriptArgumentExpressions
	{
		public AIChoiceTransform( string text ) : base( text ) { }

		public void RegisterSelfToOwner( AIVirtualCard owner, AIVirtualField field, AIConditionExpressions cond )
		{

			for( int i = 0; i < this._exprList.Count; i++ )
			{

				// One entry is made per expression; cond is dereferenced for IsEmpty, so it must
				// not be null, and an empty one is left unset.
				var info = new AIChoiceTransformCostInformation() { Cost = this._exprList[i] };

				if( !cond.IsEmpty ) info.SetCondition( cond );

				owner.ChoiceTransformCostList = AIParamQuery.AddElementToList( info, owner.ChoiceTransformCostList );

			}

		}

	}
}
