/*
 * Parses the recovery reply for a room battle. A reason other than NONE ends parsing early and
 * leaves the room fields unset. With NONE it fills the room ID, owner flag, room-server URL and
 * battle settings, using defaults for keys the reply may omit.
 * RoomConnectController.ConnectRecoveryRoom then reconnects with the parsed RoomID.
 */
using Cute;
using LitJson;

namespace Wizard.RoomMatch
{
	/// <summary>Asks the server for the room battle to recover: the room, the player's place in it and the room server to reconnect to.</summary>
	public class OpenRoomBattleGetRecoveryParamTask : BaseTask
	{
		/// <summary>Why the room cannot be recovered; NONE when it can.</summary>
		public enum REASON_ENUM
		{
			NONE,
			ROOM_NOT_FOUND,
		}

		public OpenRoomBattleGetRecoveryParamTask()
		{
			type = ApiType.Type.OpenRoomBattleGetRecoveryParam;
		}

		public REASON_ENUM ResultReason { get; private set; }
		public string RoomID { get; private set; }
		public string DisplayRoomID { get; private set; }
		public bool IsOwner { get; private set; }
		public string NodeURL { get; private set; }
		public int FirstTurnType { get; private set; }
		public bool CanUseNonPossessionCard { get; private set; }
		public BattleParameter BattleParameterInstance { get; private set; }
		public global::ConventionInfo ConventionInfo { get; private set; }
		public JsonData GatheringInfo { get; private set; }

		protected override int Parse()
		{
			int result = base.Parse();
			if (result != (int)Manager.Result.OK) {
				return result;
			}
			JsonData data = ResponseData["data"];
			// A reply without a reason counts as recoverable; any number but 0 is cast as it
			// stands and stops parsing.
			ResultReason = data.Keys.Contains("reason") ? (REASON_ENUM)data["reason"].ToInt() : REASON_ENUM.NONE;
			if (ResultReason != REASON_ENUM.NONE) {
				return result;
			}
			RoomID = data["room_id"].ToString();
			// Falls back to the internal room ID when no display ID is sent.
			DisplayRoomID = data.Keys.Contains("display_room_id") ? data["display_room_id"].ToString() : RoomID;
			IsOwner = data["is_owner"].ToInt() == 1;
			NodeURL = data["node_url"].ToString();
			// Missing keys default to first turn type 0 and to non-possession cards being off.
			FirstTurnType = data.Keys.Contains("first_turn_type") ? data["first_turn_type"].ToInt() : 0;
			CanUseNonPossessionCard = data.Keys.Contains("can_use_non_possession_card") && data["can_use_non_possession_card"].ToInt() == 1;
			BattleParameterInstance = BattleParameter.JsonToBattleParameter(data);
			// ConventionInfo and GatheringInfo stay null when their keys are absent or hold null.
			if (data.Keys.Contains("convention_info") && data["convention_info"] != null) {
				JsonData convention = data["convention_info"];
				ConventionInfo = new global::ConventionInfo {
					Name = convention.Keys.Contains("name") ? convention["name"].ToString() : "",
					IsSelectableTurn = convention.Keys.Contains("is_selectable_turn") && convention["is_selectable_turn"].ToInt() == 1,
				};
			}
			if (data.Keys.Contains("gathering_info") && data["gathering_info"] != null) {
				GatheringInfo = data["gathering_info"];
			}
			return result;
		}
	}
}
