using System;
using Cute;

namespace Wizard.RoomMatch
{
	/// <summary>The controller of a player who plays in the room (owner or guest).</summary>
	public class PlayerControllerForOwn : PlayerController
	{
		public PlayerControllerForOwn(RoomConnectController room) : base(room)
		{
		}

		/// <summary>The room this player is in.</summary>
		public RoomConnectController Target {
			get { return _room; }
		}

		/// <summary>True while a message to the room server waits to be sent.</summary>
		public bool IsEmitting {
			get { return _room.NetworkAgent.StockEmitCount > 0; }
		}

		/// <summary>The recovered room becomes the room the room screens work on.</summary>
		public void RecoverRoomSuccess(OpenRoomBattleGetRecoveryParamTask task)
		{
			RoomBase.ConnectController = _room;
		}

		/// <summary>Sends task to the game server, then calls onSuccess once it succeeded.</summary>
		public void ConnectAPI(NetworkTask task, Action onSuccess)
		{
			UIManager.GetInstance().StartCoroutine(Toolbox.NetworkManager.Connect(task, result => onSuccess.Call(), null, null, true, false, true, true));
		}
	}
}
