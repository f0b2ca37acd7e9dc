/*
 * Keeps the latest guild notification state. Each call to SetGuildNotification overwrites all four
 * values from a JSON object.
 */
using LitJson;

namespace Wizard {
	/// <summary>
	/// ギルド通知情報のクラス
	/// </summary>
	public class GuildNotification {
        /// <summary>
        /// ギルドID
        /// </summary>
        public int? GuildId { get; private set; }

        /// <summary>
        /// ギルドルームメッセージID
        /// </summary>
		public int? GuildRoomMessageId { get; private set; }

        /// <summary>
        /// 加入申請の通知
        /// </summary>
        public bool IsJoinRequest { get; private set; }

        /// <summary>メンバー招待通知</summary>
        public bool IsInvited { get; private set; }

        /// <summary>ギルド情報セット</summary>
		public void SetGuildNotification(JsonData json) {
            // If the indexer yields null, the ?. operator turns the ID into a null int? instead of
            // calling ToInt. The two boolean flags below have no such guard.
            GuildId = json["guild_id"]?.ToInt();
            GuildRoomMessageId = json["guild_room_message_id"]?.ToInt();
            IsJoinRequest = json["is_join_request"].ToBoolean();
            IsInvited = json["is_invited"].ToBoolean();
        }
    }
}
