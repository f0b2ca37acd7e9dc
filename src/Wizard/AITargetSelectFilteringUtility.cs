using System.Collections.Generic;

namespace Wizard
{
	/// <summary>Narrows the candidates of a selecting skill.</summary>
	public static class AITargetSelectFilteringUtility
	{
		/// <summary>When opponent candidates attract skill targets, only they can be selected.</summary>
		public static List<AIVirtualCard> SelectCandidatesWithForceTargeting( List<AIVirtualCard> candidates, AIVirtualCard owner, List<int> playPtn )
		{
			if( candidates == null ) return null;
			var forced = candidates.FindAll( c => c.IsAlly != owner.IsAlly && c.IsAttractSkillTarget );
			return forced.Count > 0 ? forced : candidates;
		}
	}
}
