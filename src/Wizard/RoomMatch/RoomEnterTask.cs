using Cute;

namespace Wizard.RoomMatch
{
	/// <summary>Makes a room (owner), enters one by its ID (challenger, guest) or watches one (visitor; an offline competition's room by its own path).</summary>
	public class RoomEnterTask : NetworkTask
	{
		private ApiType.Type _api = ApiType.Type.OpenRoomBattleEnterRoom;

		public override string Url {
			get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[_api]; }
		}

		public void SetParameter(RoomConnectController.InitializeParameter param, string password)
		{
			switch (param.Position) {
			case RoomConnectController.PositionMode.OWNER:
				_api = ApiType.Type.OpenRoomBattleCreateRoom;
				break;
			case RoomConnectController.PositionMode.VISITOR:
				// An offline competition's battle is watched through its own path.
				_api = OCFastCompetitionManager.GetInstance().IsWatchBattle ? ApiType.Type.OCFastCompetitionWatchRoom : ApiType.Type.OpenRoomBattleWatch;
				break;
			}
			BattleParameter battle = param.BattleParameterInstance;
			Params = new RoomEnterParam {
				room_id = param.RoomID,
				password = password,
				battle_type = (int)battle.BattleType,
				deck_format = (int)battle.DeckFormat,
				two_pick_format = (int)battle.TwoPickFormat,
				battle_rule = (int)battle.Rule,
				is_permit_friend_watch = param.IsPermitFriendWatch ? 1 : 0,
				is_permit_guild_watch = param.IsPermitGuildWatch ? 1 : 0,
			};
		}

		public class RoomEnterParam : BaseParam
		{
			public string room_id;
			public string password;
			public int battle_type;
			public int deck_format;
			public int two_pick_format;
			public int battle_rule;
			public int is_permit_friend_watch;
			public int is_permit_guild_watch;
		}
	}
}
