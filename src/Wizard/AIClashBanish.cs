/*
 * Banishes in-play cards on either side that this tag's filters select, and does nothing when the
 * selection is null or empty.
 */
using Wizard.Script;
using System.Collections.Generic;

namespace Wizard
{
	public class AIClashBanish : AIFiltersArgument
	{
		public AIClashBanish( string text ) : base( text ) { }

		public override void Execute( AIVirtualCard tagOwner, AIVirtualField field, List<int> playPtn, AISituationInfo situation = null )
		{

			base.Execute( tagOwner, field, playPtn, situation );

			// Targets come from both players' in-play cards, the range returned by
			// GetCandidateRange.
			var banishTargetList = GetTargetsFromField( tagOwner, field, playPtn, situation, true );

			if( banishTargetList != null && banishTargetList.Count > 0 )
				AIBanishSimulationUtility.BanishAll( banishTargetList, situation );

		}

		protected override List<AIVirtualCard> GetCandidateRange( AIVirtualField field )
		{
			return field.CardListSet.BothInplayCards;
		}
	}





}
