using Cute;

namespace Wizard.RoomMatch
{
	/// <summary>Takes the guest out of the room on the server once the room server has let it leave.</summary>
	public class OpenRoomBattleLeaveRoomTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.OpenRoomBattleLeaveRoom]; }
		}

		public OpenRoomBattleLeaveRoomTask(RoomConnectController room)
		{
		}

		public void SetParameter(string roomId)
		{
			Params = new OpenRoomBattleCloseRoomTask.RoomParam { room_id = roomId };
		}
	}
}
