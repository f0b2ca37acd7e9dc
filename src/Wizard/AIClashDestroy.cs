/*
 * Destroys in-play cards on both sides that this tag's filters select.
 */
using Wizard.Script;
using System.Collections.Generic;

namespace Wizard
{
	public class AIClashDestroy : AIFiltersArgument
	{
		public AIClashDestroy( string text ) : base( text ) { }

		public override void Execute( AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn, AISituationInfo situation = null )
		{

			base.Execute( tagOwner, field, playPtn, situation );

			var destroyedCards = GetTargetsFromField( tagOwner, field, playPtn, situation, true );

			// A null or empty target list does nothing.
			if( destroyedCards != null && destroyedCards.Count > 0 )
			{
				for( int i = 0; i < destroyedCards.Count; i++ )
				{
					var dCard = destroyedCards[i];

					// Independent cards and cards already dead are skipped, and the rest are
					// removed with the destroy removal type.
					if( dCard.IsIndependent ) continue;

					if( dCard.IsDead ) continue;

					dCard.RemoveCard( situation, AIRemovalType.Destroy, true );

				}
			}

		}

		protected override List<AIVirtualCard> GetCandidateRange( AIVirtualField field )
		{
			return field.CardListSet.BothInplayCards;
		}
	}
}
