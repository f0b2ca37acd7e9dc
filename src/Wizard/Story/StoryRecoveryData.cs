/*
 * Holds the story position needed to resume a story and converts it to and from LitJson JsonData.
 * It can be built from a SelectedStoryInfo or from JsonData, and ToJsonData writes each property
 * under a fixed key. Empty nullable ids are written as -1 and read back as null. The two
 * conversions therefore round-trip as long as no real id equals -1.
 */
using System;
using LitJson;

namespace Wizard.Story
{
	/// <summary>
	/// ストーリー回収後に再開するために必要なデータ。
	/// </summary>
	public class StoryRecoveryData
	{
		// JsonData に格納するときのキー定義。
		private static readonly string STORY_TYPE_KEY = "story_type";
		/// <summary>
		/// Reading and writing index JsonData with these same keys, so a renamed key no longer
		/// matches data written under the old name.
		/// </summary>
		private static readonly string SECTION_ID_KEY = "story_section_id";
		private static readonly string SECTION_CHARA_ID_KEY = "story_section_chara_id";
		private static readonly string CHAPTER_CHARA_ID_KEY = "story_chapter_chara_id";
		private static readonly string CHAPTER_ID_KEY = "story_chapter_id";
		private static readonly string SUBCHAPTER_ID_KEY = "story_subchapter_id";
		private static readonly string IS_PLAY_VOICE_KEY = "story_is_play_voice";
		private static readonly string RELEASED_CHAPTER_NUM_KEY = "story_released_chapter_num";
		private static readonly string REPLAY_CHAPTER_INDEX_KEY = "story_replay_chapter_index";

		// 初期値が0とかだとわからなくなってしまうので初期値用の値を定義しておく。
		private static readonly int SECTION_CHARA_NONE = -1;
		/// <summary>
		/// A stored -1 always reads back as null, so -1 cannot stand for a real sub-chapter id or
		/// replay index.
		/// </summary>
		private static readonly int SUBCHAPTER_NONE = -1;
		private static readonly int REPLAY_CHAPTER_NONE = -1;

		/// <summary>
		/// ストーリーの種類。
		/// </summary>
		public StoryType StoryType { get; }

		/// <summary>
		/// セクションID。
		/// </summary>
		public int SectionId { get; }

		/// <summary>
		/// セクションキャラの種類。セクションキャラセクション以外では null。
		/// </summary>
		public int? SectionCharaId { get; }

		/// <summary>
		/// チャプターキャラの種類。
		/// </summary>
		public int ChapterCharaId { get; }

		/// <summary>
		/// チャプター番号。
		/// </summary>
		public int ChapterId { get; }

		/// <summary>
		/// サブチャプター番号。全部読むを選んだ場合は null。
		/// </summary>
		public int? SubChapterId { get; }

		/// <summary>
		/// ボイスを再生するかどうか。
		/// </summary>
		public bool IsPlayVoice { get; }

		/// <summary>
		/// リリースフラグ開放済みチャプター数（レガシー）。
		/// </summary>
		public int ReleasedChapterNum { get; }

		/// <summary>
		/// 再出題するチャプターのリスト内インデックス。
		/// 再出題しない場合は null。
		/// </summary>
		public int? ReplayChapterIndex { get; }

		/// <summary>
		/// Json から生成する。
		/// </summary>
		/// <param name="jsonData">Json データ</param>
		public StoryRecoveryData(JsonData jsonData)
		{
			// The story type is written as its enum name and parsed back by name, and Enum.Parse
			// throws ArgumentException if the string is not a StoryType member. Every key is read
			// with no presence check.
			StoryType = (StoryType)Enum.Parse(typeof(StoryType), jsonData[STORY_TYPE_KEY].ToString());
			SectionId = jsonData[SECTION_ID_KEY].ToInt();
			// For example, a stored -1 gives null and a stored 5 gives 5.
			SectionCharaId = GetNullableValue(jsonData[SECTION_CHARA_ID_KEY].ToInt(), SECTION_CHARA_NONE);
			ChapterCharaId = jsonData[CHAPTER_CHARA_ID_KEY].ToInt();
			ChapterId = jsonData[CHAPTER_ID_KEY].ToInt();
			SubChapterId = GetNullableValue(jsonData[SUBCHAPTER_ID_KEY].ToInt(), SUBCHAPTER_NONE);
			IsPlayVoice = jsonData[IS_PLAY_VOICE_KEY].ToBoolean();
			ReleasedChapterNum = jsonData[RELEASED_CHAPTER_NUM_KEY].ToInt();
			ReplayChapterIndex = GetNullableValue(jsonData[REPLAY_CHAPTER_INDEX_KEY].ToInt(), REPLAY_CHAPTER_NONE);
		}

		/// <summary>
		/// ストーリーシーン用のクラスから生成する。
		/// ストーリーシーン用のシーンとデータの変換に利用される。
		/// </summary>
		/// <param name="data"></param>
		public StoryRecoveryData(SelectedStoryInfo data)
		{
			StoryType = data.StoryType;
			SectionId = data.SectionId;
			SectionCharaId = data.SectionCharaId;
			// ChapterCharaId and ReleasedChapterNum are non-nullable here, so the source must have
			// values for both; .Value throws InvalidOperationException on an empty nullable.
			ChapterCharaId = data.ChapterCharaId.Value;
			ChapterId = data.ChapterId;
			SubChapterId = data.SubChapterId;
			IsPlayVoice = data.IsPlayVoice;
			ReleasedChapterNum = data.ReleasedChapterNum.Value;
			ReplayChapterIndex = data.ReplayChapterIndex;
		}

		/// <summary>
		/// JsonData に変換する。ストーリー回収フローでストーリー情報を書きだすために利用される。
		/// </summary>
		/// <returns>Json データ</returns>
		public JsonData ToJsonData()
		{
			var jsonData = new JsonData();
			jsonData[STORY_TYPE_KEY] = StoryType.ToString();
			jsonData[SECTION_ID_KEY] = SectionId;
			// Empty nullables are written as their -1 markers; for example, a null SubChapterId,
			// meaning read all, becomes -1.
			jsonData[SECTION_CHARA_ID_KEY] = SectionCharaId.HasValue ? SectionCharaId.Value : SECTION_CHARA_NONE;
			jsonData[CHAPTER_CHARA_ID_KEY] = ChapterCharaId;
			jsonData[CHAPTER_ID_KEY] = ChapterId;
			jsonData[SUBCHAPTER_ID_KEY] = SubChapterId.HasValue ? SubChapterId.Value : SUBCHAPTER_NONE;
			jsonData[IS_PLAY_VOICE_KEY] = IsPlayVoice;
			jsonData[RELEASED_CHAPTER_NUM_KEY] = ReleasedChapterNum;
			jsonData[REPLAY_CHAPTER_INDEX_KEY] = ReplayChapterIndex.HasValue ? ReplayChapterIndex.Value : REPLAY_CHAPTER_NONE;
			return jsonData;
		}

		/// <summary>
		/// 「値が無い場合は特定の値を入れる」する場合に Nullable に変換する。
		/// </summary>
		/// <param name="jsonValue">変換元の値</param>
		/// <param name="invalidValue">値が無い場合に入っている特定の値</param>
		/// <returns>return null if jsonValue == invalidValue</returns>
		private static int? GetNullableValue( int jsonValue, int invalidValue )
		{
			// The cast to int? lets both branches of the conditional share one type.
			return jsonValue == invalidValue ? null : (int?)jsonValue;
		}
	}
}
