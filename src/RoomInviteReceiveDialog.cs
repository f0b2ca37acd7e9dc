using UnityEngine;

/// <summary>The dialog of the room invites received: one row a room.</summary>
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
		}
	}
}
