/*
 * Turns a barrier on while an in-play tag is active and off when it stops, for cards taken from
 * both class and in-play lists. The last three script expressions give the barrier type, damage
 * type and amount, and InitExpressions must run before the start or stop process reads them.
 */
using Wizard.Script;
using System.Collections.Generic;

namespace Wizard
{
	public class AIChangeInplayBarrier : AIWhenChangeInplayTagArgument
	{
		private AIScriptTokenArgType _barrierType;
		private AIScriptTokenArgType _damageType;
		private AIPolishConvertedExpression _barrierOptionValue;

		private const int BARRIER_TYPE_OFFSET = 3;
		private const int DAMAGE_TYPE_OFFSET = 2;
		private const int BARRIER_OPTION_VALUE_OFFSET = 1;

		/// <summary>
		/// Returns 3, the number of trailing expressions read below rather than treated as filters.
		/// </summary>
		protected override int NON_FILTER_FIRST_OFFSET
		{
			get { return BARRIER_TYPE_OFFSET; }
		}

		public AIChangeInplayBarrier( string text, bool isImmediate ) : base( text, isImmediate ) { }

		protected override void InitExpressions( string text )
		{
			base.InitExpressions( text );

			// Offsets count from the end: with six expressions, barrier type is index 3, damage
			// type index 4 and amount index 5.
			var cnt = this._exprList.Count;

			this._barrierType = AIPlayTagInitializingUtility.CreateSingleArgType( this._exprList[cnt - BARRIER_TYPE_OFFSET], AIBarrierSimulationUtility.LegalBarrierType );
			this._damageType = AIPlayTagInitializingUtility.CreateSingleArgType( this._exprList[cnt - DAMAGE_TYPE_OFFSET], AIBarrierSimulationUtility.LegalDamageType );
			this._barrierOptionValue = this._exprList[cnt - BARRIER_OPTION_VALUE_OFFSET];
		}

		protected override void ChangeInplayTagStartProcess( List<AIVirtualCard> targets, AIVirtualField field, AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation )
		{

			base.ChangeInplayTagStartProcess( targets, field, tagOwner, playPtn, situation );

			var amount = (int)this._barrierOptionValue.EvalArg( tagOwner, playPtn, field, situation );

			AIBarrierSimulationUtility.AddBarrierToAll( targets, this._barrierType, this._damageType, amount, true );

		}

		protected override void ChangeInplayTagStopProcess( List<AIVirtualCard> targets, AIVirtualField field, AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation )
		{

			base.ChangeInplayTagStopProcess( targets, field, tagOwner, playPtn, situation );

			// The amount is evaluated again at stop time with the current field and situation, not
			// taken from the start call.
			var amount = (int)this._barrierOptionValue.EvalArg( tagOwner, playPtn, field, situation );

			AIBarrierSimulationUtility.DepriveBarrierToAll( targets, this._barrierType, this._damageType, amount );

		}

		protected override List<AIVirtualCard> GetCandidateRange( AIVirtualField field )
		{
			return field.CardListSet.BothClassAndInplayCards;
		}
	}


}
