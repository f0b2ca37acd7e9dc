namespace Wizard
{
	/// <summary>When the crossover format may be played.</summary>
	public class CrossoverInfo
	{
		/// <summary>True while gatherings may be held in crossover.</summary>
		public bool IsWithinGatheringPeriod;

		/// <summary>True while free matches may be played in crossover.</summary>
		public bool IsWithinFreeMatchPeriod;

		/// <summary>True while rank matches may be played in crossover.</summary>
		public bool IsWithinRankMatchPeriod;

		/// <summary>True while crossover may be played in any way.</summary>
		public bool IsWithinAnyPeriod
		{
			get { return IsWithinGatheringPeriod || IsWithinFreeMatchPeriod || IsWithinRankMatchPeriod; }
		}
	}
}
