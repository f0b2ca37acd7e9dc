using Cute;

namespace Wizard.RoomMatch
{
	/// <summary>Closes the owner's room on the server once the room server has released it.</summary>
	public class OpenRoomBattleCloseRoomTask : NetworkTask
	{
		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.OpenRoomBattleCloseRoom]; }
		}

		public OpenRoomBattleCloseRoomTask(RoomConnectController room)
		{
			Params = new RoomParam { room_id = room.RoomID };
		}

		public class RoomParam : BaseParam
		{
			public string room_id;
		}
	}
}
