using Cute;

namespace Wizard.RoomMatch
{
	/// <summary>Tells the server that the player does not go back to the room battle, so its recovery data is dropped.</summary>
	public class RoomAbortRecoveryTask : BaseTask
	{
		public RoomAbortRecoveryTask()
		{
			type = ApiType.Type.OpenRoomBattleAbortRecovery;
		}
	}
}
