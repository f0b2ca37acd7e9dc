/*
 * Shows a deck caption and an optional simple-stage toggle, and opens a card list with a detail
 * view for the deck. SetDeckData must run before OnClickCreateCardList, which reads DeckData and
 * the format behavior created there. CardLoadCoroutine loads the deck's card assets, fills the
 * list, hides other dialogs and shows the list. DeckViewClose, the list's close action, and
 * OnDestroy release the assets and destroy both objects.
 */
using Cute;
using SimpleJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Wizard;
using cc = Cute.Toolbox;

public class DeckDecisionUI : MonoBehaviour
{
    [SerializeField]
	private UILabel m_text;
	[SerializeField]
	private Wizard.Dialog.Setting.ItemToggle m_simpleStageToggle;
    [SerializeField]
    private GameObject _uiCardListPrefab;
    [SerializeField]
    private GameObject _cardDetailPrefab;
	/// <summary>
	/// オプションラベル
	/// </summary>
	[SerializeField]
	private UILabel _optionLabel;

	/// <summary>
	/// 存在しているUICardListのカード
	/// </summary>
	protected List<string> _loadCardAssetList = null;

    /// <summary>
    /// カード表示を行うデッキデータ
    /// </summary>
    public DeckData DeckData { get; private set; }

	/// <summary>
	/// Start reads this only to format the caption, and only if SetText has not been called.
	/// </summary>
	public string DeckName { get; set; }

	/// <summary>
	/// オプションラベルのプロパティ
	/// </summary>
	public UILabel OptionLabel
	{
		get
		{
			return _optionLabel;
		}
	}

	/// <summary>
	/// Invoked on every open, once the list exists and before the cards load.
	/// </summary>
	public Action<UICardList> CardListCustomize { get; set; }

    protected CardDetailUI CardDetail { get; set; }
    protected UICardList UiCardList { get; set; }
    /// <summary>
    /// Invoked only when a new detail view is created, after its flags are set and before its layer
    /// is applied.
    /// </summary>
    public Action<CardDetailUI> CardDetailCustomize { get; set; }
    private bool _textSetEnd = false;

	/// <summary>
	/// Static and shared by all instances; Start sets it to the MyPage layer, which the detail view
	/// and the list then use.
	/// </summary>
	protected static int DetailLayer = 0;
    protected const float CARD_DETAIL_Z = -300.0f;

	/// <summary>
	/// The optional deckList is kept for the card list, and it is combined with the deck's format
	/// to create the behavior the detail view uses.
	/// </summary>
	public void SetDeckData ( DeckData deck, Wizard.ConventionDeckList deckList = null )
	{
		this.DeckData = deck;
		conventionDeckList = deckList;
		_formatBehavior = Wizard.FormatBehaviorManager.Create( deck.Format , deckList );
	}
	
    /*
     * シンプルステージ表示制御
     */
    public bool IsShowSimpleStageOption { get; set; }

	public virtual void Start()
	{
		DetailLayer = LayerMask.NameToLayer("MyPage");

        UIWidget uiWidget = this.GetComponent<UIWidget>();
        if (!_textSetEnd)
        {
			m_text.text = Data.SystemText.Get("Card_0006", new string[] { DeckName });
        }

        // シンプルステージ
        // 特定のUIでのみ表示する
        if (IsShowSimpleStageOption)
        {
            // With the toggle shown, the widget pivots at its centre; otherwise the toggle is
            // hidden and the pivot moves to the bottom.
            SettingToggle_SimpleStage();
            uiWidget.pivot = UIWidget.Pivot.Center;
        }
        else
        {
			m_simpleStageToggle.gameObject.SetActive(false);
            uiWidget.pivot = UIWidget.Pivot.Bottom;
        }

		var sepLine = this.transform.Find("Grid_Vertical/SimpleStage/Sprite_SeparatorLine");
		if (sepLine != null)
		{
			var spr = sepLine.GetComponent<UISprite>();
			if (spr != null)
			{
				spr.width = 520;
			}
		}
	}

