namespace Wizard.RoomMatch
{
	/// <summary>The controller of a player who watches the room's battle.</summary>
	public class PlayerControllerForWatching : PlayerController
	{
		public PlayerControllerForWatching(RoomConnectController room) : base(room)
		{
		}
	}
}
