using System.Collections;
using System.Collections.Generic;
using Wizard;
using UnityEngine;
using Wizard.Bingo;
using Wizard.Scripts.Network.Data.TaskData.Arena;
using Wizard.Scripts.Network.Data.TaskData.Raid;

/// <summary>
/// The reward panel of a dialog: a row a reward added, under its grid, with the goods' name and
/// (unless the labels are turned off) its count; a card reward's row opens the card detail.
/// </summary>
public class RewardBase : MonoBehaviour
{
	[SerializeField]
	private UIGrid _grid;

	/// <summary>A reward's row: its "Name" and "Num" labels.</summary>
	[SerializeField]
	private GameObject _rewardItem;

	/// <summary>The goods shown, in the order added.</summary>
	public List<UserGoods> RewardGoodsList { get; } = new List<UserGoods>();
	public List<int> RewardNumList { get; } = new List<int>();

	private bool _isActiveRewardLabel = true;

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
		_isActiveRewardLabel = isActive;
	}

	/// <summary>Lays the added rewards out; with isOnlyIcon their rows show neither name nor count.</summary>
	public void SetOnlyIconEndCreate(bool isOnlyIcon)
	{
		CreateItems(isOnlyIcon, true);
	}

	/// <summary>Lays the added rewards out.</summary>
	public void EndCreate()
	{
		CreateItems(false, true);
	}

	/// <summary>Lays the added rewards out, showing them one after another interval seconds apart.</summary>
	public void AllInEndCreate(float interval)
	{
		StartCoroutine(ShowOneByOne(CreateItems(false, false), interval));
	}

	private List<GameObject> CreateItems(bool isOnlyIcon, bool isShown)
	{
		var items = new List<GameObject>();
		for (int i = 0; i < RewardGoodsList.Count; i++) {
			UserGoods goods = RewardGoodsList[i];
			GameObject item = NGUITools.AddChild(_grid.gameObject, _rewardItem);
			item.name = i.ToString();
			UILabel nameLabel = item.transform.Find("Name").GetComponent<UILabel>();
			nameLabel.text = goods.Name;
			nameLabel.gameObject.SetActive(!isOnlyIcon);
			UILabel numLabel = item.transform.Find("Num").GetComponent<UILabel>();
			numLabel.text = RewardNumList[i].ToString();
			numLabel.gameObject.SetActive(_isActiveRewardLabel && !isOnlyIcon);
			if (goods.GoodsType == UserGoods.Type.Card && _cardDetail != null) {
				// The card detail reads the card id from the card object tapped.
				GameObject card = new GameObject("Card");
				card.transform.SetParent(item.transform, false);
				card.AddComponent<CardListTemplate>().CardId = (int)goods.Id;
				UIEventListener.Get(item).onClick = go => _cardDetail.OnPushCardDetailOn(card);
			}
			item.SetActive(isShown);
			items.Add(item);
		}
		_grid.Reposition();
		return items;
	}

	private IEnumerator ShowOneByOne(List<GameObject> items, float interval)
	{
		for (int i = 0; i < items.Count; i++) {
			if (i > 0) {
				yield return new WaitForSeconds(interval);
			}
			items[i].SetActive(true);
			_grid.Reposition();
		}
	}
}