    /// <summary>
    /// Calling this before Start keeps the given text, because Start then skips writing the
    /// caption.
    /// </summary>
    public void SetText(string text)
    {
        m_text.text = text;
        _textSetEnd = true;
    }

    /// <summary>
    /// Cleans up when the view is destroyed while the list or detail view is still open.
    /// </summary>
    protected void OnDestroy()
    {
		// カードのリソース解放
		if(_loadCardAssetList != null)
		{
			cc.ResourcesManager.RemoveAssetGroup(_loadCardAssetList);
			_loadCardAssetList = null;
		}

        if (UiCardList != null)
        {
            UnityEngine.GameObject.Destroy(UiCardList.gameObject);
            UiCardList = null;
        }
        if (CardDetail != null)
        {
            UnityEngine.GameObject.Destroy(CardDetail.gameObject);
            CardDetail = null;
        }
    }

    /************************************************************
     * シンプルステージ表示制御
     ************************************************************/
	protected Wizard.Dialog.Setting.ItemToggle SettingToggle_SimpleStage(bool isSperatorUse = true)
    {
		var sysText = Data.SystemText;
		var setting = m_simpleStageToggle;

		if (!Cute.Certification.IsBanshuFlag)
		{
			setting.SetToggleHide(false);

			// トグルで制御
			setting.SetTitleLabel( sysText.Get("OtherConfig_0022") );
			var simpleFlag = PlayerPrefsWrapper.GetBool(PlayerPrefsWrapper.SIMPLE_STAGE);
            // Because isFirstOpen is static, the simple effect can force the toggle on at most
            // once per run, and only while the saved flag is false.
            if (Zenvalor.NtSimpleEffectMgr.GetInstance().isShowSimpleEffect() && !simpleFlag && isFirstOpen)
            {
                simpleFlag = true;
                isFirstOpen = false;
            }
			setting.SetValue( simpleFlag, true );
			
			setting.AddChangeCallback( () => {
				var value = setting.GetValue();
				PlayerPrefsWrapper.SetBool( PlayerPrefsWrapper.SIMPLE_STAGE, value );
			});

			if (isSperatorUse)
			{
				setting.SetActive_SeparatorLine(true);
			}
		}
		else
		{
			setting.SetToggleHide(true);
			// Zeroing the cell height removes the space left by the hidden toggle row.
			var grid = transform.Find("Grid_Vertical").gameObject.GetComponent<UIGrid>();
			if (grid != null)
			{
				grid.cellHeight = 0.0f;
			}

		}

		return setting;
    }

