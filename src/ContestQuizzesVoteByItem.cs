/*
 * Lets the player choose how many vote items to spend on one contest entry. The count stays
 * between the entry's minimum and maximum vote numbers and is also limited by how many vote items
 * the player holds. Init stores the entry and player info, starts the count at the minimum and
 * hooks up the plus, minus and Max buttons. Taps, held presses stepped in Update, the slider
 * through OnBtnSlider, and the Max button all change _buyNum. Each change is followed by
 * _UpdateBuyNumDisplays, which refreshes labels and button states, and usually by
 * _UpdateBuySliderDisplays to move the slider. clickBuy sends the final count to the manager's
 * voteFun.
 */
using System;
using UnityEngine;
using Wizard;
using static Wizard.Data;
using SystemText = Wizard.SystemText;

/**
 * アイテムで投票するタイプの購入個数選択ポップアップ.
 */
public class ContestQuizzesVoteByItem : MonoBehaviour
{
	//----------------------------------------------------
	// Const.
	//----------------------------------------------------
	[SerializeField]
	private float PRESS_TIME_FOR_CHANGE_NUM = 0.4f;		//!< ボタン長押し間隔.

	//----------------------------------------------------
	// Instance members.
	//----------------------------------------------------
	/** アタッチ：最大ボタンの文字ラベル. */
	[SerializeField]
	private UILabel _labelBtnMax;
	/** アタッチ：＋ボタン. */
	[SerializeField]
	private UIButton _buttonPlus;
	/** アタッチ：－ボタン. */
	[SerializeField]
	private UIButton _buttonMinus;
	/** アタッチ：Maxボタン. */
	[SerializeField]
	private UIButton _buttonMax;

	/** アタッチ：数量選択スライダー. */
	[SerializeField]
	private UISlider m_SelectNumSlider;

	/** アタッチ：購入先名称表示テキスト. */
	[SerializeField]
	private UILabel _labelPlayerName;
	/** アタッチ：レートラベル. */
	[SerializeField]
	private UILabel _labelRate;

	/** 購入個数選択表示ラベル. */
	[SerializeField]
	private UILabel _labelTradeProgress;
	/** 現在選択の購入個数.　*/
	[SerializeField]
	private UILabel _labelTradeNumTotalProgress;
	/** 記事画像　（デフォルト）　*/
	public UITexture texSkin;

	/// <summary>
	/// Every setter keeps this between _ableBuyMinNum and _ableBuyMaxNum; the slider, the Max
	/// button and held plus steps also cap it at the held vote-item count.
	/// </summary>
	private int _buyNum = 1;						//!< 現在の購入個数.
	private ContestQuizzesPlayerInfo _info;			//!< 購入セクション情報.
	private ContestQuizzesItemInfo _rootInfo;		//!< 大元の情報.

	/// <summary>
	/// Set once a held press has applied a repeat step, so the release that follows does not also
	/// add or subtract a single unit.
	/// </summary>
	private bool _isChangedNum = false;				//!< 連続増減フラグ.
	private bool _isPressingPlusBtn = false;		//!< 増加ボタン押しっぱなしフラグ.
	private bool _isPressingMinusBtn = false;		//!< 減少ボタン押しっぱなしフラグ.
	private float _timePressingPlusBtn = 0.0f;		//!< 増加ボタン押しっぱなし時間.
	private float _timePressingMinusBtn = 0.0f;		//!< 減少ボタン押しっぱなし時間.
	/// <summary>
	/// Seconds of the current hold, shared by both buttons; Update turns it into the step size.
	/// </summary>
	private float _totalTimePressed = 0.0f;			//!< 増減間継続時間.

	private int _ableBuyMinNum = 0;					//!< 購入可能な最小数.
	private int _ableBuyMaxNum = 0;					//!< 購入可能な最大数.
	/// <summary>
	/// For example, min 5 and max 50 give a width of 45, the span that the slider's 0..1 value is
	/// scaled to.
	/// </summary>
	private int _ableBuyNum = 0;					//!< 購入可能な幅、最大数 - 最小数 = 幅.
	/// <summary>
	/// Cleared while _UpdateBuySliderDisplays sets the slider, so OnBtnSlider ignores that value
	/// instead of recomputing _buyNum from it.
	/// </summary>
	private bool _isRespondSliderEvent = true;		//!< スライダー制御による Number の更新に反応するかどうか.　copy From ShopChooseNumPopup.cs.

