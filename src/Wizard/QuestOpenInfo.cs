/*
 * Holds the quest panel's open state, filled from JSON by SetOpenInfo. SetIsDisplayBadge can
 * refresh the badge flag on its own, leaving the other values as they were.
 */
using LitJson;
using System;

namespace Wizard {
	/// <summary>
	/// クエストオープン情報のクラス
	/// </summary>
	public class QuestOpenInfo {
        /// <summary> 開催のクエストが存在するかどうか </summary>
        public bool IsOpen { get; private set; }

        /// <summary>バッジ表示</summary>
        public bool IsDisplayBadge { get; private set; }

        /// <summary>帯のテキスト</summary>
        public string QuestPanelBandText { get; private set; }

        /// <summary>
        /// 有効期限
        /// </summary>
        public DateTime EndTime { get; private set; }

        /// <summary>
        /// クエストオープン情報のセット
        /// </summary>
        /// <param name="jsonData">json</param>
        public void SetOpenInfo(JsonData jsonData) {
            IsOpen = jsonData["is_open"].ToBoolean();
            // The panel band text comes from the name key.
            QuestPanelBandText = jsonData["name"].ToString();
            IsDisplayBadge = jsonData["is_display_badge"].ToBoolean();
            // An empty end_time leaves EndTime as it was, which on a new object is
            // DateTime.MinValue. A non-empty value goes through DateTime.Parse, which uses the
            // current culture and throws on text it cannot parse.
            if (!string.IsNullOrEmpty(jsonData["end_time"].ToString())) { 
                EndTime = DateTime.Parse(jsonData["end_time"].ToString());
            }
        }

        /// <summary>
        /// バッジ表示のセット
        /// </summary>
        /// <param name="jsonData">json</param>
        public void SetIsDisplayBadge(JsonData jsonData) {
            IsDisplayBadge = jsonData["is_display_badge"].ToBoolean();
        }
    }
}
