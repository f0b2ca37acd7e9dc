using System.Collections.Generic;
using LitJson;
using Wizard.Scripts.Network.Data.TaskData.Arena;

namespace Wizard
{
	/// <summary>The tournament (competition): its schedule, limits, rewards and the player's state in it.</summary>
	public class ArenaCompetition : ArenaEntryDataBase
	{
		public enum EntryStatusType
		{
			NotEntry,
			NotChallenge,
			NotRegistDeck,
			InBattle,
		}

		/// <summary>The free battles' stage; the stages before CanPermanentEntry come before the full entry.</summary>
		public enum FreebieStatusType
		{
			None,
			Free,
			Release,
			CanPermanentEntry,
			PermanentEntry,
		}

		public int CompetitionId;
		public string CompetitionName = "";
		public Format DeckFormat = Format.Rotation;
		public string AnnounceId = "";

		public EntryStatusType EntryStatus;
		public FreebieStatusType FreebieStatus;
		public bool IsEntry;
		public bool IsEntryTimeEnd;
		public bool IsChampion;
		public bool IsRewardReceived;
		public bool IsRankMatching;

		public int RestEntryCount;
		public int RestChallangeCount;
		public int FreebieChallengeCount;
		public int CunnrentWinCount;
		public int MaxFreebieChallengeCount;
		public int MaxChallengeCount;
		public int MaxEntryCount;
		public int MaxBattleCount;
		public int MaxLoseCount;

		/// <summary>The server's unix time when the data came, and Time.realtimeSinceStartup then.</summary>
		public double RemainingServerUnixTime;
		public float RemainingSinceTime;
		/// <summary>Unix times the entry period and the tournament end.</summary>
		public long EntryRemainingUnixTime;
		public long RemainingUnixTime;

		public string EntryTimeText = "";
		public string NowRoundTimeText = "";
		public string EndTimeText = "";

		public List<Reward> EntryRewardList = new List<Reward>();

		public ArenaCompetition()
		{
		}

		/// <summary>Reads the tournament from the server's competition_info.</summary>
		public ArenaCompetition(JsonData data)
		{
			CompetitionId = data["competition_id"].ToInt();
			CompetitionName = data["name"].ToString();
			DeckFormat = (Format)data["deck_format"].ToInt();
			FreebieStatus = (FreebieStatusType)data["freebie_status"].ToInt();
			FreebieChallengeCount = data["freebie_challenge_count"].ToInt();
			CunnrentWinCount = data["current_win_count"].ToInt();
			MaxFreebieChallengeCount = data["max_freebie_challenge_count"].ToInt();
			MaxChallengeCount = data["max_challenge_count"].ToInt();
			MaxBattleCount = data["max_battle_count"].ToInt();
			MaxLoseCount = data["max_lose_count"].ToInt();
			MaxEntryCount = data["max_entry_count"].ToInt();
			EndTimeText = data["end_time"].ToString();
			if (data.Keys.Contains("announce_id")) {
				AnnounceId = data["announce_id"].ToString();
			}
			if (data.Keys.Contains("entry_reward_list")) {
				foreach (JsonData reward in data["entry_reward_list"]) {
					EntryRewardList.Add(new Reward(reward));
				}
			}
		}
	}
}
