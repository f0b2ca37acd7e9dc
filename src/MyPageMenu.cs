using System.Collections;
using System.Collections.Generic;
using Cute;
using UnityEngine;
using Wizard;

/// <summary>
/// The home screen (the MyPage view scene): its menu items, one shown at a time, the top bar,
/// the banners and the crystal shop appeal, all filled from the home screen's data (MyPageTask).
/// Instance is the one shown.
/// </summary>
public partial class MyPageMenu : UIBase
{
	/// <summary>The home screen's tabs.</summary>
	public enum TopHeaderIndex
	{
		F_HOME,
		F_BATTLE,
		F_ARENA,
	}

	public static MyPageMenu Instance { get; private set; }

	/// <summary>The menu items, by ChangeViewSceneParam.MyPageMenuIndex.</summary>
	public MyPageItem[] MenuItems = new MyPageItem[0];

	public TopBar TopBar;

	public MyPageSubBanner SubBanner;

	public NtMyPageBannerListWrap BannerListWrap;

	public MyPageShopCrystalApeal ShopCrystalApeal;

	/// <summary>The menu item shown; -1 before the first.</summary>
	public int CurrentIndex { get; private set; } = -1;

	/// <summary>True once the home screen's data came and every part was filled from it.</summary>
	public bool IsSetupComplete { get; private set; }

	/// <summary>True while the solo play guide leads to the story card.</summary>
	public bool IsStoryFirstTips { get; set; }

	void Awake()
	{
		Instance = this;
	}

	/// <summary>The room IDs of the room invites received and not yet answered, as InviteGetListTask last gave them.</summary>
	public List<string> RoomInviteList = new List<string>();

	/// <summary>True while a room invite waits.</summary>
	public bool IsEnableRoomInvite
	{
		get { return RoomInviteList.Count > 0; }
	}

	public void RoomInviteClear()
	{
		RoomInviteList.Clear();
	}

	/// <summary>The battle win campaign's rewards, as the home screen's data last gave them.</summary>
	public List<CampaignRewardInfo> WinnerRewardInfoCopy = new List<CampaignRewardInfo>();

	/// <summary>The mark on the shop's month card tab.</summary>
	public GameObject MonthCardTabMark;

	/// <summary>Marks the month card tab while today's month card reward can be claimed.</summary>
	public void UpdateMonthCardTab()
	{
		MonthCardInfoTask.MonthCardInfo info = MonthCardInfoTask.monthCardInfo;
		if (MonthCardTabMark != null) {
			MonthCardTabMark.SetActive(info != null && info.left_days >= 0 && !info.recieved);
		}
	}

	public override void onFirstStart()
	{
		foreach (MyPageItem item in MenuItems) {
			item.gameObject.SetActive(false);
			item.Initialize(this);
		}
	}

	/// <summary>Gets the home screen's data, then shows the menu item the scene change asked for.</summary>
	protected override void onOpen()
	{
		StartCoroutine(LoadMyPageInfo());
	}

	public void ShowItem(int index)
	{
		if (CurrentIndex >= 0 && CurrentIndex != index) {
			MenuItems[CurrentIndex].OnClose();
		}
		CurrentIndex = index;
		MenuItems[index].Show();
	}

	/// <summary>The back button leads back to the top of the shown menu item.</summary>
	public void SetDefaultBackButtonHandler()
	{
		UIEventListener.Get(TopBar.BackButton.gameObject).onClick = _ => ShowItem(CurrentIndex);
	}

	public void SetBackButtonEnable()
	{
		TopBar.SetBackButtonEnable(true);
	}

	private IEnumerator LoadMyPageInfo()
	{
		IsSetupComplete = false;
		// The room invites waiting, which the items mark once the home screen's data came.
		InviteGetListTask invites = new InviteGetListTask();
		invites.SetParameter();
		yield return Toolbox.NetworkManager.Connect(invites, null, BaseTask.OnRequestFailed, BaseTask.OnFailedErrorCode);
		// The task is the game manager's one: its callback is this menu's, not the last menu's.
		MyPageTask task = GameMgr.GetIns().GetMyPageTask();
		task.CallbackOnSuccess = _ => OnMyPageInfoReceive();
		// The crossover periods, which the items read as they lay out.
		yield return Toolbox.NetworkManager.Connect(new CrossoverInfoTask(), null, BaseTask.OnRequestFailed, BaseTask.OnFailedErrorCode);
		yield return Toolbox.NetworkManager.Connect(task, null, BaseTask.OnRequestFailed, BaseTask.OnFailedErrorCode);
	}

	private void OnMyPageInfoReceive()
	{
		WinnerRewardInfoCopy = new List<CampaignRewardInfo>(Data.MyPageNotifications.data.CampaignBattleWin.RewardList);
		foreach (MyPageItem item in MenuItems) {
			item.OnMyPageInfoReceive();
		}
		if (CurrentIndex < 0) {
			UIManager.ChangeViewSceneParam param = UIManager.GetInstance().CurrentViewSceneParam;
			ShowItem(param != null ? param.MyPageMenuIndex : 0);
		}
		SubBanner.CreateBanner();
		StartCoroutine(BannerListWrap.LoadBanner());
		StartCoroutine(ShopCrystalApeal.Initialize(Data.MyPage.data.ServerUnixTime));
		IsSetupComplete = true;
		UIManager.GetInstance().OnReadyViewScene();
	}

	/// <summary>Opens the arena tab's competition screen once the home screen is set up.</summary>
	public void GoToCompetition()
	{
		StartCoroutine(ShowItemWhenSetup(MenuIndex.Arena, item => ((MyPageItemArena)item).OpenCompetition()));
	}

	/// <summary>Opens the rank match page of the battle menu once the home screen is set up.</summary>
	public void GotoRankMactch()
	{
		StartCoroutine(ShowItemWhenSetup(MenuIndex.Battle, item => ((MyPageItemBattle)item).GotoRankMactch()));
	}

	private IEnumerator ShowItemWhenSetup(MenuIndex index, System.Action<MyPageItem> open)
	{
		while (!IsSetupComplete) {
			yield return null;
		}
		ShowItem((int)index);
		open(MenuItems[(int)index]);
	}

	/// <summary>Gets the home screen's data again, e.g. after a purchase.</summary>
	public void RefreshMyPageInfo()
	{
		StartCoroutine(LoadMyPageInfo());
	}
}
