/*
 * Reads one battle setup from JSON into read-only properties, all set once in the constructor.
 */
using LitJson;

namespace Wizard
{
	/// <summary>One way to fight a chapter's battle: the player's leader and deck class, and the enemy's.</summary>
	public class BattleSettingData
	{
		public int DeckClassId { get; }
		public int DeckSkinId { get; }
		public int PlayerCharaId { get; }
		public string PlayerEmotionId { get; }
		public int EnemyCharaId { get; }
		public int EnemyClassId { get; }
		public string EnemyEmotionId { get; }
		public int EnemyAiId { get; }
		public int FieldId { get; }
		public string BgmId { get; }

		public BattleSettingData(JsonData json)
		{
			// The ToInt reads need their keys present; only the emotion, field and BGM entries are
			// optional.
			DeckClassId = json["deck_class_id"].ToInt();
			DeckSkinId = json["deck_skin_id"].ToInt();
			PlayerCharaId = json["player_chara_id"].ToInt();
			// A missing emotion id, here and for the enemy, becomes an empty string.
			PlayerEmotionId = json.ContainsKey("player_emotion_id") ? json["player_emotion_id"].ToString() : "";
			EnemyCharaId = json["enemy_chara_id"].ToInt();
			EnemyClassId = json["enemy_class_id"].ToInt();
			EnemyEmotionId = json.ContainsKey("enemy_emotion_id") ? json["enemy_emotion_id"].ToString() : "";
			EnemyAiId = json["enemy_ai_id"].ToInt();
			// A missing field id gives 0, and a missing bgm_id gives the text NONE rather than an
			// empty string.
			FieldId = json.ContainsKey("field_id") ? json["field_id"].ToInt() : 0;
			BgmId = json.ContainsKey("bgm_id") ? json["bgm_id"].ToString() : "NONE";
		}
	}
}