	/// <summary>
	/// カードリストを開く
	/// </summary>
	public void OnClickCreateCardList()
	{
		UIManager.GetInstance().createInSceneCenterLoading(false, false);
		bool isChangeSize = false;

		if(CardDetail == null)
		{
            CardDetail = (Instantiate(_cardDetailPrefab) as GameObject).GetComponent<CardDetailUI>();
            // Parented to this object's grandparent, which Init also receives as the card list's
            // parent.
            CardDetail.transform.parent = this.transform.parent.parent;
            CardDetail.transform.localPosition = new Vector3(0, 0, CARD_DETAIL_Z);
            CardDetail.transform.localScale = Vector3.one;
            CardDetail.Initialize(DetailLayer, _formatBehavior.CardMasterId, _formatBehavior);
			CardDetail.IsShowFlavorTextButton = true;
			CardDetail.IsShowVoiceButton = true;

			CardDetail.IsShowEvolutionButton = true;

			CardDetail.IsCardTextDialogLayerSet = false;
			CardDetailCustomize.Call( CardDetail );
            UIManager.GetInstance().SetLayerRecursive(CardDetail.gameObject.transform, DetailLayer);
		}

		if(UiCardList == null)
		{
            UiCardList = (Instantiate(_uiCardListPrefab) as GameObject).GetComponent<UICardList>();

            // 修正用パラメータ追加
            if ((UIManager.GetInstance().GetCurrentScene() != UIManager.ViewScene.MyPage)
                && (UIManager.GetInstance().GetCurrentScene() != UIManager.ViewScene.QuestSelectionPage))
            {
                // Outside MyPage and QuestSelectionPage the list is told to change size; on those
                // two pages it gets the MyPage UI camera instead.
                isChangeSize = true;
            }
            else
            {
                // マイページのカメラをセットする
                UiCardList.SetCamera(UIManager.GetInstance().MyPageUICameraObj.GetComponent<Camera>());
            }

			// Page limit passed as inMaxPage: 40 normally, 30 for the Windfall format.
			int scaleNum = 40;
			if (DeckData.Format == Wizard.Format.Windfall)
			{
				scaleNum = 30;
			}

            UiCardList.Init(this.transform.parent.parent.gameObject, CardDetail, null, new Action(DeckViewClose), LayerMask.LayerToName(DetailLayer), isChangeSize, inMaxPage: scaleNum, inClanType: CardBasePrm.ClanType.NONE);
            UiCardList.SetActive(false);

		}
		
		CardListCustomize.Call( UiCardList );

        CardDetail.gameObject.SetActive(false);
        StartCoroutine(CardLoadCoroutine(DeckData));
	}

	// カード情報リストの再構築
	IEnumerator CardLoadCoroutine(DeckData inDeckData)
	{
        Wizard.RoomMatch.RoomBase.StartDialogLoading();

        var cardList = inDeckData.GetCardIdList();
		var deckName = inDeckData.GetDeckName();
		
		UiCardList.RemoveData();
		// Stays false while assets load and the list fills, and becomes true only after the list
		// is shown.
		UiCardList._loadingEnd = false;
		// The asset group list is kept so that DeckViewClose or OnDestroy can release it later.
		_loadCardAssetList = UiCardList.GetLoadFileList(cardList as List<int>);
		yield return StartCoroutine(cc.ResourcesManager.LoadAssetGroupAsync(_loadCardAssetList, null, true));
		UiCardList.SetDeck( inDeckData, conventionDeckList );
		// The class filter uses the deck's class id and is applied only when the current global
		// format is Crossover.
		if( Data.CurrentFormat == Format.Crossover )
		{
			UiCardList.SetClan( (CardBasePrm.ClanType)inDeckData.GetDeckClassID() );
		}
		yield return null;

        DialogSetDisp(false);
        if (IsCanShowQRCode)
        {
            UiCardList.SetQRSmallTexture();
        }
		UiCardList.SetActive(true);
		UIManager.GetInstance().closeInSceneCenterLoading(true, false);
		UiCardList._loadingEnd = true;
        Wizard.RoomMatch.RoomBase.FinishDiloagLoading();
	}

	/// <summary>
	/// Undoes the open: hides the list, releases assets, shows dialogs again, then destroys both
	/// objects and clears their references so the next click rebuilds them.
	/// </summary>
	protected void DeckViewClose()
	{
		UiCardList.SetActive( false );
		if(_loadCardAssetList != null)
		{
			cc.ResourcesManager.RemoveAssetGroup( _loadCardAssetList );
			_loadCardAssetList = null;
		}
        DialogSetDisp(true);
	    GameObject.Destroy( UiCardList.gameObject );
        GameObject.Destroy(CardDetail.gameObject);
        UiCardList = null;
        CardDetail = null;
	}

    protected void DialogSetDisp(bool inDisp)
    {
        UIManager.GetInstance().ActiveChangeDialogAll(inDisp);
    }

	private ConventionDeckList conventionDeckList = null;
    /// <summary>
    /// Shared across instances, so after the first forced enable it stays false for the rest of the
    /// run.
    /// </summary>
    private static bool isFirstOpen = true;
    public bool IsCanShowQRCode = true;

	private IFormatBehavior _formatBehavior = null;
}
