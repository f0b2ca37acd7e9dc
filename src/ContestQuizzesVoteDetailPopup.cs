/*
 * Fills a detail popup for one contest entry with the player's name, description and icon. When
 * the entry carries a reward, a reward widget replaces the icon. setInfo stores both info objects,
 * runs updateUI, then sets up the reward. Once a vote exists, descLabel names the voted player.
 */
using System;
using UnityEngine;
using Wizard;
using static Wizard.Data;
using SystemText = Wizard.SystemText;

public class ContestQuizzesVoteDetailPopup : UIBase
{
	public UITexture 	texSkin;
	public UILabel 		playerDescLabel;
	public UILabel		descLabel;
	public UILabel 		playerNameLabel;

	//投票対象すべての情報.
	private ContestQuizzesItemInfo	_rootInfo;
	//投票するプレイヤーの情報.
	private ContestQuizzesPlayerInfo _info;

	[SerializeField]
	private PurchaseRewardItem rewardItem;

	public void setInfo (ContestQuizzesItemInfo rootInfo, ContestQuizzesPlayerInfo info, GameObject cardObj = null)
	{
		this._rootInfo	= rootInfo;
		this._info		= info;
		this.updateUI();

		// This is the same icon-or-reward switch used by the list row; rewardItem is null-checked
		// because a prefab may not attach one.
		if ( this._info.rewardInfo != null ) {
			this.texSkin.gameObject.SetActive(false);
			this.setReward(this._info.rewardInfo, cardObj);
		} else {
			this.texSkin.gameObject.SetActive(true);
			if ( this.rewardItem != null ) {
				this.rewardItem.gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Only the first reward entry's type is read; a card reward uses a copy of cardObj with its
	/// count hidden.
	/// </summary>
	public void setReward(PurchaseRewardInfo rewardInfo, GameObject cardObj, bool isPaging = false) {
		if (rewardInfo.RewardInfoList[0].Type == ItemType.CARD) {
			if ( cardObj != null ) {
				GameObject go = UnityEngine.Object.Instantiate(cardObj) as GameObject;
				if ( go != null ) {
					CardListTemplate cardPart = go.GetComponent<CardListTemplate>();
					if ( cardPart != null ) {
						cardPart.HideNum();
					}
				}
				if ( this.rewardItem != null ) {
					this.rewardItem.SetUserGoods(rewardInfo, false, go, isPaging);
				}
			}   
		} else if ( this.rewardItem != null ) {
			this.rewardItem.SetUserGoods(rewardInfo, false, null, isPaging);
		}

		if ( this.rewardItem != null ) {
			// 数値は非表示
			this.rewardItem.ItemNumVisible(false);
			this.rewardItem.gameObject.SetActive(true);
		}
	}
	
	public void updateUI() {
		if ( this._info != null ) {
			this.playerDescLabel.text	= this._info.playerDesc;
			this.playerNameLabel.text	= this._info.playerName;
			this.texSkin.mainTexture	= this._info.getIconTexture();
		}

		//まだ投票していなければ.
		if ( this._rootInfo.votePlayerId == 0 ) {
			this.playerNameLabel.text	= this._info.playerName;
		}
		else if ( this.descLabel != null ) {
			this.descLabel.text			= SystemText.Get("Nt_ContestQuizzes_032", new string[]{this._rootInfo.getVotePlayerName()});
		}
	}
}
