/*
 * Parses the contest quiz info API response into the ContestQuizzesManager singleton. It
 * overwrites the manager's display image names, vote currency settings and both genre lists. Parse
 * first defers to BaseTask.Parse and returns on any non-OK result, leaving the manager untouched.
 * Current items carry full vote data and an optional player ranking, while next items carry only
 * id, title, start time and logo. sortList runs once, after both lists are rebuilt.
 */
using System;
using Cute;
using LitJson;
using Wizard;

public class ContestQuizzesInfoTask:BaseTask
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public ContestQuizzesInfoTask() 
	{
		type = ApiType.Type.ContestQuizzesInfo;
    }

	/// <summary>
	/// 取得したデータの変換
	/// </summary>
	override protected int Parse()
	{
		int result = base.Parse ();
		if (result != (int)Manager.Result.OK) 
		{
			return result;
		}

		JsonData data = ResponseData["data"];

		ContestQuizzesManager manager = ContestQuizzesManager.GetInstance();

		// ページトップに表示するタイトルロゴの画像名を保持しておく

		manager.titleLogoImageName = data["logo_image"].ToString();
		manager.skinImageName = data["skin_image"].ToString();

        // 背景画像名を取得
        manager.TabTypeBgNames[0] = data["bg_image1"].ToString();
        manager.TabTypeBgNames[1] = data["bg_image2"].ToString();

        // 投票通貨設定を取得
        manager.currencyType = data["vote_item_type"].ToInt();
        manager.currencyId = data["vote_item_id"].ToInt();

		// *********************************************************************
		// 現在開催ジャンルリストを取得
		// *********************************************************************

		JsonData current_items = data["current_items"];

		if (manager.contestQuizzesCurrentItemList != null)
		{
			// Clear empties the previous list object in place, so any other holder of that list
			// sees it empty before the fresh list below replaces it.
			manager.contestQuizzesCurrentItemList.Clear();
		}
		manager.contestQuizzesCurrentItemList = new System.Collections.Generic.List<ContestQuizzesItemInfo>();

		// A null or empty current_items leaves the new list empty rather than null.
		if (current_items != null && current_items.Count > 0)
		{
			for (int i = 0; i < current_items.Count; i++ )
			{
				JsonData itemJsonData = current_items[i];

				// 開催ジャンル情報を取得

				ContestQuizzesItemInfo item = new ContestQuizzesItemInfo();

				item.voteId = itemJsonData["vote_id"].ToInt();
				item.votePlayerId = itemJsonData["vote_player_id"].ToInt();
				item.voteType = (ContestQuizzesItemInfo.VoteType)itemJsonData["vote_type"].ToInt();
				item.title = itemJsonData["title"].ToString();
				item.desc = itemJsonData["desc"].ToString();
				// Turns each literal backslash followed by n sent by the server into a real line
				// break, so text with one such pair displays as two lines.
				item.desc = item.desc.Replace("\\n", "\n");
                item.startTime = TimeUtil.CstToUtc(itemJsonData["start_time"].ToString());
                item.endTime = TimeUtil.CstToUtc(itemJsonData["end_time"].ToString());
				item.logoIcon = itemJsonData["logo_icon"].ToString();

				item.minVoteNum = itemJsonData["min_vote_num"].ToInt();
				item.maxVoteNum = itemJsonData["max_vote_num"].ToInt();

				// vote_list is optional; without it the item keeps whatever playerList its
				// constructor created.
				if (itemJsonData.Keys.Contains("vote_list"))
				{
					// ランキング情報を取得

					JsonData vote_list = itemJsonData["vote_list"];

					if (vote_list != null && vote_list.Count > 0)
					{
						for (int j = 0; j < vote_list.Count; j++ )
						{
							JsonData playerJsonData = vote_list[j];

							ContestQuizzesPlayerInfo player = new ContestQuizzesPlayerInfo ();

							player.id = playerJsonData["id"].ToInt();
							player.playerId = playerJsonData["player_id"].ToInt();
							player.playerName = playerJsonData["player_name"].ToString();
							player.playerDesc = playerJsonData["player_desc"].ToString();
							player.playerDesc = player.playerDesc.Replace("\\n", "\n");
							// rate arrives as text and goes through float.Parse, so a non-numeric
							// value throws and ends the whole Parse.
							player.rate = float.Parse(playerJsonData["rate"].ToString());

                            player.playerIconType = (ContestQuizzesPlayerInfo.PlayerIconType)playerJsonData["player_icon_type"].ToInt();

							// Reward-type players get no picture name. Instead player_icon_pic is
							// reread as a long and used as the goods id of a single
							// ShopCommonRewardInfo. The same PurchaseRewardInfo is then kept both
							// in the item's rewardInfoList and on the player.
							if (player.playerIconType == ContestQuizzesPlayerInfo.PlayerIconType.Reward)
							{
								player.playerIconPic = "";
                                PurchaseRewardInfo reward = new PurchaseRewardInfo();
                                ShopCommonRewardInfo shopInfo = new ShopCommonRewardInfo();
                                shopInfo.Type = playerJsonData["player_reward_type"].ToInt();
                                shopInfo.UserGoodsId = playerJsonData["player_icon_pic"].ToLong();
                                reward.RewardInfoList.Add(shopInfo);
                                item.rewardInfoList.Add(reward);
                                player.rewardInfo = reward;
                                player.shopInfo = shopInfo;
							}
							else
							{
								// Every other icon type keeps player_icon_pic as a picture name
								// string.
								player.playerIconPic = playerJsonData["player_icon_pic"].ToString();
							}

							item.playerList.Add(player);
						}
					}
				}

				manager.contestQuizzesCurrentItemList.Add(item);
			}
		}

		// *********************************************************************
		// 次回開催ジャンルリストを取得
		// *********************************************************************

		JsonData next_items = data["next_items"];

		if (manager.contestQuizzesNextItemList != null)
		{
			manager.contestQuizzesNextItemList.Clear();
		}
		// Same replace-after-clear step as for the current list; an empty or null next_items
		// leaves an empty list.
		manager.contestQuizzesNextItemList = new System.Collections.Generic.List<ContestQuizzesItemInfo>();

		if (next_items != null && next_items.Count > 0)
		{
			for (int i = 0; i < next_items.Count; i++ )
			{
				JsonData itemJsonData = next_items[i];

				// 開催ジャンル情報を取得

				ContestQuizzesItemInfo item = new ContestQuizzesItemInfo();

				// Upcoming items read only these four fields, so vote limits, end time,
				// description and players stay at their defaults.
				item.voteId = itemJsonData["vote_id"].ToInt();
				item.title = itemJsonData["title"].ToString();
                item.startTime = TimeUtil.CstToUtc(itemJsonData["start_time"].ToString());
				item.logoIcon = itemJsonData["logo_icon"].ToString();

				manager.contestQuizzesNextItemList.Add(item);
			}
		}

		// Sorting happens only after both lists are complete; the order itself is decided inside
		// the manager.
		manager.sortList ();

		return result;
	}
}
