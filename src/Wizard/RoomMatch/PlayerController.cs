using System.Collections.Generic;

namespace Wizard.RoomMatch
{
	/// <summary>The player's side of a room on the room server: what it sends there.</summary>
	public class PlayerController
	{
		/// <summary>The room server's events, by the name they are sent under.</summary>
		public enum ROOM_URI
		{
			Leave,
			Release,
		}

		protected readonly RoomConnectController _room;

		public PlayerController(RoomConnectController room)
		{
			_room = room;
		}

		/// <summary>Asks the room server to release the owner's room.</summary>
		public void CloseRoom()
		{
			_room.NetworkAgent.Emit(ROOM_URI.Release.ToString(), new Dictionary<string, object> { { "roomId", _room.RoomID } });
		}

		/// <summary>Asks the room server to let the player leave the room.</summary>
		public void ExitRoom(string roomId)
		{
			_room.NetworkAgent.Emit(ROOM_URI.Leave.ToString(), new Dictionary<string, object> { { "roomId", roomId } });
		}
	}
}
