/*
 * Reads the home screen's reply: a new MyPageDetail gets the server time, both banner lists, the
 * non-possession card campaign, the offline flag and the draw campaign's period, then replaces
 * Data.MyPage. Along the way it refreshes the prerelease singleton, quest open info and home
 * notices in place. It also writes maintenance codes, ranks per format, class win counts, the
 * crystal new icon and a third banner list to shared data. The helpers reset their targets before
 * reading, so a key the reply leaves out clears the old state. Nothing is written unless the base
 * parse reports OK.
 */
using System.Collections.Generic;
using Cute;
using LitJson;
using UnityEngine;

namespace Wizard
{
	/// <summary>The home screen's data: banners, maintenance, campaigns, the prerelease and the server time.</summary>
	public class MyPageTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.Mypage]; }
		}

		protected override int Parse()
		{
			int result = base.Parse();
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			JsonData data = ResponseData["data"];
			MyPageDetail detail = new MyPageDetail();
			detail.ServerUnixTime = data["server_time"].ToLong();
			// The server time and the local realtime reading are stored together, so both mark the
			// same instant of the reply.
			detail.SinceTime = Time.realtimeSinceStartup;
			detail._bannerList = ReadBanners(data, "banner_list");
			detail._subBannerInfoList = ReadBanners(data, "sub_banner_list");
			if (data.Keys.Contains("room_non_possession_card_campaign")) {
				JsonData campaign = data["room_non_possession_card_campaign"];
				detail.RoomNonPossessionCardCampaign = new RoomNonPossessionCardCampaign {
					StartUnixTime = campaign["start_time"].ToLong(),
					EndUnixTime = campaign["end_time"].ToLong(),
				};
			}
			// The offline event's notice and the draw campaign's period (server times, as the quest's end_time).
			detail.IsOfflineFlag = data.Keys.Contains("is_offline_flag") && data["is_offline_flag"].ToBoolean();
			// Without lottery_campaign, _lotteryData stays as the new MyPageDetail created it.
			if (data.Keys.Contains("lottery_campaign")) {
				detail._lotteryData.StartTime = System.DateTime.Parse(data["lottery_campaign"]["start_time"].ToString());
				detail._lotteryData.EndTime = System.DateTime.Parse(data["lottery_campaign"]["end_time"].ToString());
			}
			// ReadPrerelease writes to the Prerelease singleton, not to detail.
			ReadPrerelease(data);
			if (data.Keys.Contains("quest_open_info")) {
				// Quest open info changes only when the key is present; otherwise the earlier
				// value stays.
				Data.MyPageNotifications.data.QuestOpenInfo.SetOpenInfo(data["quest_open_info"]);
			}
			ReadNotifications(data, Data.MyPageNotifications.data);
			// Data.MyPage is replaced as a whole only after detail is complete.
			Data.MyPage = new MyPage { data = detail };

			// Clearing first means that a reply without maintenance_list leaves no maintenance
			// codes.
			Data.MaintenanceCodeList.Clear();
			if (data.Keys.Contains("maintenance_list")) {
				foreach (JsonData code in data["maintenance_list"]) {
					Data.MaintenanceCodeList.Add((NetworkDefine.MAINTENANCE_TYPE)code.ToInt());
				}
			}
			if (data.Keys.Contains("user_rank_list")) {
				foreach (JsonData rank in data["user_rank_list"]) {
					// Ranks are written per format into the existing map; a format the reply
					// leaves out keeps its earlier entry.
					PlayerStaticData.UserRankList[(Format)rank["format"].ToInt()] = new PlayerStaticData.UserRankData {
						Rank = rank["rank"].ToInt(),
						BattlePoint = rank["battle_point"].ToInt(),
						BattlePointEachRank = rank["battle_point_each_rank"].ToInt(),
						NextRankExp = rank["next_rank_exp"].ToInt(),
						MasterPoint = rank["master_point"].ToInt(),
						IsMasterRank = rank["is_master_rank"].ToBoolean(),
						IsMaxRank = rank["is_max_rank"].ToBoolean(),
					};
				}
			}
			if (data.Keys.Contains("class_win_list")) {
				foreach (JsonData win in data["class_win_list"]) {
					GameMgr.GetIns().GetDataMgr().GetClassPrmDictionary()[win["class_id"].ToInt()].SetClassCharaWin(win["win_count"].ToInt());
				}
			}
			// The new icon is shown only when the key is present and true.
			Data.Load.data._userCrystalCount.NeedNewIcon = data.Keys.Contains("crystal_new_icon") && data["crystal_new_icon"].ToBoolean();

			// Unlike detail's two banner lists, this list goes to Data.Load.data and is always
			// replaced; it is empty when nt_banner_list is missing.
			List<NtMyPageBannerListWrap.BannerInfo> ntBanners = new List<NtMyPageBannerListWrap.BannerInfo>();
			if (data.Keys.Contains("nt_banner_list")) {
				foreach (JsonData banner in data["nt_banner_list"]) {
					ntBanners.Add(new NtMyPageBannerListWrap.BannerInfo {
						Id = banner["id"].ToInt(),
						ImageName = banner["image_name"].ToString(),
						TagType = banner["tag_type"].ToInt(),
						Click = banner["click"].ToString(),
						Status = banner["status"].ToString(),
					});
				}
			}
			Data.Load.data._myPageBannerList = ntBanners;
			return result;
		}

		/// <summary>
		/// The room rule campaigns (room_rule: deck formats and two pick formats, each with its end_time), the battle win
		/// campaign (battle_win_campaign: wins and rewards), the story card's ribbon and badge (story_notification) and the
		/// practice puzzle badge; what the reply leaves out is not running.
		/// </summary>
		private static void ReadNotifications(JsonData data, MyPageNotificationsDetail detail)
		{
			// A fresh RoomRuleCampaign drops the last reply's formats; a format sent twice is
			// listed twice but keeps only its last end time.
			detail.RoomRule = new MyPageNotificationsDetail.RoomRuleCampaign();
			if (data.Keys.Contains("room_rule")) {
				foreach (JsonData rule in data["room_rule"]["normal_rule_format_list"]) {
					Format format = (Format)rule["deck_format"].ToInt();
					detail.RoomRule.NormalRuleFormatList.Add(format);
					detail.RoomRule.NormalRuleFormatEndTime[format] = ShownTime(rule["end_time"]);
				}
				foreach (JsonData rule in data["room_rule"]["two_pick_rule_format_list"]) {
					TwoPickFormat format = (TwoPickFormat)rule["two_pick_format"].ToInt();
					detail.RoomRule.TwoPickRuleFormatList.Add(format);
					detail.RoomRule.TwoPickRuleFormatEndTime[format] = ShownTime(rule["end_time"]);
				}
			}
			detail.CampaignBattleWin = new MyPageNotificationsDetail.BattleWinCampaign();
			if (data.Keys.Contains("battle_win_campaign")) {
				JsonData campaign = data["battle_win_campaign"];
				detail.CampaignBattleWin.IsInSessionCampaign = campaign["is_in_session_campaign"].ToBoolean();
				detail.CampaignBattleWin.WinCount = campaign["win_count"].ToInt();
				// Rewards are appended in reply order.
				foreach (JsonData reward in campaign["reward_list"]) {
					detail.CampaignBattleWin.RewardList.Add(new CampaignRewardInfo(reward));
				}
			}
			detail.StoryNotification = new MyPageNotificationsDetail.StoryNotificationInfo();
			if (data.Keys.Contains("story_notification")) {
				detail.StoryNotification.IsDisplayRibbon = data["story_notification"]["is_display_ribbon"].ToBoolean();
				detail.StoryNotification.IsDisplayBadge = data["story_notification"]["is_display_badge"].ToBoolean();
			}
			// A missing key counts as no badge.
			detail.IsPracticePuzzleBadgeEnable = data.Keys.Contains("is_practice_puzzle_badge_enable") && data["is_practice_puzzle_badge_enable"].ToBoolean();
		}

		/// <summary>
		/// The new card set's prerelease (prerelease_info: status, is_enable_free_match and the rotation's card sets once the
		/// set joins it); none when the reply leaves it out.
		/// </summary>
		private static void ReadPrerelease(JsonData data)
		{
			Prerelease prerelease = Prerelease.Instance;
			// Clearing up front means that both branches leave only this reply's card sets.
			prerelease.RotationCardSetList.Clear();
			if (!data.Keys.Contains("prerelease_info")) {
				// Status is static, while IsEnableFreeMatch is on the instance; both are reset
				// when prerelease_info is missing.
				Prerelease.Status = Prerelease.eStatus.NONE;
				prerelease.IsEnableFreeMatch = false;
				return;
			}
			JsonData info = data["prerelease_info"];
			Prerelease.Status = (Prerelease.eStatus)info["status"].ToInt();
			prerelease.IsEnableFreeMatch = info["is_enable_free_match"].ToBoolean();
			foreach (JsonData cardSet in info["rotation_card_set_list"]) {
				prerelease.RotationCardSetList.Add(cardSet.ToInt());
			}
		}

		/// <summary>A server time ("2030-01-01 00:00:00", as the quest's end_time) as the home screen shows it.</summary>
		private static string ShownTime(JsonData time)
		{
			// DateTime.Parse runs before the conversion, so a string it cannot read throws a
			// FormatException out of Parse.
			return ConvertTime.ToLocalByNT(System.DateTime.Parse(time.ToString()), ConvertTime.FORMAT.TIME_DATE_LONG);
		}

		/// <summary>Banners of list key: image_name, click and need_badge each; none when the key is missing.</summary>
		private static List<MyPageBannerBase.BannerInfo> ReadBanners(JsonData data, string key)
		{
			List<MyPageBannerBase.BannerInfo> banners = new List<MyPageBannerBase.BannerInfo>();
			// A missing key gives an empty list, never null.
			if (!data.Keys.Contains(key)) {
				return banners;
			}
			foreach (JsonData banner in data[key]) {
				// need_badge is optional on each banner and is false when absent; image_name and
				// click must be present.
				banners.Add(new MyPageBannerBase.BannerInfo {
					ImageName = banner["image_name"].ToString(),
					Click = banner["click"].ToString(),
					NeedBadge = banner.Keys.Contains("need_badge") && banner["need_badge"].ToBoolean(),
				});
			}
			return banners;
		}
	}
}
