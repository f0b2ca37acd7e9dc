using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game scene's UI root: which view scene is showing, the dialogs opened over it, and the
/// loading and fade covers.
/// </summary>
public partial class UIManager : MonoBehaviour
{
	public enum ViewScene
	{
		None,
		Title,
		MyPage,
		Battle,
		DeckCardEdit,
		Scenario,
		AreaSelect,
		NtDeckPage,
		QuestSelectionPage,
		Colosseum,
		RankMatch,
		CompetitionLobby,
		StorySelectPage,
		Room,
		NtDeckCreatePage,
		Gacha,
		ClassSelectionPage,
		CardAllList,
		StoryBattle,
		PracticePuzzle,
		OCFastCompetitionWatch,
		OCFastCompetitionCreate,
		LoginBonus,
		ClassTutorialBattle,
		BuildDeckPurchasePage,
		Bingo,
		NtActivityMatch,
		NtActivityPanel,
		NtBackFlowActivity,
		StoryChapterSelection,
		Prologue,
	}

	/// <summary>How a view scene change is made.</summary>
	public partial class ChangeViewSceneParam
	{
		public int MyPageMenuIndex;
		public bool IsCutCardMotion;
		public bool IsUpdateFooterMenuTexture;
		public bool IsShow_CardIntroduction;

		/// <summary>Run once the new view scene has opened.</summary>
		public Action OnChange;

		/// <summary>Runs once the new view scene is open.</summary>
		public Action OnFinishChangeView;
		public bool IsDestroy_CurrentView = true;
		public bool IsDestroy_AllDialog = true;
	}

	/// <summary>The prefab of the reward panel of dialogs.</summary>
	public const string REWARD_DIALOG_PATH = "UI/Dialog/RewardDialog";

	/// <summary>The prefab of a dialog, with its button objects.</summary>
	public const string DIALOG_PATH = "UI/Dialog/DialogBase";

	/// <summary>The crystal labels shown, refreshed when the crystal count changes.</summary>
	public List<UILabel> m_CrystalLabelList = new List<UILabel>();

	/// <summary>True while the footer menu shows.</summary>
	public bool IsShowFooterMenu { get; private set; }

	/// <summary>True while touches are blocked.</summary>
	public bool IsNotTouch { get; private set; }

	/// <summary>The first tips last asked for.</summary>
	public Wizard.FirstTips.TipsType? LastFirstTips { get; private set; }

	private static UIManager s_Instance;

	private ViewScene m_CurrentScene = ViewScene.None;

	/// <summary>The UI's root: parent of the view scenes, dialogs and covers.</summary>
	public UIRoot UIManagerRoot;

	public LoadingViewManager LoadingViewManager = new LoadingViewManager();

	public WebViewHelper WebViewHelper = new WebViewHelper();

	public Footer _Footer;

	/// <summary>The mask shown over a server in grey test.</summary>
	public GameObject NtGreyMask;

	/// <summary>The my page's UI camera.</summary>
	public GameObject MyPageUICameraObj;

	private UIBase_CardManager m_CardManager;

	/// <summary>Where the view scenes' prefabs are: VIEW_SCENE_PATH + the scene's name.</summary>
	public const string VIEW_SCENE_PATH = "UI/ViewScene/";

	private UIBase m_CurrentUiBase;

	private Coroutine m_Fade;

	public bool isBattleRecovery;

	private Wizard.VideoHostingHUD m_VideoHostingHUD;

	/// <summary>True while the centre loading cover is shown.</summary>
	public bool IsInSceneCenterLoading { get; private set; }

	/// <summary>True while the scene loading cover is shown.</summary>
	public bool IsInSceneLoading { get; private set; }

	void Awake()
	{
		s_Instance = this;
		ToolboxGame.UIManager = this;
		if (UIManagerRoot == null) {
			UIManagerRoot = gameObject.AddComponent<UIRoot>();
		}
	}

	/// <summary>The game scene opens on the title.</summary>
	void Start()
	{
		if (m_CurrentScene == ViewScene.None) {
			ChangeViewScene(ViewScene.Title);
		}
	}

	public static UIManager GetInstance()
	{
		return s_Instance;
	}

	/// <summary>Opens a UI prefab over the view scene and returns it; its UIBase gets onFirstStart.</summary>
	public GameObject ViewOpen(string path)
	{
		GameObject view = NGUITools.AddChild(UIManagerRoot.gameObject, Resources.Load<GameObject>(path));
		view.SetActive(true);
		UIBase uiBase = view.GetComponent<UIBase>();
		if (uiBase != null) {
			uiBase.onFirstStart();
		}
		return view;
	}

