using UnityEngine;
using Wizard;
using Wizard.RoomMatch;

/// <summary>The dialog of the room invites received: one row a room; a tapped row's room is joined.</summary>
public class RoomInviteReceiveDialog : MonoBehaviour
{
	[SerializeField]
	private GameObject _listRoot;

	public MyPageMenu MyPageClass { get; set; }

	/// <summary>Lists the home screen's waiting room invites.</summary>
	public void SetFriendList()
	{
		foreach (string roomId in MyPageClass.RoomInviteList) {
			GameObject row = new GameObject(roomId);
			row.transform.SetParent(_listRoot.transform, false);
			row.AddComponent<UILabel>().text = roomId;
			string id = roomId;
			row.AddComponent<UIButton>().onClick.Add(new EventDelegate(() => OnClickRoom(id)));
		}
	}

	/// <summary>Joins the invite's room as a challenger, as the battle item joins a typed room, and closes.</summary>
	private void OnClickRoom(string roomId)
	{
		MyPageItemBattle battle = (MyPageItemBattle)MyPageClass.MenuItems[(int)MyPageMenu.MenuIndex.Battle];
		RoomConnectController.InitializeParameter joinParam = new RoomConnectController.InitializeParameter(
			RoomConnectController.PositionMode.CHALLENGER,
			new BattleParameter(NetworkDefine.ServerBattleType.Free, Format.Max, TwoPickFormat.None, RoomConnectController.BattleRule.None, false), roomId);
		battle.StartCoroutine(battle.JoinRoom(joinParam, true));
		Destroy(gameObject);
	}
}
