namespace Wizard
{
	/// <summary>Texts of gatherings (player-run tournaments).</summary>
	public static class GatheringUtility
	{
		/// <summary>The gathering's kind: free battle, or the tournament's elimination kind with or without a provisional reset.</summary>
		public static string GetGatheringTypeString(GatheringRule.eType type, GatheringRule.eTournamentType tournamentType, bool isReset)
		{
			if (type != GatheringRule.eType.TOURNAMENT) {
				return SystemText.Get("Gathering_Type_FreeBattle");
			}
			string text = tournamentType == GatheringRule.eTournamentType.DOUBLE_ELIMINATION
				? SystemText.Get("Gathering_Type_DoubleElimination")
				: SystemText.Get("Gathering_Type_SingleElimination");
			return isReset ? text + SystemText.Get("Gathering_Type_Reset") : text;
		}
	}
}
