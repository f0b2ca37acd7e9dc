using System.Collections.Generic;

namespace Wizard
{
	/// <summary>One target selection a card makes when it acts: its candidates and how it removes what it selects.</summary>
	public class AIVirtualTargetSelectInfo
	{
		public TargetSelectType Type { get; private set; }
		public AIRemovalType RemovalType { get; private set; }
		public List<AIVirtualCard> Candidates { get; private set; }

		public AIVirtualTargetSelectInfo( TargetSelectType type, AIRemovalType removalType, List<AIVirtualCard> candidates )
		{
			Type = type;
			RemovalType = removalType;
			Candidates = candidates ?? new List<AIVirtualCard>();
		}

		/// <summary>Each candidate as a selection of its own.</summary>
		public List<AISelectedTargetInfo> GetAllDefaultTargetPattern()
		{
			return Candidates.ConvertAll( c => new AISelectedTargetInfo( new List<AIVirtualCard> { c } ) );
		}

		/// <summary>The choice the owner would take: the best removal target among the candidates.</summary>
		public AISelectedTargetInfo GetChoiceTargets( AIVirtualCard owner, AIVirtualField field, List<int> playPtn )
		{
			var target = AISimulationRemovalUtility.SelectRemovalTarget( Candidates, owner, field, playPtn, AISelectTargetPattern.Best, RemovalType );
			return new AISelectedTargetInfo( target == null ? null : new List<AIVirtualCard> { target } );
		}
	}
}
