/*
 * Parses a pack-list reply once the base parse returns OK. The player's currency counts, the
 * footer badge flag and the rotation card sets go to shared static data. Each pack_list entry goes
 * through ReadPack into a PackConfig, and those are collected in a new PackInfo that replaces
 * Data.PackInfo. ReadPack reads the required keys directly and the optional blocks only when their
 * key is present, using ReadSpecialPurchase for both reward-track blocks. PackFirstTransition
 * compares the announced pack id with the one stored in PlayerPrefs, so IsUpdate stays true until
 * SaveViewed stores that id.
 */
using System.Collections.Generic;
using Cute;
using LitJson;
using UnityEngine;

namespace Wizard
{
	/// <summary>
	/// Reads the packs on sale into Data.PackInfo, with the player's crystal, gacha crystal and rupy
	/// counts, the rotation's card sets and the pack newly announced to the player, if any. A pack
	/// may carry its category, banners, gacha points, and its special, starter, purchase-count reward,
	/// appended reward and prerelease fields.
	/// </summary>
	public class PackInfoTask : BaseTask
	{
		/// <summary>The pack the server announces as new: shown first until the player saw it.</summary>
		public class PackFirstTransition
		{
			/// <summary>
			/// One PlayerPrefs value serves all packs, so saving a newly announced id replaces the
			/// previous one.
			/// </summary>
			private const string VIEWED_KEY = "PACK_FIRST_TRANSITION_VIEWED";

			public int PackId { get; private set; }

			public PackFirstTransition(int packId)
			{
				PackId = packId;
			}

			/// <summary>
			/// When nothing has been stored, the default 0 is compared, so any nonzero id, such as
			/// 1203, counts as unseen.
			/// </summary>
			public bool IsUpdate()
			{
				return PlayerPrefs.GetInt(VIEWED_KEY, 0) != PackId;
			}

			public void SaveViewed()
			{
				PlayerPrefs.SetInt(VIEWED_KEY, PackId);
				PlayerPrefs.Save();
			}
		}

		/// <summary>Null when no pack is announced.</summary>
		public PackFirstTransition PackFirstTransitionData { get; private set; }

		/// <summary>True when the footer's shop tab shows its badge.</summary>
		public bool NeedsFooterBadgeIcon { get; private set; }

		/// <summary>
		/// The caller picks the API, so this parsing serves whichever endpoint the caller names.
		/// </summary>
		public PackInfoTask(ApiType.Type apiType)
		{
			type = apiType;
		}

		public void SetParameter()
		{
			Params = new BaseParam();
		}

		protected override int Parse()
		{
			int result = base.Parse();
			// On a non-OK result nothing is read, so Data.PackInfo and the player's counts keep
			// their earlier values.
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			JsonData data = ResponseData["data"];
			PlayerStaticData.UserCrystalCount = data["crystal_num"].ToInt();
			PlayerStaticData.UserGachaCrystalCount = data["gacha_crystal_num"].ToInt();
			PlayerStaticData.UserRupyCount = data["rupy_num"].ToInt();
			NeedsFooterBadgeIcon = data["is_show_badge"].ToInt() == 1;
			// The list is cleared before refilling so that sets from an earlier reply do not
			// remain; an empty list in the reply leaves it empty.
			Data.Load.data.RotationCardSetList.Clear();
			JsonData rotation = data["rotation_card_set_list"];
			for (int i = 0; i < rotation.Count; i++) {
				Data.Load.data.RotationCardSetList.Add(rotation[i].ToInt());
			}
			if (data.Keys.Contains("pack_first_transition")) {
				PackFirstTransitionData = new PackFirstTransition(data["pack_first_transition"].ToInt());
			}

			// The PackInfo is built locally and assigned only after every pack has been read.
			PackInfo info = new PackInfo();
			info.fake_limit = data["fake_limit"].ToInt();
			JsonData packs = data["pack_list"];
			for (int i = 0; i < packs.Count; i++) {
				info.dataList.Add(ReadPack(packs[i]));
			}
			Data.PackInfo = info;
			return result;
		}

