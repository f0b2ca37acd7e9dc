/*
 * Shows one row of a contest vote list. setInfo stores the entry and player info, wires the vote
 * button and icon click only while the entry's end time has not passed, and fills the labels. For
 * a reward entry, rewardItem replaces the icon and cardObj is kept for later popups. A vote
 * depends on the entry's vote type. Item votes open a dialog holding the ContestQuizzesVoteByItem
 * picker, whose confirm calls clickBuy. No-item votes either vote directly for reward rows or open
 * the detail popup first. After a vote, the icon opens the after-vote popup instead.
 */
using System;
using UnityEngine.SceneManagement;
using UnityEngine;
using Wizard;
using static Wizard.Data;
using SystemText = Wizard.SystemText;

public class ContestQuizzesVoteItem : MonoBehaviour
{
	[SerializeField] private UIButton _btnVote;
	[SerializeField] private UILabel _lblVote;
	[SerializeField] private UILabel _lblPlayerName;
	[SerializeField] private UILabel _lblVoteRate;
	
	[SerializeField] private UITexture _iconTexture;

	[SerializeField] private UITexture _votedSign;
	[SerializeField] private UILabel _lblVotedSign;

	private ContestQuizzesPlayerInfo info;
	private ContestQuizzesItemInfo rootInfo;

	[SerializeField]
	private PurchaseRewardItem rewardItem;

	private GameObject _cardObj;

	void Awake()
	{
		this.rewardItem.NtSpecialDialogText = "Nt_ContestQuizzes_001";
		
		_votedSign.mainTexture = ContestQuizzesManager.GetInstance().getContestQuizzesResTex(ContestQuizzesManager.GetInstance().votedSign);

		UIManager.GetInstance().AttachAtlas(gameObject, true);
	}
	void InitBtns()
	{
		// After the end time no handlers are attached, so the button and icon do nothing.
		if(!rootInfo.isEndtimeFinish()) {
			EventDelegate.Set(_btnVote.onClick, OnClickVote);
			UIEventListener.Get(_iconTexture.gameObject).onClick = onClickIcon;
		}
	}

