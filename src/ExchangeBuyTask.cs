/*
 * Performs an exchange-shop purchase and applies the server's answer to the shared Load.data store
 * and the player's goods counts. It builds its own Url from the application server URL and the
 * ApiList entry for ExchangeBuy. On a non-OK result Parse returns early, showing a closable dialog
 * only for the overload code. On success it replaces the reward list and updates owned goods and
 * lottery tickets. It also stores the post-purchase product and currency counts, the trigger limit
 * and the crystal count.
 */
using System;
using System.Collections.Generic;
using Cute;
using LitJson;
using Wizard;
using static Wizard.Data;

public class ExchangeBuyTask : NetworkTask
{
	private ApiType.Type apiType = ApiType.Type.ExchangeBuy;

	public override string Url {
		get {
			// Base URL and endpoint path are joined with nothing between them.
			return string.Format ("{0}{1}", CustomPreference.GetApplicationServerURL (), ApiType.ApiList [apiType]);
		}
	}

	/// <summary>
	/// 購入オーバーロード
	/// </summary>
	private int ERROR_CODE_OVERLOAD = 98502;

	public ExchangeBuyTask()
	{
		this.AddSkipCuteCheckResultCode(99910); // パケットの有効期限切れ
	}

	protected override int Parse()
	{
		int result = base.Parse();

		if (result != (int)Manager.Result.OK)
		{
			if (result == ERROR_CODE_OVERLOAD)
			{
				// The dialog is only shown here; the error code is still returned to the caller
				// below.
				var messageDialog = UIManager.GetInstance().CreateDialogClose(false);
				messageDialog.SetSize(DialogBase.Size.S);
				messageDialog.SetTitleLabel(Wizard.SystemText.Get("Nt_Activity_016"));
				messageDialog.SetText(Wizard.SystemText.Get("Nt_Activity_017"), false);
                messageDialog.SetPanelDepth(6666, false);
			}

			return result;
		}

		LoadDetail load = Load.data;

		// 購入可能商品リスト更新
		load._exchangeRewards = new List<ExchangeInfoTask.ExchangeProductReward>();

		JsonData rewards = ResponseData["data"];

		JsonData total_receive_list = rewards["total_receive_count_list"];

		// The list was just recreated, so afterwards it holds only the entries in
		// total_receive_count_list, each reading reward_count into reward_number.
		for(int i = 0; i < total_receive_list.Count; i++)
		{
			JsonData rewardJson = total_receive_list[i];
			ExchangeInfoTask.ExchangeProductReward rewardInfo = new ExchangeInfoTask.ExchangeProductReward();
			rewardInfo.reward_type = rewardJson["reward_type"].ToInt();
			rewardInfo.reward_detail_id = rewardJson["reward_detail_id"].ToLong();
			rewardInfo.reward_number = rewardJson["reward_count"].ToInt();
			rewardInfo.item_type = rewardJson["item_type"].ToInt();
			rewardInfo.is_usable = rewardJson["is_usable"].ToBoolean();

            load._exchangeRewards.Add(rewardInfo);
		}

		// 報酬獲得枚数
		JsonData itemRewards = ResponseData["data"];

		JsonData reward_list = itemRewards["reward_list"];

		// ユーザーの情報を更新
		for (int i = 0; i < reward_list.Count; i++)
		{
			JsonData itemReward = reward_list[i];
			UserGoods.Type type = (UserGoods.Type)itemReward["reward_type"].ToInt();
			long id = itemReward["reward_id"].ToLong();
			int num = itemReward["reward_num"].ToInt();

			// 所持数更新
			PlayerStaticData.UpdateHaveUserGoodsNum(type, id, num);

			// 所持チケット更新
			if (type == UserGoods.Type.LotteryTicket)
			{
				// Ticket counts are also written into _exchangeCurrency by goods id, adding or
				// overwriting the entry. That dictionary is created in ExchangeInfoTask.Parse, so
				// that task must have succeeded before this line runs.
				Load.data._exchangeCurrency[id] = num;
			}
		}

		JsonData product_count = itemRewards["after_product_count"];
		load._exchangeProductAmountAfterBuy = product_count.ToInt();

		
		JsonData currencyCount = itemRewards["after_currency_count"];
		load._exchangeCurrencyAmountAfterBuy = currencyCount.ToInt();

		load._userTriggerLimit = itemRewards["user_trigger_limit"].ToInt();

		// クリスタル更新
		Load.data._userCrystalCount.SetUserCrystalCount(itemRewards["user_crystal_count"]);

		return result;
	}

	public void SetParameter(int in_product_id, int in_buy_count)
	{
		// FriendSendMsgParam here carries only the product id and buy count for this request.
		var param = new FriendSendMsgParam();
		param.product_id = in_product_id;
		param.buy_count = in_buy_count;

		this.Params = param;
	}

	public class FriendSendMsgParam : BaseParam
	{
		public int product_id;
		public int buy_count;
	}
}
