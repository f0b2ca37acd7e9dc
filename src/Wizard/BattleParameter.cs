/*
 * Holds a room battle's settings and builds them from the server's room JSON, where the two pick
 * format and the open deck flag may be missing.
 */
using LitJson;
using Wizard.RoomMatch;

namespace Wizard
{
	/// <summary>A room battle's settings: its kind, deck format, two pick format and rule.</summary>
	public class BattleParameter
	{
		public NetworkDefine.ServerBattleType BattleType { get; set; }
		public Format DeckFormat { get; set; }
		public TwoPickFormat TwoPickFormat { get; set; }
		public RoomConnectController.BattleRule Rule { get; set; }
		public bool IsOpenDeckRoom { get; set; }

		public BattleParameter(NetworkDefine.ServerBattleType battleType, Format deckFormat, TwoPickFormat twoPickFormat, RoomConnectController.BattleRule rule)
		{
			BattleType = battleType;
			DeckFormat = deckFormat;
			TwoPickFormat = twoPickFormat;
			Rule = rule;
		}

		/// <summary>
		/// Chains to the four-argument constructor, then sets the open deck flag, which otherwise
		/// stays false.
		/// </summary>
		public BattleParameter(NetworkDefine.ServerBattleType battleType, Format deckFormat, TwoPickFormat twoPickFormat, RoomConnectController.BattleRule rule, bool isOpenDeckRoom)
			: this(battleType, deckFormat, twoPickFormat, rule)
		{
			IsOpenDeckRoom = isOpenDeckRoom;
		}

		/// <summary>Reads the settings from the server's room data.</summary>
		public static BattleParameter JsonToBattleParameter(JsonData data)
		{
			// The battle_type, deck_format and battle_rule keys must be present; a missing
			// two_pick_format becomes TwoPickFormat.None.
			var parameter = new BattleParameter(
				(NetworkDefine.ServerBattleType)data["battle_type"].ToInt(),
				(Format)data["deck_format"].ToInt(),
				data.Keys.Contains("two_pick_format") ? (TwoPickFormat)data["two_pick_format"].ToInt() : TwoPickFormat.None,
				(RoomConnectController.BattleRule)data["battle_rule"].ToInt());
			// Only the value 1 marks an open deck room; a missing key or a value such as 2 gives
			// false.
			parameter.IsOpenDeckRoom = data.Keys.Contains("is_open_deck") && data["is_open_deck"].ToInt() == 1;
			return parameter;
		}
	}
}