	void OnClickVote()
	{
		if(rootInfo.voteType==ContestQuizzesItemInfo.VoteType.USE_ITEM)
		{
			GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);

			//アイテムで投票するかどうかを聞く
			voteUseItem();
		}
		else if (rootInfo.voteType==ContestQuizzesItemInfo.VoteType.NO_ITEM)
		{
			// Reward rows vote at once; other rows show the detail popup, whose confirm casts the
			// vote.
			if(info.playerIconType == ContestQuizzesPlayerInfo.PlayerIconType.Reward)
			{
				//自身に投票する
				ContestQuizzesManager.GetInstance().voteFun(rootInfo, info, 0);	//0：自身に投票.
			}
			else
			{
				onClickIcon(null);
			}
		}
	}

	//itemで投票するメッセージ表示
	private void voteUseItem()
	{
		DialogBase popUp = UIManager.GetInstance().CreateDialogClose(false);
		popUp.SetSize(DialogBase.Size.M);
		popUp.SetTitleLabel(SystemText.Get("Nt_ContestQuizzes_029"));
		popUp.SetPanelDepth(400, false);
		
		popUp.AddButton(
			DialogBase.ButtonType.Blue,
			true,
			SystemText.Get("Nt_ContestQuizzes_008")
		);
		popUp.AddButton(
			DialogBase.ButtonType.Cancel,
			true,
			null
		);
		// With fewer held items than the entry's minimum the vote cannot be afforded, so the
		// dialog's buttons are restricted before it opens.
		if(rootInfo.minVoteNum > ContestQuizzesManager.GetInstance().getVoteItemNum()) {
			popUp.SetButtonDisable(true, false, false, false);
		}
		
		GameObject popUpObj = UnityEngine.Object.Instantiate(Resources.Load("UI/ContestQuizzes/ContestQuizzesVoteByItem")) as GameObject;
		popUp.SetObj(popUpObj);
		
		ContestQuizzesVoteByItem tempView = popUpObj.GetComponent<ContestQuizzesVoteByItem>();
		// _cardObj is the one kept by setReward, or null when the row has no reward.
		tempView.Init(rootInfo, info, _cardObj);
		
		// Confirming sends the count chosen in the picker at that moment through clickBuy.
		popUp.SetButtonDelegate(() => {
			tempView.clickBuy();
		}, 
		null, 
		null, 
		null, 
		null);
	}


	/** クリックでアイコンの詳細表示.
	* @param g クリックされたオブジェクト.
	*/
	private void onClickIcon(GameObject g)
	{
		GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);

		DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
		dialog.SetSize(DialogBase.Size.M);

		string resourcePath = "";
		// A votePlayerId of 0 means no vote has been cast yet, which selects the pre-vote prefab;
		// both prefabs are filled by ContestQuizzesVoteDetailPopup.
		if(rootInfo.votePlayerId==0)
		{
			resourcePath = "UI/ContestQuizzes/ContestQuizzesVoteDetailPopup";
		}
		else
		{
			resourcePath = "UI/ContestQuizzes/ContestQuizzesAfterVotePopup";
		}

		GameObject Obj = UnityEngine.Object.Instantiate(Resources.Load(resourcePath)) as GameObject;
		dialog.SetObj(Obj);
		ContestQuizzesVoteDetailPopup part = Obj.GetComponent<ContestQuizzesVoteDetailPopup>();
		part.setInfo(rootInfo,info, _cardObj);

		if(rootInfo.votePlayerId==0)
		{
			dialog.SetTitleLabel(SystemText.Get("Nt_ContestQuizzes_028"));	//ニックネームの投票ページ用.
			dialog.AddButton(DialogBase.ButtonType.Blue, true, rootInfo.getVoteBtnStr());
			dialog.AddButton(DialogBase.ButtonType.Cancel, true, null);
			// Confirming follows the same vote-type split as OnClickVote, except that no-item
			// votes are cast directly here whatever the icon type.
			dialog.SetButtonDelegate(
				() =>{
					if(rootInfo.voteType==ContestQuizzesItemInfo.VoteType.USE_ITEM)
					{
						//アイテムで投票するかどうかを聞く
						voteUseItem();
					}
					else if (rootInfo.voteType==ContestQuizzesItemInfo.VoteType.NO_ITEM)
					{
						//自身に投票する
						ContestQuizzesManager.GetInstance().voteFun(rootInfo, info, 0);	//0：自身に投票.
					}
				}
				, null
				, null
				, null
				, null
			);
		}
		else
		{
			dialog.SetTitleLabel(SystemText.Get("Nt_ContestQuizzes_030"));	//ニックネームの投票結果.
			
			if(rootInfo.votePlayerId==info.playerId)	//自分が投票したプレイヤー.
			{
				dialog.AddButton(DialogBase.ButtonType.OK, true, null);

				// The share button is added only when sharing is open; its action sits in the
				// second delegate slot, matching the second button added.
				if (NgShareMgr.IsOpenShare()) {
					dialog.AddButton (
						DialogBase.ButtonType.Blue,
						true,
						SystemText.Get ("Nt_ContestQuizzes_021")
					);
					dialog.SetButtonDelegate (
						null,
						() => {
							ContestQuizzesManager.GetInstance ().share (rootInfo, info);
						},
						null,
						null,
						null
					);
				}
				
			}
			else
			{
				// Rows for players the user did not vote for only get an OK layout.
				dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
			}
		}
	}


	public void setInfo (ContestQuizzesItemInfo in_rootInfo, ContestQuizzesPlayerInfo in_info, GameObject cardObj = null)
	{
		rootInfo = in_rootInfo;
		info = in_info;
		InitBtns();
		updateUI();

		if ( in_info.rewardInfo != null ) {
			this._iconTexture.gameObject.SetActive(false);
			this.setReward(in_info.rewardInfo, cardObj);
		} else {
			this._iconTexture.gameObject.SetActive(true);
			this.rewardItem.gameObject.SetActive(false);
		}
	}

	//賞品表示を行う.
	public void setReward(PurchaseRewardInfo rewardInfo, GameObject cardObj, bool isPaging = false) {
		// Kept so that the item-vote picker and the detail popup can build their own card copies
		// later.
		this._cardObj = cardObj;

		if (rewardInfo.RewardInfoList[0].Type == ItemType.CARD) {
			// カード以外の場合は cardObj を渡さない
			this.rewardItem.SetUserGoods(rewardInfo, false, cardObj, isPaging);
		} else {
			this.rewardItem.SetUserGoods(rewardInfo, false, null, isPaging);
		}

		// 数値は非表示
		this.rewardItem.ItemNumVisible(false);
		this.rewardItem.gameObject.SetActive(true);

		// Each enabled collider inside the reward widget gets a UIDragScrollView, so drags that
		// start on the reward still scroll the list.
		foreach (BoxCollider b in this.rewardItem.gameObject.GetComponentsInChildren<BoxCollider>()) {
			if (b.enabled == true) {
				b.gameObject.AddComponent<UIDragScrollView>();
			}
		}
	}

	public void updateUI()
	{
		if(info!=null && rootInfo!=null)
		{
			_iconTexture.mainTexture = info.getIconTexture();
			_lblPlayerName.text = info.playerName;

			// The rate label appears only for item votes.
			MonoUtils.SetActive(_lblVoteRate, rootInfo.voteType==ContestQuizzesItemInfo.VoteType.USE_ITEM);
			_lblVoteRate.text = SystemText.Get("Nt_ContestQuizzes_027")+info.getRate();

			_lblVote.text = rootInfo.getVoteBtnStr();

			// After a vote, the button is greyed on every row and the voted sign shows only on the
			// voted player's row. Before a vote, the button greys once the end time passes.
			if(rootInfo.votePlayerId!=0){
				UIManager.SetObjectToGrey(_btnVote.gameObject);
				_votedSign.gameObject.SetActive(rootInfo.votePlayerId == info.playerId);
				_lblVotedSign.text = rootInfo.getVotedSign();
			} else {
				UIManager.SetObjectToGrey(_btnVote.gameObject, rootInfo.isEndtimeFinish());
				_votedSign.gameObject.SetActive(false);
			}
			
			// Reward rows and player rows are laid out differently, so the sign sits at a
			// different offset on each.
			if(info.playerIconType == ContestQuizzesPlayerInfo.PlayerIconType.Reward)
			{
				_votedSign.transform.localPosition = new Vector3(52f, -38f, 0.0f);
			}
			else
			{
				_votedSign.transform.localPosition = new Vector3(67.6f, -48.3f, 0.0f);
			}
		}
	}

	private void OnDestroy()
	{
		// Drops the reference kept by setReward.
		this._cardObj = null;
	}

}