		private static PackConfig ReadPack(JsonData json)
		{
			PackConfig pack = new PackConfig();
			pack.PackId = json["pack_id"].ToInt();
			pack.BasePackId = json["base_pack_id"].ToInt();
			pack.GachaType = json["gacha_type"].ToInt();
			pack.Title = json["title"].ToString();
			pack.Description = json["description"].ToString();
			pack.IsNew = json["is_new"].ToInt() == 1;
			if (json.Keys.Contains("category")) {
				pack.Category = (MasterDataDefineLabel.PackCategory)json["category"].ToInt();
			}
			pack.TicketId = json["ticket_id"].ToInt();
			// This is the player's count of this pack's ticket. It is stored under the ticket id
			// and reused below as the held goods of ticket purchase options.
			int ticketNum = json["ticket_num"].ToInt();
			PlayerStaticData.UpdateHaveUserGoodsNum(UserGoods.Type.Item, pack.TicketId, ticketNum);
			JsonData cardIds = json["card_ids"];
			for (int i = 0; i < cardIds.Count; i++) {
				pack.card_ids.Add(cardIds[i].ToInt());
			}
			if (json.Keys.Contains("banner_list")) {
				JsonData banners = json["banner_list"];
				for (int i = 0; i < banners.Count; i++) {
					pack.ListPackBanner.Add(new PackBannerData {
						BannerFileName = banners[i]["file_name"].ToString(),
						BannerTitle = banners[i]["title"].ToString(),
					});
				}
			}
			// Without this key, GachaPointData stays null, which marks a pack that collects no
			// points.
			if (json.Keys.Contains("gacha_point")) {
				JsonData point = json["gacha_point"];
				pack.GachaPointData = new GachaPointData {
					GachaPoint = point["point"].ToInt(),
					ExchangeableGachaPoint = point["exchangeable_point"].ToInt(),
					IncreaseGachaPoint = point["increase_point"].ToInt(),
					GachaPointPackId = point["pack_id"].ToInt(),
				};
			}
			// A special pack opens with another pack's effect; a starter pack is opened a limited number of times.
			pack.IsSpecialCardPack = json.Keys.Contains("is_special_card_pack") && json["is_special_card_pack"].ToInt() == 1;
			if (json.Keys.Contains("override_draw_effect_pack_id")) {
				pack.OverrideDrawEffectPackId = json["override_draw_effect_pack_id"].ToInt();
			}
			// These flags are true only when the key exists and equals 1; any other number reads
			// as false.
			pack.IsHideNotEnoughBuy = json.Keys.Contains("is_hide_not_enough_buy") && json["is_hide_not_enough_buy"].ToInt() == 1;
			pack.IsRotationStarterCardPack = json.Keys.Contains("is_rotation_starter_card_pack") && json["is_rotation_starter_card_pack"].ToInt() == 1;
			// open_count is read only together with open_count_limit, so a pack without a limit
			// keeps both at 0.
			if (json.Keys.Contains("open_count_limit")) {
				pack.OpenCount = json["open_count"].ToInt();
				pack.OpenCountLimit = json["open_count_limit"].ToInt();
			}
			if (json.Keys.Contains("expiry_info")) {
				pack.ExpirtyInfo = json["expiry_info"].ToString();
			}
			// Both reward blocks share one JSON layout and go through ReadSpecialPurchase; a
			// missing key leaves its field null.
			if (json.Keys.Contains("special_purchase_info")) {
				pack.NtSpecialPurchaseInfo = ReadSpecialPurchase(json["special_purchase_info"]);
			}
			if (json.Keys.Contains("append_special_grace_gacha_info")) {
				pack.AppendSpecialGraceGachaInfo = ReadSpecialPurchase(json["append_special_grace_gacha_info"]);
			}
			if (json.Keys.Contains("prerelease_purchase_info")) {
				JsonData prerelease = json["prerelease_purchase_info"];
				pack.PrereleasePurchaseInfo = new PrereleasePurchaseInfo {
					IsCountLimitedPrerelease = prerelease["is_count_limited"].ToInt() == 1,
					TicketRupyCountRemain = prerelease["ticket_rupy_count_remain"].ToInt(),
					CrystalCountRemain = prerelease["crystal_count_remain"].ToInt(),
					PreReleasePointCurent = prerelease["point_current"].ToInt(),
					PreReleasePointLimit = prerelease["point_limit"].ToInt(),
				};
			}
			JsonData gachaList = json["gacha_list"];
			for (int i = 0; i < gachaList.Count; i++) {
				JsonData gacha = gachaList[i];
				PackChildGachaInfo info = new PackChildGachaInfo {
					GachaId = gacha["gacha_id"].ToInt(),
					PackType = (GachaUI.CardPackType)gacha["pack_type"].ToInt(),
					Cost = gacha["cost"].ToInt(),
					daily_draw = gacha["daily_draw"].ToInt(),
					daily_draw_max = gacha["daily_draw_max"].ToInt(),
				};
				// Only ticket and free-pack options get extra fields. Other kinds keep
				// CostGoodsCount and AvailableCount at 0, so EnableBuyPack counts them as buyable
				// only when Cost is 0 or less. For example, a ticket option costing 1 with
				// ticket_num 3 gets CostGoodsCount 3 and is affordable.
				switch (info.PackType) {
				case GachaUI.CardPackType.TICKET:
				case GachaUI.CardPackType.TICKET_MULTI:
					info.CostGoodsCount = ticketNum;
					break;
				case GachaUI.CardPackType.FREE_PACKS:
				case GachaUI.CardPackType.FREE_PACK_WITH_SKIN:
					info.AvailableCount = gacha["available_count"].ToInt();
					info.PackCountBuyPer = gacha["pack_count_buy_per"].ToInt();
					info.CampaignName = gacha["campaign_name"].ToString();
					break;
				}
				pack.GachaInfoList.Add(info);
			}
			return pack;
		}

		/// <summary>Purchase-count rewards: the count bought of the total, and each step's rewards.</summary>
		private static PackSpecialPurchaseInfo ReadSpecialPurchase(JsonData json)
		{
			PackSpecialPurchaseInfo info = new PackSpecialPurchaseInfo {
				CurrentCount = json["current_count"].ToInt(),
				TotalCount = json["total_count"].ToInt(),
			};
			// Each step keeps its rewards in reply order; is_get equal to 1 marks a step already
			// received.
			JsonData steps = json["reward_list"];
			for (int i = 0; i < steps.Count; i++) {
				PurchaseRewardInfo step = new PurchaseRewardInfo {
					PurchaseNthText = steps[i]["purchase_nth_text"].ToString(),
					IsGet = steps[i]["is_get"].ToInt() == 1,
				};
				JsonData rewards = steps[i]["rewards"];
				for (int j = 0; j < rewards.Count; j++) {
					step.RewardInfoList.Add(new ShopCommonRewardInfo {
						Type = rewards[j]["reward_type"].ToInt(),
						UserGoodsId = rewards[j]["reward_detail_id"].ToLong(),
						Num = rewards[j]["reward_num"].ToInt(),
					});
				}
				info.RewardsList.Add(step);
			}
			return info;
		}
	}
}
