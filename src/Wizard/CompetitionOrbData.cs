namespace Wizard
{
	/// <summary>What one orb of the lobby shows: won, lost or empty, its win level and whether it waits on the full entry.</summary>
	public class CompetitionOrbData
	{
		public enum OrbStatus
		{
			Empty,
			Win,
			Lose,
		}

		public OrbStatus Status { get; private set; }
		public string WinLevelText { get; private set; }
		public bool IsExpectedChallenge { get; private set; }

		public CompetitionOrbData(OrbStatus status, string winLevelText, bool isExpectedChallenge)
		{
			Status = status;
			WinLevelText = winLevelText;
			IsExpectedChallenge = isExpectedChallenge;
		}
	}
}
