/*
 * Deals clash damage to filtered cards and predicts its effect. The second-to-last expression sets
 * the select type and the last one the damage amount. Execute damages all targets or a random one,
 * WillOtherAttackerbeKilled checks whether any remaining attacker would die, and
 * GetClashDamageExpectation returns the damage only when the side is the opponent.
 */
using Script = Wizard.Script;
using System.Collections.Generic;

namespace Wizard
{
	public class AIClashDamage : AIFiltersAndSelectTypeArgument
	{
		private readonly int SIDE_ARG_INDEX;
		public AIPolishConvertedExpression Damage { get; private set; }

		protected override int SELECT_TYPE_OFFSET
		{
			get { return 2; }
		}

		public AIClashDamage( string text ) : base( text ) { }

		private readonly int DAMAGE_ARG_OFFSET = 1;

		protected override void InitExpressions( string text )
		{
			base.InitExpressions( text );
			this.Damage = this._exprList[this._exprList.Count - this.DAMAGE_ARG_OFFSET];
		}

		public override void Execute( AIVirtualCard tagOwner, AIVirtualField field, System.Collections.Generic.List<int> playPtn, AISituationInfo situation = null )
		{

			var targetList = GetTargetsFromField( tagOwner, field, playPtn, situation, true );


			if( targetList != null && targetList.Count > 0 )
			{
				// Damage is evaluated once and only when targets exist; a select type other than
				// all or random deals nothing.
				var damage = (int)this.Damage.EvalArg( tagOwner, playPtn, field, situation );

				if( this.SelectType == AIScriptTokenArgType.ALL_SELECT )
				{
					AISkillSimulationUtility.DamageAll( targetList, tagOwner, field, damage, situation );
				}
				else if( this.SelectType == AIScriptTokenArgType.RANDOM_SELECT )
				{
					AISkillSimulationUtility.DamageRandom( targetList, tagOwner, field, damage, situation );
				}
			}
		}

		public bool WillOtherAttackerbeKilled( AIVirtualCard tagOwner, AISituationInfo situation, List<AIVirtualCard> restAttackers,
											   AIVirtualField field, List<int> playPtn )
		{

			var filteredRestCards = this.GetFilteredTargets( restAttackers, tagOwner, playPtn, situation );

			if( filteredRestCards != null && filteredRestCards.Count > 0 )
			{

				var dmg = (int)this.Damage.EvalArg( tagOwner, playPtn, field, situation );

				for( int i = 0; i < filteredRestCards.Count; i++ )
				{
					var restCard = filteredRestCards[i];

					AIRemoveBarrierSimulationInfo attackBarrier = null;

					if( field.AllAttackBarrierList != null )
						attackBarrier = field.AllAttackBarrierList.Find( info => info.Owner.IsSameCard( restCard ) );

					bool isDead = false;

					if( attackBarrier != null )
					{
						// Damage passes the card's shield first and then its barrier; a final
						// amount of 4 against Life 3 counts as lethal.
						isDead = restCard.Life <= attackBarrier.SimulateDamageAmount( restCard.SimulateDamageShield( dmg ) );

						if( restCard.TagCollectionContainer.RemoveBarrierTags != null )
						{
							// Remove-barrier tags fire at the damaged timing after the lethal
							// test, so anything they change can only affect later cards in this
							// loop; they use the field's best play pattern.
							restCard.TagCollectionContainer.RemoveBarrierTags.ExecuteCurrentTimingRemoveBarrier( restCard, field, field.BestPlayPtn,
							    filteredRestCards, field.AllAttackBarrierList, AIScriptTokenArgType.WHEN_DAMAGED );
						}
					}
					else
					{
						isDead = restCard.Life <= restCard.SimulateDamageAmount( dmg );
					}

					// The first lethal result ends the scan with true.
					if( isDead ) return true;
				}
			}

			return false;
		}

		public int GetClashDamageExpectation( AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn )
		{
			// Reads the first token of the side expression; a non-argument token, or any side
			// other than opponent, yields 0.
			var tokenArgType = this._exprList[this.SIDE_ARG_INDEX].TokenList[0];


			if( tokenArgType is AIScriptArgumentToken )
			{
				if( ( (AIScriptArgumentToken)tokenArgType ).ArgumentType == AIScriptTokenArgType.OPPONENT )
				{
					// Evaluated without a situation.
					return (int)this.Damage.EvalArg( tagOwner, playPtn, field, null );
				}
			}
			else
			{
				return 0;
			}

			return 0;
		}

		public override List<AIVirtualCard> GetFilteredTargets( List<AIVirtualCard> candidates, AIVirtualCard tagOwner, List<int> playPtn, AISituationInfo situation, bool isBlockDead = true )
		{
			return AIFilteringUtility.FilteringForStatusEffectiveAbility( candidates, tagOwner, Filters, playPtn, situation, false, isBlockDead );
		}
	}

}
