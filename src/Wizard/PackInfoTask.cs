using System.Collections.Generic;
using Cute;
using LitJson;
using UnityEngine;

namespace Wizard
{
	/// <summary>
	/// Reads the packs on sale into Data.PackInfo, with the player's crystal, gacha crystal and rupy
	/// counts, the rotation's card sets and the pack newly announced to the player, if any.
	/// </summary>
	public class PackInfoTask : BaseTask
	{
		/// <summary>The pack the server announces as new: shown first until the player saw it.</summary>
		public class PackFirstTransition
		{
			private const string VIEWED_KEY = "PACK_FIRST_TRANSITION_VIEWED";

			public int PackId { get; private set; }

			public PackFirstTransition(int packId)
			{
				PackId = packId;
			}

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
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			JsonData data = ResponseData["data"];
			PlayerStaticData.UserCrystalCount = data["crystal_num"].ToInt();
			PlayerStaticData.UserGachaCrystalCount = data["gacha_crystal_num"].ToInt();
			PlayerStaticData.UserRupyCount = data["rupy_num"].ToInt();
			NeedsFooterBadgeIcon = data["is_show_badge"].ToInt() == 1;
			Data.Load.data.RotationCardSetList.Clear();
			JsonData rotation = data["rotation_card_set_list"];
			for (int i = 0; i < rotation.Count; i++) {
				Data.Load.data.RotationCardSetList.Add(rotation[i].ToInt());
			}
			if (data.Keys.Contains("pack_first_transition")) {
				PackFirstTransitionData = new PackFirstTransition(data["pack_first_transition"].ToInt());
			}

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
			pack.TicketId = json["ticket_id"].ToInt();
			int ticketNum = json["ticket_num"].ToInt();
			PlayerStaticData.UpdateHaveUserGoodsNum(UserGoods.Type.Item, pack.TicketId, ticketNum);
			JsonData cardIds = json["card_ids"];
			for (int i = 0; i < cardIds.Count; i++) {
				pack.card_ids.Add(cardIds[i].ToInt());
			}
			if (json.Keys.Contains("gacha_point")) {
				JsonData point = json["gacha_point"];
				pack.GachaPointData = new GachaPointData {
					GachaPoint = point["point"].ToInt(),
					ExchangeableGachaPoint = point["exchangeable_point"].ToInt(),
					IncreaseGachaPoint = point["increase_point"].ToInt(),
					GachaPointPackId = point["pack_id"].ToInt(),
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
	}
}
