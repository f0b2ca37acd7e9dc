/*
 * Reads the arena top reply into the shared Data.ArenaData once the base parse succeeds; a non-OK
 * result returns at once and leaves the stored data untouched. The colosseum entry is replaced on
 * every successful reply. The tournament and offline race are updated only when their keys appear,
 * so their earlier values otherwise remain. ReadColosseum and ReadCompetition build new objects
 * from their JSON sections, which Parse then stores.
 */
using Cute;
using LitJson;
using UnityEngine;

namespace Wizard
{
	/// <summary>
	/// The arena's top: the colosseum held (colosseum_info, none when none is held), the tournament
	/// (competition_info) and the offline race (offline_race_info), read into Data.ArenaData.
	/// </summary>
	public class ColosseumTopTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.ColosseumTop]; }
		}

		protected override int Parse()
		{
			int result = base.Parse();
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			JsonData data = ResponseData["data"];
			// A reply without colosseum_info sets the stored colosseum to null, which is how the
			// code represents no colosseum being held.
			Data.ArenaData.ColosseumData = data.Keys.Contains("colosseum_info") ? ReadColosseum(data["colosseum_info"]) : null;
			if (data.Keys.Contains("competition_info")) {
				// server_time is read without a key check, so a reply that carries
				// competition_info must also carry it.
				Data.ArenaData.CompetitionData = ReadCompetition(data["competition_info"], data["server_time"].ToLong());
			}
			if (data.Keys.Contains("offline_race_info")) {
				JsonData race = data["offline_race_info"];
				// The existing race object is updated in place rather than replaced, so any other
				// state it holds is kept.
				ArenaOfflineRaceData raceData = Data.ArenaData.OfflineRaceData;
				raceData.OfflineId = race["offline_id"].ToInt();
				raceData.RaceState = (ArenaOfflineRaceData.eOfflineRaceState)race["state"].ToInt();
				raceData.ToStartTime = race["to_start_time"].ToInt();
				raceData.ToEndTime = race["to_end_time"].ToInt();
				// RemainTime takes the realtimeSinceStartup at parse time rather than a duration,
				// marking when to_start_time and to_end_time were received.
				raceData.RemainTime = Time.realtimeSinceStartup;
			}
			return result;
		}

		private static ArenaColosseum ReadColosseum(JsonData info)
		{
			// IsColosseumPeriod is true whenever this section exists. Every key below is read
			// without a check, so each one must be present.
			return new ArenaColosseum {
				IsColosseumPeriod = true,
				Name = info["name"].ToString(),
				Rule = (ArenaColosseum.eRule)info["rule"].ToInt(),
				DeckFormat = (Format)info["deck_format"].ToInt(),
				StageNo = (ArenaColosseum.eStageNo)info["stage_no"].ToInt(),
				Round = (ArenaColosseum.eRound)info["round"].ToInt(),
				NextRound = (ArenaColosseum.eRound)info["next_round"].ToInt(),
				IsRoundPeriod = info["is_round_period"].ToBoolean(),
				IsLastDay = info["is_last_day"].ToBoolean(),
				NowRoundTimeText = info["now_round_time"].ToString(),
				isJoin = info["is_join"].ToBoolean(),
				IsDeckEntry = info["is_deck_entry"].ToBoolean(),
				IsFreeEntry = info["is_free_entry"].ToBoolean(),
				IsClear = info["is_clear"].ToBoolean(),
				IsFinalRoundTry = info["is_final_round_try"].ToBoolean(),
				RetryRemainingNum = info["retry_remaining_num"].ToInt(),
				CanUseNonPossessionCard = info["can_use_non_possession_card"].ToBoolean(),
				IsDeckMaxNumberChange = info["is_deck_max_number_change"].ToBoolean(),
				DeckMaxNumber = info["deck_max_number"].ToInt(),
				ticketCost = info["ticket_cost"].ToInt(),
				rupyCost = info["rupy_cost"].ToInt(),
				crystalCost = info["crystal_cost"].ToInt(),
			};
		}

		/// <summary>The tournament as the lobby reads it, with the player's entry and its times for the home screen's card.</summary>
		private static ArenaCompetition ReadCompetition(JsonData info, long serverTime)
		{
			// The constructor is also handed info; the assignments below then set these fields
			// from the same info.
			ArenaCompetition competition = new ArenaCompetition(info);
			competition.EntryStatus = (ArenaCompetition.EntryStatusType)info["entry_status"].ToInt();
			competition.IsEntry = info["is_entry"].ToBoolean();
			competition.IsEntryTimeEnd = info["is_entry_time_end"].ToBoolean();
			competition.IsChampion = info["is_champion"].ToBoolean();
			competition.IsRewardReceived = info["is_reward_received"].ToBoolean();
			competition.RestEntryCount = info["rest_entry_count"].ToInt();
			competition.RestChallangeCount = info["rest_challenge_count"].ToInt();
			competition.EntryRemainingUnixTime = info["entry_end_unix_time"].ToLong();
			competition.RemainingUnixTime = info["end_unix_time"].ToLong();
			competition.EntryTimeText = info["entry_time"].ToString();
			competition.NowRoundTimeText = info["now_round_time"].ToString();
			competition.crystalCost = info["crystal_cost"].ToInt();
			competition.ticketCost = info["ticket_cost"].ToInt();
			// Storing the server time together with the local realtimeSinceStartup ties the server
			// clock to the device clock at the moment of parsing.
			competition.RemainingServerUnixTime = serverTime;
			competition.RemainingSinceTime = Time.realtimeSinceStartup;
			return competition;
		}
	}
}
