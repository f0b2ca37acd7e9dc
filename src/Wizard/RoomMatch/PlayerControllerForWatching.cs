using System.Collections.Generic;

namespace Wizard.RoomMatch
{
	/// <summary>
	/// The controller of a player who watches the room's battle: the room's first watch data
	/// opens the battle scene as a watch battle, whose handler replays it and all that follow.
	/// </summary>
	public class PlayerControllerForWatching : PlayerController
	{
		private const string WATCH_URI = "Watch";

		public PlayerControllerForWatching(RoomConnectController room) : base(room)
		{
			room.NetworkAgent.OnReceivedEvent += OnReceived;
		}

		private void OnReceived(Dictionary<string, object> received)
		{
			// A watch battle still open takes the data through its own handler; one that has ended does not.
			GameMgr game = GameMgr.GetIns();
			NetworkWatchBattleMgr watching = BattleManagerBase.GetIns() as NetworkWatchBattleMgr;
			if (received["uri"].ToString() != WATCH_URI || (game.IsWatchBattle && watching != null && watching.WatchDataHandler != null))
			{
				return;
			}
			game.IsNetworkBattle = true;
			game.IsWatchBattle = true;
			UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Battle);
			((NetworkWatchBattleMgr)BattleManagerBase.GetIns()).WatchDataHandler.OnBattleReceived(received);
		}
	}
}
