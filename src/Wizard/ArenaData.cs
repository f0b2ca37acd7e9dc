namespace Wizard
{
	/// <summary>The arenas' state; ColosseumData is null until the colosseum's info arrives.</summary>
	public class ArenaData
	{
		/// <summary>How an arena entry is paid (the entry requests' pay_type).</summary>
		public enum eARENA_PAY
		{
			Ticket = 1,
			Rupy = 2,
			Crystal = 3,
			Free = 4,
		}

		public ArenaColosseum ColosseumData;

		public ArenaCompetition CompetitionData = new ArenaCompetition();

		public ArenaOfflineRaceData OfflineRaceData = new ArenaOfflineRaceData();
	}
}