	/// <summary>Greys obj out (or back) and makes its buttons refuse (or take) clicks.</summary>
	public static void SetObjectToGrey(GameObject obj, bool isGrey = true, Color? greyColor = null, bool isChildren = true)
	{
		Color color = isGrey ? (greyColor ?? Color.gray) : Color.white;
		foreach (UIWidget widget in obj.GetComponentsInChildren<UIWidget>(true)) {
			widget.color = new Color(color.r, color.g, color.b, widget.alpha);
		}
		foreach (UIButton button in obj.GetComponentsInChildren<UIButton>(true)) {
			button.isEnabled = !isGrey;
		}
	}

	/// <summary>True on a screen narrower than 1.5:1.</summary>
	public static bool IsBlow1_5Rate()
	{
		return (float)Screen.width / Screen.height < 1.5f;
	}

	public void ShowFooterMenu(bool isShow)
	{
		IsShowFooterMenu = isShow;
		if (_Footer != null) {
			_Footer.gameObject.SetActive(isShow);
		}
	}

	/// <summary>Tells that the view scene has loaded what it shows; the cover fades out.</summary>
	public void OnReadyViewScene(bool isFadeIn = true, Action onReady = null, Action onFinishFadeIn = null)
	{
		IsReadyViewScene = true;
		IsInSceneLoading = false;
		onReady.Call();
		StartCoroutine(Fade(() => {
			m_IsViewSceneFading = false;
			onFinishFadeIn.Call();
		}));
	}

	/// <summary>Set from a view scene change until the new scene is ready and faded in.</summary>
	private bool m_IsViewSceneFading;

	/// <summary>True while the screen fades; the fades here end the next frame.</summary>
	public bool isFading()
	{
		return m_FadeCount > 0 || m_IsViewSceneFading;
	}

	private int m_FadeCount;

	public void OpenNotTouch()
	{
		IsNotTouch = true;
	}

	public void offNotTouch()
	{
		IsNotTouch = false;
	}

	/// <summary>The reward panel's prefab.</summary>
	public RewardBase GetRewardDialogPrefab()
	{
		return NGUITools.AddMissingComponent<RewardBase>(Resources.Load<GameObject>(REWARD_DIALOG_PATH));
	}

	/// <summary>Shows the tips of type; onEnd runs when they close.</summary>
	public DialogBase StartFirstTips(Wizard.FirstTips.TipsType type, Action onEnd = null)
	{
		LastFirstTips = type;
		// Closing the tips marks them seen, then runs onEnd.
		DialogBase dialog = CreateDialogClose(false);
		dialog.SetButtonLayout(DialogBase.ButtonLayout.CloseBtn);
		dialog.OnClose = () => {
			Wizard.FirstTips.SaveFinishFirstTips(type);
			onEnd.Call();
		};
		return dialog;
	}

	/// <summary>Puts the top bar on a view scene: its title and the scene its back button returns to.</summary>
	public TopBar CreateTopBar(GameObject parent, string title, ViewScene backScene, bool isHideBackButton = false, ChangeViewSceneParam backParam = null)
	{
		var go = new GameObject("UIHeader");
		go.transform.SetParent(parent.transform, false);
		TopBar header = go.AddComponent<TopBar>();
		header.Initialize(title, backScene, backParam);
		header.SetTitleLabel(title);
		UIEventListener.Get(header.BackButton.gameObject).onClick = _ => header.OnClickBackButton();
		return header;
	}

	public Wizard.VideoHostingHUD GetVideoHostingHUD()
	{
		return m_VideoHostingHUD;
	}

	public void SetVideoHostingHUD(Wizard.VideoHostingHUD hud)
	{
		m_VideoHostingHUD = hud;
	}

	public void AttachAtlas(List<GameObject> objs)
	{
	}

	public void AttachAtlas(List<GameObject> objs, bool isIncludeChildren)
	{
	}

	/// <summary>True on devices with a notch, where side UI moves inwards.</summary>
	public static bool IsIphoneX { get; set; }

	/// <summary>The param of the last view scene change; null when none was given.</summary>
	public ChangeViewSceneParam CurrentViewSceneParam { get; private set; }

	/// <summary>True while the special match layout is shown.</summary>
	public static bool IsSpecialMatch()
	{
		return false;
	}

	public ViewScene GetCurrentScene()
	{
		return m_CurrentScene;
	}

	public UIBase GetUiBaseOfCurrentScene()
	{
		return m_CurrentUiBase;
	}

