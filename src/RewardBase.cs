using System.Collections.Generic;
using Wizard;
using UnityEngine;
using Wizard.Bingo;
using Wizard.Scripts.Network.Data.TaskData.Arena;
using Wizard.Scripts.Network.Data.TaskData.Raid;

/// <summary>The reward panel of a dialog: the reward icons, with or without their labels.</summary>
public class RewardBase : MonoBehaviour
{
	/// <summary>The goods shown, in the order added.</summary>
	public List<UserGoods> RewardGoodsList { get; } = new List<UserGoods>();
	public List<int> RewardNumList { get; } = new List<int>();
	public bool IsActiveRewardLabel { get; private set; } = true;
	public bool IsOnlyIconEndCreate { get; private set; }
	public bool IsCreated { get; private set; }

	private CardDetailUI _cardDetail;

	public void SetCardDetailUI(CardDetailUI cardDetail)
	{
		_cardDetail = cardDetail;
	}

	public void AddReward(Reward reward)
	{
		RewardGoodsList.Add(reward.UserGoodsData);
		RewardNumList.Add(reward.num);
	}

	public void AddReward(ReceivedReward reward)
	{
		RewardGoodsList.Add(reward.UserGoodsData);
		RewardNumList.Add(reward.num);
	}

	public void AddReward(BingoDrawTask.RewardData reward)
	{
		RewardGoodsList.Add(new UserGoods((UserGoods.Type)reward.RewardType, reward.RewardUserGoodsId));
		RewardNumList.Add(reward.RewardNum);
	}

	public void SetActiveRewardLabel(bool isActive)
	{
		IsActiveRewardLabel = isActive;
	}

	public void SetOnlyIconEndCreate(bool isOnlyIcon)
	{
		IsOnlyIconEndCreate = isOnlyIcon;
	}

	/// <summary>Lays the added rewards out.</summary>
	public void EndCreate()
	{
		IsCreated = true;
	}

	/// <summary>Lays the added rewards out, showing them one after another interval seconds apart.</summary>
	public void AllInEndCreate(float interval)
	{
		IsCreated = true;
	}
}