	[SerializeField]
	private UITexture itemIcon;
	[SerializeField]
	private UILabel itemNumLabel;
	[SerializeField]
	private PurchaseRewardItem rewardItem;

	/** 選択してボタンを押した時の処理.
	 * 
	 * 条件々によって、自分のプレイヤーに投票するか、選択したプレイヤーに投票するかを処理する.
	 */
	public void clickBuy()
	{
		// Only the chosen count is added here; voteFun works out the rest from the two info
		// objects.
		ContestQuizzesManager.GetInstance().voteFun(this._rootInfo, this._info, this._buyNum);
	}

	/** 表示内容の初期化. uiを基本的にインスタンスし、sprite と　label の取得
	* @param rootInfo 投票対象の情報.
	* @param info 表示するプレイヤー情報.
	* @param cardObj rewardInfo情報がカードの場合、使用するカードのオブジェクト
	*/
	public void Init(ContestQuizzesItemInfo rootInfo, ContestQuizzesPlayerInfo info, GameObject cardObj = null)
	{
		_rootInfo = rootInfo;
		_info     = info;

		// テクスチャを張付け、名前を表示する.
		texSkin.mainTexture = _info.getIconTexture();

		// For example, minVoteNum 5 and maxVoteNum 50 start the count at 5.
		_ableBuyMinNum = rootInfo.minVoteNum;
		_ableBuyMaxNum = rootInfo.maxVoteNum;
		_ableBuyNum = _ableBuyMaxNum - _ableBuyMinNum;
		_buyNum = _ableBuyMinNum;

		// Labels come first, then button states (which read _rootInfo and _buyNum as set above),
		// then the slider position.
		_InitBuyMeansDisplasys();
		_UpdateBuyNumDisplays();
		_UpdateBuySliderDisplays();

		// ボタンイベント登録.
		UIEventListener.Get(_buttonPlus.gameObject).onPress = OnPressToPlusBtn;
		// Plus and minus listen to press and release (onPress) so a hold can be timed; Max only
		// needs a click.
		UIEventListener.Get(_buttonMinus.gameObject).onPress = OnPressToMinusBtn;
		UIEventListener.Get(_buttonMax.gameObject).onClick = this.OnBtnMax;

		// With a reward, the reward widget replaces the icon texture; without one, the reward
		// widget is hidden.
		if ( info.rewardInfo != null ) {
			this.texSkin.gameObject.SetActive(false);
			this.setReward(info.rewardInfo, cardObj);
		} else {
			this.texSkin.gameObject.SetActive(true);
			this.rewardItem.gameObject.SetActive(false);
		}

		this.itemIcon.mainTexture = ContestQuizzesManager.GetInstance().getVoteItemTex();
		// Shows the held vote-item count, the same number that caps the selection elsewhere in
		// this class.
		this.itemNumLabel.text = SystemText.Get("Nt_ContestQuizzes_009", new string[]{ ContestQuizzesManager.GetInstance().getVoteItemNum().ToString() });
	}

	public void setReward(PurchaseRewardInfo rewardInfo, GameObject cardObj, bool isPaging = false)
	{
		// Only the first reward entry's type is checked, so RewardInfoList must hold at least one
		// entry. For a card, a copy of cardObj with its count hidden is given to rewardItem, and
		// SetUserGoods is called only when cardObj is supplied.
		if (rewardInfo.RewardInfoList[0].Type == ItemType.CARD) {
			if ( cardObj != null ) {
				GameObject go = UnityEngine.Object.Instantiate(cardObj) as GameObject;
				if ( go != null ) {
					CardListTemplate cardPart = go.GetComponent<CardListTemplate>();
					if ( cardPart != null ) {
						cardPart.HideNum();
					}
				}
				this.rewardItem.SetUserGoods(rewardInfo, false, go, isPaging);
			}
		} else {
			this.rewardItem.SetUserGoods(rewardInfo, false, null, isPaging);
		}
		// 数値は非表示
		this.rewardItem.ItemNumVisible(false);
		this.rewardItem.gameObject.SetActive(true);
	}

	
	/** Init各部の表示初期化　*/
	private void _InitBuyMeansDisplasys() {

		// 表示情報を取得し、表示を行う.
		_labelPlayerName.text = _info.playerName;
		_labelRate.text = _info.rate.ToString();
	}