	/// <summary>
	/// Closes the current view scene and opens scene from its prefab: onFirstStart, the footer as
	/// its IsShowFooterMenu says, then onOpen.
	/// The closed view is destroyed unless the param keeps it (until DestroyView), and so are its
	/// open dialogs unless the param keeps them.
	/// </summary>
	public void ChangeViewScene(ViewScene scene, ChangeViewSceneParam param = null, object sceneParam = null)
	{
		Debug.Log("ChangeViewScene " + scene);
		CurrentViewSceneParam = param;
		IsReadyViewScene = false;
		m_CurrentSceneParam = sceneParam;
		if (m_CurrentUiBase != null) {
			m_CurrentUiBase.Close();
			if (param == null || param.IsDestroy_CurrentView) {
				Destroy(m_CurrentUiBase.gameObject);
			} else {
				DestroyView(m_CurrentScene);
				m_KeptViews[m_CurrentScene] = m_CurrentUiBase.gameObject;
			}
			m_CurrentUiBase = null;
			if (param == null || param.IsDestroy_AllDialog) {
				foreach (DialogBase dialog in UIManagerRoot.GetComponentsInChildren<DialogBase>(true)) {
					Destroy(dialog.gameObject);
				}
			}
		}
		m_CurrentScene = scene;
		m_IsViewSceneFading = true;
		GameObject prefab = Resources.Load<GameObject>(VIEW_SCENE_PATH + scene);
		if (prefab != null) {
			GameObject view = NGUITools.AddChild(UIManagerRoot.gameObject, prefab);
			view.SetActive(true);
			m_CurrentUiBase = view.GetComponent<UIBase>();
		}
		if (m_CurrentUiBase != null) {
			m_CurrentUiBase.onFirstStart();
			ShowFooterMenu(m_CurrentUiBase.IsShowFooterMenu);
			m_CurrentUiBase.Open();
		}
		if (param != null && param.OnFinishChangeView != null) {
			param.OnFinishChangeView();
		}
		if (param != null && param.OnChange != null) {
			param.OnChange();
		}
	}

	/// <summary>The root of the system UI above every screen.</summary>
	public GameObject UIRootSystem;

	private readonly List<UIAtlas> m_AtlasList = new List<UIAtlas>();

	/// <summary>The UI's atlases.</summary>
	public List<UIAtlas> GetAtlasList()
	{
		return m_AtlasList;
	}

	/// <summary>Opens the tips of tipsType the first time it is asked for; null afterwards.</summary>
	public DialogBase CheckFirstTips(Wizard.FirstTips.TipsType tipsType, Action onClose = null)
	{
		if (!Wizard.FirstTips.IsFirstTipsOpen(tipsType)) {
			onClose.Call();
			return null;
		}
		Wizard.FirstTips.SaveFinishFirstTips(tipsType);
		DialogBase dialog = CreateDialogClose(false);
		dialog.SetButtonLayout(DialogBase.ButtonLayout.CloseBtn);
		dialog.OnClose = onClose;
		return dialog;
	}

	/// <summary>Shows the offline race's sign-up form (root) with a dialog titled title, whose OK sends it; once signed up the form goes and onFinish runs.</summary>
	public void CheckSignUp(GameObject root, string title, Action onFinish)
	{
		root.SetActive(true);
		OfflineSignUpForm form = root.GetComponent<OfflineSignUpForm>();
		DialogBase dialog = CreateDialogClose(false);
		dialog.SetTitleLabel(title);
		dialog.SetButtonLayout(DialogBase.ButtonLayout.DecisionBtn);
		dialog.isNotCloseWindowButton1 = true;
		dialog.onPushButton1 = () => form.Send(() => {
			dialog.Close();
			root.SetActive(false);
			onFinish.Call();
		});
	}

	/// <summary>Gives the object's sprites their atlases; the art is blank here, so there is none to give.</summary>
	public void AttachAtlas(GameObject obj)
	{
	}

	public bool IsCurrentScene(ViewScene scene)
	{
		return m_CurrentScene == scene;
	}

	/// <summary>True once a view scene said it is set up.</summary>
	public bool IsReadyViewScene { get; private set; }

	/// <summary>True while the matching loader covers the screen.</summary>
	public bool IsInSceneLoadingMatching { get; private set; }

	/// <summary>A view scene says it is set up: the loading cover goes and the screen fades in.</summary>
	public void createInSceneLoadingMatching(bool notBlack, bool notCollider)
	{
		IsInSceneLoadingMatching = true;
	}

	/// <summary>Opens a dialog with a close button unless isNotCloseWindowButton_ is set.</summary>
	public DialogBase CreateDialogClose(bool isNotCloseWindowButton_ = false, bool isUsePositionForChildDialog = true)
	{
		DialogBase dialog = NGUITools.AddChild(UIManagerRoot.gameObject, Resources.Load<GameObject>(DIALOG_PATH)).GetComponent<DialogBase>();
		dialog.isNotCloseWindowButton = isNotCloseWindowButton_;
		return dialog;
	}

