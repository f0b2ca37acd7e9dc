using Cute;
using LitJson;
using Shop;

namespace Wizard
{
	/// <summary>Buys and opens packs: the reply's cards, rewards, achievements and counts go to Data.PackOpen and the player's figures.</summary>
	public class PackOpenTask : BaseTask
	{
		private readonly PackConfig _packConfig;

		/// <summary>True when the packs drawn a card that plays the special opening.</summary>
		public bool IsSpecialEffect { get; private set; }

		/// <summary>True when a free pack gave its leader skin card.</summary>
		public bool IsExistFreePackLeaderSkin { get; private set; }

		public PackOpenTask(bool isTutorial, PackConfig packConfig)
		{
			type = isTutorial ? ApiType.Type.PackOpenTutorial : ApiType.Type.PackOpen;
			_packConfig = packConfig;
		}

		public void SetParameter(int packId, int gachaId, int gachaType, int packNum, int[] excludeCardIds)
		{
			Params = new PackOpenParam { pack_id = packId, gacha_id = gachaId, gacha_type = gachaType, pack_num = packNum, exclude_card_ids = excludeCardIds };
		}

		public void SetStarterPackParameter(int packId, int gachaId, int gachaType, int packNum, int[] excludeCardIds, int classId)
		{
			Params = new PackOpenParam { pack_id = packId, gacha_id = gachaId, gacha_type = gachaType, pack_num = packNum, exclude_card_ids = excludeCardIds, class_id = classId };
		}

		protected override int Parse()
		{
			int result = base.Parse();
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			JsonData data = ResponseData["data"];
			PackOpenDetail detail = Data.PackOpen.data = new PackOpenDetail();
			JsonData cards = data["pack_list"];
			for (int i = 0; i < cards.Count; i++) {
				CardPack card = new CardPack {
					card_id = cards[i]["card_id"].ToInt(),
					rarity = cards[i]["rarity"].ToInt(),
					IsFreePackLeaderSkin = cards[i].Keys.Contains("is_free_pack_leader_skin") && cards[i]["is_free_pack_leader_skin"].ToInt() == 1,
				};
				IsExistFreePackLeaderSkin |= card.IsFreePackLeaderSkin;
				detail.pack_list.Add(card);
			}
			JsonData rewards = data["reward_list"];
			for (int i = 0; i < rewards.Count; i++) {
				detail.reward_list.Add(new Scripts.Network.Data.TaskData.Arena.Reward(rewards[i]));
			}
			// The missions the opening achieved, as the story's finish reads them, with the campaign lottery it entered and the achievement log's notices.
			if (data.Keys.Contains("achieved_info")) {
				JsonData achieved = data["achieved_info"];
				foreach (JsonData reward in achieved["reward_list"]) {
					detail.AchievedInfo._rewards.Add(new Scripts.Network.Data.TaskData.Arena.Reward(reward));
				}
				if (achieved.Keys.Contains("lottery_data")) {
					detail.AchievedInfo._lotteryData = new CpLotteryData { campaign_name = achieved["lottery_data"]["campaign_name"].ToString() };
				}
				foreach (JsonData notice in achieved["notification_list"]) {
					detail.NotificatonAnimationParams.Add(new NotificatonAnimation.Param { Text = notice["text"].ToString() });
				}
			}
			// The tutorial's opening moves the tutorial on: its reply gives the step it is at.
			if (data.Keys.Contains("user_tutorial")) {
				Data.Load.data._userTutorial.tutorial_step = data["user_tutorial"]["tutorial_step"].ToInt();
			}
			IsSpecialEffect = data["is_special_effect"].ToInt() == 1;
			PlayerStaticData.UserCrystalCount = data["crystal_num"].ToInt();
			PlayerStaticData.UserGachaCrystalCount = data["gacha_crystal_num"].ToInt();
			PlayerStaticData.UserRupyCount = data["rupy_num"].ToInt();
			_packConfig.OpenCount = data["open_count"].ToInt();
			return result;
		}

		public class PackOpenParam : BaseParam
		{
			public int pack_id;
			public int gacha_id;
			public int gacha_type;
			public int pack_num;
			public int[] exclude_card_ids;
			public int class_id;
		}
	}
}
