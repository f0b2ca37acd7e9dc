/*
 * Builds the tournament lobby state from the data object of the lobby info reply. The deck is read
 * in the competition's own deck format and the counts are copied as integers. The permanent-entry
 * flags and the finish dialog come from the competition's free battle status and the reply's
 * flags.
 */
using LitJson;

namespace Wizard.Scripts.Network.Data.TaskData.Arena
{
	/// <summary>The tournament lobby's state from the lobby request: the run's score, its deck and what the player may do next.</summary>
	public class CompetitionLobbyData
	{
		/// <summary>The dialog shown when the free battles have ended, won or lost.</summary>
		public enum FreebieFinishDialog
		{
			None,
			Victory,
			Lose,
		}

		public ArenaCompetition CompetitionInfo;
		public DeckData DeckData;
		public Format Format;
		public int WinCount;
		public int LoseCount;
		public int MaxWinCount;
		public int MaxLoseCount;
		public int BestWinCount;
		public int ChallangeCount;
		public bool IsEnableBattle;
		public bool IsTournamentWin;
		public bool HaveAnyReward;
		public bool IsEnablePermanentEntry;
		public bool IsBeforePermanentEntry;
		public FreebieFinishDialog FreebieFinishDialogType;

		public CompetitionLobbyData(JsonData data)
		{
			CompetitionInfo = new ArenaCompetition(data["competition_info"]);
			Format = CompetitionInfo.DeckFormat;
			DeckData = new DeckData(data["deck"], Format, DeckAttributeType.CustomDeck);
			WinCount = data["win_count"].ToInt();
			LoseCount = data["lose_count"].ToInt();
			MaxWinCount = data["max_win_count"].ToInt();
			MaxLoseCount = data["max_lose_count"].ToInt();
			BestWinCount = data["best_win_count"].ToInt();
			ChallangeCount = data["challenge_count"].ToInt();
			// Only 1 counts as true here and in the next two flags; 0 or any other integer reads
			// as false.
			IsEnableBattle = data["is_enable_battle"].ToInt() == 1;
			IsTournamentWin = data["is_tournament_win"].ToInt() == 1;
			HaveAnyReward = data["have_any_reward"].ToInt() == 1;
			// Permanent entry is offered only in the CanPermanentEntry status and while no battle
			// is open; for example, CanPermanentEntry with is_enable_battle 1 gives false.
			IsEnablePermanentEntry = CompetitionInfo.FreebieStatus == ArenaCompetition.FreebieStatusType.CanPermanentEntry && !IsEnableBattle;
			// Relies on the status enum's order: every status declared before CanPermanentEntry
			// counts as before permanent entry.
			IsBeforePermanentEntry = CompetitionInfo.FreebieStatus < ArenaCompetition.FreebieStatusType.CanPermanentEntry;
			// The integer maps by position: 0 None, 1 Victory, 2 Lose.
			FreebieFinishDialogType = (FreebieFinishDialog)data["freebie_finish_dialog"].ToInt();
		}
	}
}