	/// <summary>A dialog of text, under title, with an OK button that runs callback when closed.</summary>
	public DialogBase CreateConfirmationDialog(string text, string title, Action callback = null, string buttonText = "")
	{
		DialogBase dialog = CreateDialogClose(true);
		dialog.SetTitleLabel(title);
		dialog.SetText(text, false);
		dialog.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
		if (!string.IsNullOrEmpty(buttonText)) {
			dialog.SetButtonText(buttonText);
		}
		if (callback != null) {
			dialog.OnClose = callback;
		}
		return dialog;
	}

	/// <summary>The card objects of the last card load.</summary>
	public List<UIBase_CardManager.CardObjData> getCardList2DObjs()
	{
		return getUIBase_CardManager().CardList2DObjs;
	}

	/// <summary>Builds the card objects of cardIds under parent for a selection list.</summary>
	public void CardLoadSelect(GameObject parent, List<int> cardIds, int layer, bool isNotShowNew)
	{
		getUIBase_CardManager().CreateCards(parent, cardIds, layer);
	}

	/// <summary>Builds the card objects of the cards drawn from a pack under parent.</summary>
	public void CardLoadGachaPack(GameObject parent, List<int> cardIds, int layer, bool isNotShowNew, int sleeveId)
	{
		getUIBase_CardManager().CreateCards(parent, cardIds, layer);
	}

	/// <summary>Opens the month card dialog of the shop.</summary>
	public DialogBase CreateShopMonthCard()
	{
		DialogBase dialog = CreateDialogClose(false);
		dialog.SetSize(DialogBase.Size.M);
		GameObject monthCard = NGUITools.AddChild(dialog.gameObject, Resources.Load<GameObject>("UI/layoutParts/Dialog/NtShopMonthCard"));
		dialog.SetObj(monthCard);
		return dialog;
	}

	/// <summary>Gives the object's widgets the UI atlas; atlases are blank here.</summary>
	public void AttachAtlas(GameObject obj, bool isMyPage)
	{
	}

	public void createInSceneCenterLoading(bool isShowImmediately = true, bool isHideBack = false, bool isShowMessage = false, string message = null)
	{
		IsInSceneCenterLoading = true;
	}

	public void closeInSceneCenterLoading(bool isImmediately = false, bool isForce = false)
	{
		IsInSceneCenterLoading = false;
	}

	/// <summary>The store-rating plug-in's answer, sent to this object by name.</summary>
	void OnRatePluginBtnClick(string index)
	{
		GameMgr.GetIns().GetAppRater().OnRatePluginBtnClick(index);
	}

	/// <summary>True while a dialog is open.</summary>
	public bool isOpenDialog()
	{
		return FindObjectOfType<DialogBase>() != null;
	}

	public void createInSceneLoading(bool isShowImmediately, bool isShowIcon = true, bool isNotBlack = false)
	{
		IsInSceneLoading = true;
	}

	public void closeInSceneLoading(bool isImmediately)
	{
		IsInSceneLoading = false;
	}

	/// <summary>Fades the screen out, then runs callback.</summary>
	public void CreatFadeClose(Action callback = null)
	{
		m_Fade = StartCoroutine(Fade(callback));
	}

	/// <summary>Stops a fade under way, leaving the screen as it is.</summary>
	public void CreatFadeStop()
	{
		if (m_Fade != null) {
			StopCoroutine(m_Fade);
			m_Fade = null;
		}
	}

	/// <summary>Fades the screen back in.</summary>
	public void CreatFadeOpen(Action callback = null)
	{
		m_Fade = StartCoroutine(Fade(callback));
	}

	private IEnumerator Fade(Action callback)
	{
		m_FadeCount++;
		yield return null;
		m_FadeCount--;
		if (callback != null) {
			callback();
		}
	}

	/// <summary>Shows or hides every open dialog.</summary>
	public void ActiveChangeDialogAll(bool isActive)
	{
		foreach (DialogBase dialog in UIManagerRoot.GetComponentsInChildren<DialogBase>(true)) {
			dialog.gameObject.SetActive(isActive);
		}
	}

	public UIBase_CardManager getUIBase_CardManager()
	{
		if (m_CardManager == null) {
			m_CardManager = gameObject.AddComponent<UIBase_CardManager>();
		}
		return m_CardManager;
	}

	/// <summary>Puts t and everything under it on layer.</summary>
	public void SetLayerRecursive(Transform t, int layer)
	{
		t.gameObject.layer = layer;
		foreach (Transform child in t) {
			SetLayerRecursive(child, layer);
		}
	}
}
