using Cute;
using LitJson;

namespace Wizard
{
	/// <summary>
	/// Gets the room invites the player received: the home screen's invite list gets their rooms,
	/// and the received count follows them.
	/// </summary>
	public class InviteGetListTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.InviteGetList]; }
		}

		public void SetParameter()
		{
		}

		protected override int Parse()
		{
			int result = base.Parse();

			if (result != (int)Manager.Result.OK) {
				return result;
			}

			JsonData list = ResponseData["data"]["invitation_list"];
			MyPageMenu.Instance.RoomInviteClear();
			for (int i = 0; i < list.Count; i++) {
				MyPageMenu.Instance.RoomInviteList.Add(list[i]["room_id"].ToString());
			}
			Data.Load.data._receiveInviteCount = list.Count;
			return result;
		}
	}
}
