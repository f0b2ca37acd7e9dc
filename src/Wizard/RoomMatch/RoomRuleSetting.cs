using System;

namespace Wizard.RoomMatch
{
	/// <summary>The rule of a room about to be made, as the rule select dialog edits it; OnDecide runs when it is decided.</summary>
	public class RoomRuleSetting
	{
		public BattleParameter BattleParameterInstance = new BattleParameter(NetworkDefine.ServerBattleType.Room, Format.Rotation, TwoPickFormat.None, RoomConnectController.BattleRule.Bo1);

		public bool EnableFriendWatch;

		public bool EnableGuildWatch;

		public Action OnDecide;
	}
}