	/** ＋ボタンを押したときの挙動<br>
	 * 一回目の押下の場合は１つ増えて終了.<br>
	 * 押し続けている間は一定間隔で、押下時間に応じて増加量を大きくしていく.
	 * @param go 呼び出し元のオブジェクト.
	 * @param state 押下したか.
	 */
	private void OnPressToPlusBtn(GameObject go, bool state) {
		// 状態を設定.
		_isPressingPlusBtn = state;

		// 離したとき.
		if (state == false) {
			// 一回も連打していないなら１つ加算.
			if (_isChangedNum == false && _isPressingMinusBtn == false) {
				// A plain tap adds one. If the hold already stepped, or minus is being held, the
				// release changes nothing.
				PlusBuyNum();
			}
		} else {
			// 押したとき.
			GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_TOGGLE_ON);
		}

		// 初期化.
		_timePressingPlusBtn = 0;
		// Resetting on both press and release means each new hold starts its timing and step size
		// from zero.
		_totalTimePressed = 0;
		_isChangedNum = false;
	}

	/** －ボタンを押したときの挙動.
	 * @param go 呼び出し元のオブジェクト.
	 * @param state 押下したか.
	 *
	 * @memo
	 * このメソッドと押下ロジックの大半が共通しているため、
	 * OnPressToPlusBtn と統合可能だが、
	 * プラスとマイナスで処理内容が変わるためあえて統合を行わない.
	 * (1個増やした時と減らした時の速度制御を一緒にしてしまうと、加速度は単純な足し算ではなくマイナスでは引き算にするなどが必要になる)
	 */
	private void OnPressToMinusBtn(GameObject go, bool state) {
		// 状態を設定.
		_isPressingMinusBtn = state;

		// 離したとき.
		if (state == false) {
			// 一回も連打していないなら１つ減算.
			if (_isChangedNum == false && _isPressingPlusBtn == false) {
				// Mirrors the plus release: one unit is taken off only for a tap without a repeat
				// step and without plus held.
				MinusBuyNum();
			}
		} else {
			// 押したとき.
			GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_TOGGLE_ON);
		}

		// 初期化.
		_timePressingMinusBtn = 0;
		_totalTimePressed = 0;
		_isChangedNum = false;
	}

	/** スライダー値変化時に呼び出されるメソッド.
	 * @param value 設定値.
	 */
	public void OnBtnSlider(float value) {
		if ( _isRespondSliderEvent == false ) {
			return;
		}

		// Scales the 0..1 value to the width; for example, width 45 and value 0.4 give 18, so with
		// min 5 the count becomes 23.
		int bufNum = Mathf.RoundToInt( value * _ableBuyNum );
		// A result of 0 maps to the minimum, and a result beyond the width is pinned to the
		// maximum.
		if ( bufNum < 1 ) {
			_buyNum = _ableBuyMinNum;
		}
		else if ( bufNum > _ableBuyNum ) {
			_buyNum = _ableBuyMaxNum;
		}
		else {
			_buyNum = bufNum + _ableBuyMinNum;
		}

		// If the mapped count exceeds the held items (for example 23 with only 20 held), it drops
		// to 20 and the slider is moved back to match.
		if ( _buyNum > ContestQuizzesManager.GetInstance().getVoteItemNum() ) {
			this._buyNum = ContestQuizzesManager.GetInstance().getVoteItemNum();
			_UpdateBuySliderDisplays();
		}

		_UpdateBuyNumDisplays();
	}

	/** 「最大」の最大数のボタンを押したとき.
	 * @param btn ボタンオブジェクト.
	 */
	public void OnBtnMax(GameObject btn) {
		GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_TOGGLE_ON);

		// Takes the lower of the entry's max and the held item count; for example, max 50 with 30
		// held gives 30.
		_buyNum = Math.Min(this._ableBuyMaxNum, ContestQuizzesManager.GetInstance().getVoteItemNum());
		_UpdateBuyNumDisplays();
		_UpdateBuySliderDisplays();
	}

	/** 毎フレーム実行される.
	 * 
	 * 増加及び減少ボタンを長押し中の場合の一定間隔数値増減処理.
	 * 増加/減少ボタン同時押しは状態から弾く.
	 */
	private void Update() {
		// Holding both buttons freezes stepping; each branch advances only its own timer.
		if ( _isPressingPlusBtn == true ) {
			if ( _isPressingMinusBtn == true ) {
				return;
			}

			_timePressingPlusBtn += Time.deltaTime;
			_totalTimePressed += Time.deltaTime;

			// A step fires once per PRESS_TIME_FOR_CHANGE_NUM seconds of holding, 0.4 unless
			// changed in the inspector.
			if ( _timePressingPlusBtn >= PRESS_TIME_FOR_CHANGE_NUM ) {
				_timePressingPlusBtn = 0.0f;
				_isChangedNum = true;
				GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BAR_SLIDE);

				// The step grows with total hold time: 0.4 s rounds up to 1 for a step of 10, 1.2
				// s gives 20, and the step tops out at 250. A step that would pass the held count
				// shrinks to reach it exactly; for example, at 95 with 100 held it becomes 5.
				int plusNum = 10 * Mathf.Clamp(Mathf.CeilToInt(_totalTimePressed), 1, 25);
				if ( this._buyNum + plusNum > ContestQuizzesManager.GetInstance().getVoteItemNum() ) {
					plusNum = ContestQuizzesManager.GetInstance().getVoteItemNum() - this._buyNum;
				}
				PlusBuyNum(plusNum);
			}
		}
		else {
			if ( _isPressingMinusBtn == true ) {
				if (_isPressingPlusBtn == true) {
					return;
				}

				_timePressingMinusBtn += Time.deltaTime;
				_totalTimePressed += Time.deltaTime;

				if ( _timePressingMinusBtn >= PRESS_TIME_FOR_CHANGE_NUM) {
					_timePressingMinusBtn = 0.0f;
					_isChangedNum = true;
					GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BAR_SLIDE);
					// Uses the same step size as plus; MinusBuyNum clamps so the count never falls
					// below the minimum.
					MinusBuyNum( 10 * Mathf.Clamp(Mathf.CeilToInt(_totalTimePressed), 1, 25) );
				}
			}
		}
	}

	/** ＋ボタンを押した時の数値増減処理.
	* @param value 増加させる数値.
	*/
	private void PlusBuyNum(int value = 1) {
		// 数値を増加させる.
		if ( _buyNum < _ableBuyMaxNum && this._buyNum < ContestQuizzesManager.GetInstance().getVoteItemNum() ) {

			// Runs only below both the max and the held count, and clamps to the max; for example,
			// 45 + 10 with max 50 gives 50.
			_buyNum = (_buyNum + value > _ableBuyMaxNum) ? _ableBuyMaxNum : _buyNum + value;
			_UpdateBuyNumDisplays();
			_UpdateBuySliderDisplays();
		}
	}
	
	/** －ボタンを押した時の数値増減処理.
	* @param value 減少させる数値.
	*/
	private void MinusBuyNum(int value = 1) {
		// 数値を減少させる.
		if ( _buyNum > _ableBuyMinNum ) {
			// Clamps to the minimum; for example, 12 - 10 with min 5 gives 5.
			_buyNum = (_buyNum - value < _ableBuyMinNum) ? _ableBuyMinNum : _buyNum - value;
			_UpdateBuyNumDisplays();
			_UpdateBuySliderDisplays();
		}
	}

	/** 増加ボタンの制御.
	* @param _isEnable 使用状態.
	*/
	private void SetEnablePlusBtn(bool _isEnable) {
		_buttonPlus.isEnabled = _isEnable;
		
		// ボタンのタッチ入力が不可能になるタイミングで必ず叩くのでここでいろいろ初期化.
		if ( _isEnable == false ) {
			// Clearing the hold state stops Update from stepping further once the limit disables
			// the button.
			_isPressingPlusBtn = false;
			_timePressingPlusBtn = 0;
			_totalTimePressed = 0;
			_isChangedNum = false;
		}
	}

	/** 減少ボタンの制御.
	* @param _isEnable 使用状態.
	*/
	private void SetEnableMinusBtn(bool _isEnable) {
		_buttonMinus.isEnabled = _isEnable;
	
		// ボタンのタッチ入力が不可能になるタイミングで必ず叩くのでここでいろいろ初期化.
		if ( _isEnable == false ) {
			_isPressingMinusBtn = false;
			_timePressingMinusBtn = 0;
			_totalTimePressed = 0;
			_isChangedNum = false;
		}
	}
	
	/** 数値情報表示内容の更新.<br>
	* ボタンの使用状態もここで制御する.
	*/
	private void _UpdateBuyNumDisplays() {
		// Shows the allowed range as "min-max".
		_labelTradeProgress.text = _ableBuyMinNum.ToString() + "-" + _ableBuyMaxNum.ToString();
		_labelTradeNumTotalProgress.text = _buyNum.ToString();
		int voteItemNum = ContestQuizzesManager.GetInstance().getVoteItemNum();

		//現在の数が最大値に達していたら＋と最大を非活性化.
		//基本的には到達しないが、基本的には到達しない。データが破損していた場合等.
		if ( _buyNum >= _ableBuyMaxNum || this._buyNum > voteItemNum || this._rootInfo.minVoteNum > voteItemNum) {

			// Plus and Max turn off at the max, above the held count, or when even the minimum
			// exceeds the held items. At exactly the held count below the max they stay on, and
			// PlusBuyNum's own check blocks any further increase.
			SetEnablePlusBtn( false );
			this._buttonMax.isEnabled = false;
		}
		else {										//現在数が上下限の間いることが確定している場合、基本的には安心で活性化.
			SetEnablePlusBtn( true );
			this._buttonMax.isEnabled = true;
		}

		//現在の数が最小値以下なら－を非活性化.
		if ( _buyNum <= _ableBuyMinNum ) {
			// Minus turns off at the minimum, which also clears any minus hold in progress.
			SetEnableMinusBtn( false );
		}
		else {
			SetEnableMinusBtn( true );
		}

		Wizard.ShopCommonUtility.SetButtonLabelStyle(this._buttonMax, this._labelBtnMax);
	}

	/** スライダー表示の内容を更新.
	*/
	void _UpdateBuySliderDisplays() {
		_isRespondSliderEvent = false;
		// The slider position is the offset from min divided by the width; for example, 23 with
		// min 5 and max 50 gives 18/45 = 0.4.
		int buyNum = _buyNum - _ableBuyMinNum;
		if ( buyNum < 1 ) {
			buyNum = 0;
		}

		int buyNumMax = _ableBuyMaxNum - _ableBuyMinNum;
		// When min equals max, the divisor becomes 1 to avoid dividing by zero, which leaves the
		// slider at 0.
		if ( buyNumMax < 1 ) {
			buyNumMax = 1;
		}

		this.m_SelectNumSlider.value = (float) buyNum / (float) buyNumMax;
		// Re-enabled after the assignment so that later user drags are handled again.
		_isRespondSliderEvent = true;
	}
	
	/** カンマできようするためのメソッド.
	* @param num 置き換える数値.
	* @return string カンマを置いた文字列.
	*/
	private string GetNumberForChs(int num) {
		int BAK_MAN = 10000000;
		int MAN     = 10000;
		string baseNumStr = "";
	
		if(num >= BAK_MAN) {
			baseNumStr = baseNumStr + (num / BAK_MAN) + SystemText.Get("Nt_Shop_020");
		}
		if(((num % BAK_MAN) / MAN) > 0) {
			baseNumStr = baseNumStr + ((num % BAK_MAN) / MAN) + SystemText.Get("Nt_Shop_019");
		}
		if((num % MAN) > 0 && num >= MAN) {
			baseNumStr += (num % MAN).ToString("D4");
		} else if ((num % MAN) > 0) {
			baseNumStr += (num % MAN);
		}

		return baseNumStr;
	}
}
