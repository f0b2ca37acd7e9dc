/*
 * Grants or simulates barriers on followers chosen by trigger and target filters. The last two
 * expressions set the cut-or-clip type and value, and InitExpressions builds from them the barrier
 * simulator that the other methods rely on. RunTagMethod gives barriers outright, while the two
 * Apply methods record simulated barrier effects into caller-owned AIRemoveBarrierSimulationInfo
 * entries passed by ref.
 */
using Wizard.Script;
using System.Collections.Generic;

namespace Wizard
{
	public class AIClashBarrier : AITriggerAndTargetFiltersTagBase
	{

		private AIBarrierSimulator _barrierSimulator;

		private readonly int CUT_OR_CLIP_TYPE_OFFSET = 2;
		private readonly int CUT_OR_CLIP_VALUE_OFFSET = 1;

		protected override int NON_FILTER_FIRST_OFFSET
		{
			get { return this.CUT_OR_CLIP_TYPE_OFFSET; }
		}

		public AIClashBarrier( string text ) : base( text ) { }


		protected override void InitExpressions( string text )
		{
			base.InitExpressions( text );
			this._barrierSimulator = AIPlayTagInitializingUtility.CreateBarrierSimulator( this._exprList, this.CUT_OR_CLIP_TYPE_OFFSET, this.CUT_OR_CLIP_VALUE_OFFSET );
		}

		protected override void RunTagMethod( List<AIVirtualCard> targets, AIVirtualField field, AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation )
		{

			base.RunTagMethod( targets, field, tagOwner, playPtn, situation );

			this._barrierSimulator.GiveBarrier( targets, field, tagOwner, playPtn, situation );

		}

		public void ApplyToTargets( AIVirtualCard triggerCard, AIVirtualCard tagOwner, List<int> playPtn, AIVirtualField field, AISituationInfo situation, ref List<AIRemoveBarrierSimulationInfo> simBarrierList )
		{

			// Nothing is recorded when the trigger card fails the trigger check.
			if( !this.CheckTriggerLegal( triggerCard, tagOwner, playPtn, situation ) ) return;

			var targets = this.GetTargets( tagOwner, field, playPtn, situation );

			this._barrierSimulator.ApplyToTargets( targets, tagOwner, field, playPtn, situation, ref simBarrierList );

		}


		public void ApplyToCertainTarget( AIVirtualCard tagOwner, AIVirtualCard trrigerCard, AIVirtualCard targetCard, List<int> playPtn, AISituationInfo situation, ref AIRemoveBarrierSimulationInfo simBarrier )
		{

			// All four checks must pass: the entry belongs to this target, the trigger is legal,
			// the target is a follower, and it matches the target filters; the cheap owner check
			// runs first.
			if( simBarrier.Owner.IsSameCard( targetCard )
			  && this.CheckTriggerLegal( trrigerCard, tagOwner, playPtn, situation )
			  && targetCard.IsFollower( playPtn )
			  && AIFilteringUtility.CheckMatchTargetFiltering( targetCard, null, this.TargetFilters, playPtn, tagOwner, situation ) )
			{
				this._barrierSimulator.ApplyToCertainTarget( tagOwner, playPtn, situation, ref simBarrier );
			}

		}

		protected override List<AIVirtualCard> GetFilteredTargets( List<AIVirtualCard> candidates, AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation, bool isBlockDead = true )
		{
			// Filters with the target filters and a false flag, passing isBlockDead through
			// unchanged.
			return AIFilteringUtility.FilteringForStatusEffectiveAbility( candidates, tagOwner, this.TargetFilters, playPtn, situation, false, isBlockDead );
		}
	}



}
