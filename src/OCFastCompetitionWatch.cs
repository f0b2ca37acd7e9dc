using UnityEngine;
using Wizard;
using Wizard.RoomMatch;

/// <summary>
/// The offline (fast) competition's watch screen, opened from the home screen's room menu: the viewer
/// types the competition room's ID and watches its battle (open_room/watch_room_offline), with the
/// comment overlay over it and the comment socket open.
/// </summary>
public class OCFastCompetitionWatch : UIBase
{
	/// <summary>Starts watching the room whose ID was typed.</summary>
	[SerializeField]
	private UIButton _watchButton;

	private IDInput _roomInput;

	public override void onFirstStart()
	{
		UIManager.GetInstance().CreateTopBar(gameObject, Data.SystemText.Get("RoomBattle_0001"), UIManager.ViewScene.MyPage);
		IsShowFooterMenu = false;
		_roomInput = IDInput.Create(gameObject);
		_roomInput.InitInputID(5);
		EventDelegate.Set(_watchButton.onClick, OnClickWatch);
		base.onFirstStart();
	}

	protected override void onOpen()
	{
		base.onOpen();
		UIManager.GetInstance().OnReadyViewScene();
	}

	/// <summary>The room is entered as a watcher of a competition battle, on which comments may be shown.</summary>
	private void OnClickWatch()
	{
		// No room is asked for before an ID is typed.
		if (string.IsNullOrEmpty(_roomInput.InputID)) {
			return;
		}
		GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
		OCFastCompetitionManager manager = OCFastCompetitionManager.GetInstance();
		manager.IsWatchBattle = true;
		manager.CanTalkOnScreen = true;
		manager.OCFastWatchType = OCFastWatchType.NORMAL;
		RoomConnectController.InitializeParameter param = new RoomConnectController.InitializeParameter(RoomConnectController.PositionMode.VISITOR,
			new BattleParameter(NetworkDefine.ServerBattleType.Free, Format.Max, TwoPickFormat.None, RoomConnectController.BattleRule.None, false), _roomInput.InputID);
		UIManager.GetInstance().StartCoroutine(MyPageItemBattle.JoinRoomSub(param, false, OnWatchFailed, () => OCBattleDanmakuSocketManager.GetInstance().Connect()));
	}

	private void OnWatchFailed(bool isInvite, RoomConnectController room)
	{
		OCFastCompetitionManager manager = OCFastCompetitionManager.GetInstance();
		manager.IsWatchBattle = false;
		manager.CanTalkOnScreen = false;
	}
}
