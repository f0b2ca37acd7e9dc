namespace Wizard
{
	/// <summary>The arenas' state; ColosseumData is null until the colosseum's info arrives.</summary>
	public class ArenaDataInfo
	{
		public ColosseumDataInfo ColosseumData;

		public ArenaOfflineRaceData OfflineRaceData = new ArenaOfflineRaceData();
	}
}
