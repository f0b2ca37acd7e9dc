/*
 * Buffs attack and life of in-play cards picked by filters, either applying the buff to the field
 * or reporting it for one target. Script expressions end with attack, life and a
 * permanent-or-temporary flag, and everything before them is a filter. Both paths get the two
 * amounts through GetBuffValue, so they agree for the same owner, field and situation.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
	public class AIClashBuff : AIScriptArgumentExpressions
	{
		private AIPolishConvertedExpression _attackBuffArg;
		private AIPolishConvertedExpression _lifeBuffArg;
		private AIScriptTokenArgType _permOrTemp;

		private const int ATTACK_BUFF_ARG_INDEX = 3;
		private const int LIFE_BUFF_ARG_INDEX = 2;
		private const int PERM_OR_TEMP_INDEX = 1;

		public List<AIScriptTokenBase> Filters { get; private set; }

		public AIClashBuff( string text ) : base( text ) { }

		protected override void InitExpressions( string text )
		{

			base.InitExpressions( text );

			var cnt = this._exprList.Count;

			// With five expressions, indexes 0 and 1 are filters, 2 is attack, 3 is life and 4 is
			// the flag.
			this.Filters = this.GetFilters( this._exprList.GetRange( 0, cnt - 3 ) );
			this._attackBuffArg = this._exprList[cnt - 3];
			this._lifeBuffArg = this._exprList[cnt - 2];
			this._permOrTemp = AIPlayTagInitializingUtility.CreateSingleArgType( this._exprList[cnt - 1], AIBuffSimulationUtility.LEGAL_TEMP_OR_PERM_ARGUMENTS );

		}

		public override void Execute( AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn, AISituationInfo situation = null )
		{

			var buffTargets = Wizard.AIFilteringUtility.MultipleFiltering<AIVirtualCard>( field.CardListSet.BothInplayCards, this.Filters, tagOwner, playPtn, situation );


			// No matching card means no buff and no evaluation of the amounts.
			if( buffTargets == null || buffTargets.Count <= 0 ) return;

			var isTemp = this._permOrTemp == AIScriptTokenArgType.TEMP;

			int attackBuff, lifeBuff;
			this.GetBuffValue( tagOwner, playPtn, field, situation, out attackBuff, out lifeBuff );

			AISkillSimulationUtility.BuffAll( buffTargets, field, attackBuff, lifeBuff, isTemp, playPtn, situation );

		}

		public AISimulationBuffInfo GetBuffToTarget( AIVirtualCard owner, AIVirtualField field, AIVirtualCard target, List<int> playPtn, AISituationInfo situation )
		{

			// Returns null when the target fails the filters, which are checked against all
			// referable cards.
			if( Wizard.AIFilteringUtility.CheckMatchTargetFiltering( target, field.CardListSet.AllReferableCards, this.Filters, playPtn, owner, situation ) )
			{
				int attackBuff, lifeBuff;

				this.GetBuffValue( owner, playPtn, field, situation, out attackBuff, out lifeBuff );

				int attackTempBuff = 0;
				int lifeTempBuff = 0;

				// Temporary buffs fill both the temporary and total slots, while permanent ones
				// leave the temporary slots at 0: attack 2 and life 1 give (2, 1, 2, 1) when
				// temporary and (0, 0, 2, 1) when permanent.
				if( this._permOrTemp == AIScriptTokenArgType.TEMP )
				{
					attackTempBuff = attackBuff;
					lifeTempBuff = lifeBuff;
				}

				return new AISimulationBuffInfo( attackTempBuff, lifeTempBuff, attackBuff, lifeBuff );

			}

			return null;

		}

		private void GetBuffValue( AIVirtualCard tagOwner, List<int> playPtn, AIVirtualField field, AISituationInfo situation, out int attackBuff, out int lifeBuff )
		{
			// A missing expression leaves its buff at 0.
			attackBuff = 0;
			lifeBuff = 0;

			if( this._attackBuffArg != null )
				attackBuff = (int)this._attackBuffArg.EvalArg( tagOwner, playPtn, field, situation );

			if( this._lifeBuffArg != null )
				lifeBuff = (int)this._lifeBuffArg.EvalArg( tagOwner, playPtn, field, situation );

		}


	}



}
