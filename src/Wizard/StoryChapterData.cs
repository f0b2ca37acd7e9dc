using System.Collections.Generic;
using System.Linq;
using LitJson;

namespace Wizard
{
	/// <summary>
	/// ストーリーの章データ.
	/// One chapter of a story section as the story info API sends it: its stories, its battle
	/// settings (one per playable leader) and the player's progress.
	/// </summary>
	public class StoryChapterData
	{
		/// <summary>The sub-chapter id meaning the whole chapter ("read all"); real sub-chapters count from 1.</summary>
		public const int SUB_CHAPTER_ALL = 0;

		public enum ChapterClearStatus
		{
			NotCleared,
			Cleared,
			AlreadyRead,
		}

		public class StoryReward
		{
			public int RewardType { get; }
			public int RewardId { get; }
			public int Num { get; }

			public StoryReward(int rewardType, int rewardId, int num)
			{
				RewardType = rewardType;
				RewardId = rewardId;
				Num = num;
			}
		}

		public class SubChapterData
		{
			public int SubChapterId { get; }
			public int StoryId { get; }
			/// <summary>Button texture path, set by the sub-chapter dialog once loaded.</summary>
			public string BtnLoadPath { get; set; }

			public SubChapterData(int subChapterId, int storyId)
			{
				SubChapterId = subChapterId;
				StoryId = storyId;
			}
		}

		public int ChapterId { get; }
		public int StoryId { get; }
		public int FinishStoryId { get; }
		public int NextChapterId { get; }
		public int ChapterButtonBgId { get; }
		public string ChapterEffectPath { get; }
		public int EnemyAiId { get; }
		public ChapterClearStatus ClearStatus { get; }
		public bool IsReleased { get; }
		public bool IsLocked { get; }
		public string UnlockConditionText { get; }
		public bool ExistsBattle { get; }
		public bool IsSkipBattle { get; }
		public bool IsEnableBattleSkip { get; }
		public bool IsFixedDeck { get; }
		public bool IsClassTutorial { get; }
		public bool ExistsSecondHalfStory { get; }
		public bool ExistsStoryMovie { get; }
		public bool IsDisplayMapIcon { get; }
		public bool IsEnableDragMapBG { get; }
		public int TutorialStep { get; }
		public string LastChapterClearTextId { get; }
		public StoryReward[] Rewards { get; }
		public List<BattleSettingData> BattleSettingDatas { get; }
		public List<SubChapterData> SubChapterDatas { get; }

		/// <summary>Set by the chapter selection when the enemy deck holds a card under maintenance.</summary>
		public bool IsMaintenanceChapter { get; set; }

		/// <summary>Base path of the "read all" button textures, set by the sub-chapter dialog.</summary>
		public string AllReadButtonPath { get; set; }

		public bool IsCleared => ClearStatus == ChapterClearStatus.Cleared;
		public bool IsPlayedChapter => ClearStatus != ChapterClearStatus.NotCleared;
		public bool IsDoBattle => ExistsBattle && !IsSkipBattle;
		public bool ExistsSubChapter => SubChapterDatas.Count > 0;
		public List<int> AvailableDeckClassList => BattleSettingDatas.Select(x => x.DeckClassId).Distinct().ToList();
		/// <summary>Two leaders of the same class: the leader is then chosen in the summary dialog.</summary>
		public bool IsDuplicateDeckClass => BattleSettingDatas.GroupBy(x => x.DeckClassId).Any(x => x.Count() > 1);
		public int[] AllSubStoryIds => SubChapterDatas.Select(x => x.StoryId).ToArray();

		public StoryChapterData(JsonData json)
		{
			ChapterId = json["chapter_id"].ToInt();
			StoryId = json["story_id"].ToInt();
			FinishStoryId = Read(json, "finish_story_id", StoryId);
			NextChapterId = Read(json, "next_chapter_id", 0);
			ChapterButtonBgId = Read(json, "chapter_button_bg_id", 0);
			ChapterEffectPath = Read(json, "chapter_effect_path", "");
			EnemyAiId = Read(json, "enemy_ai_id", 0);
			ClearStatus = (ChapterClearStatus)Read(json, "clear_status", 0);
			IsReleased = Read(json, "is_released", true);
			IsLocked = Read(json, "is_locked", false);
			UnlockConditionText = Read(json, "unlock_condition_text", "");
			ExistsBattle = Read(json, "exists_battle", false);
			IsSkipBattle = Read(json, "is_skip_battle", false);
			IsEnableBattleSkip = Read(json, "is_enable_battle_skip", false);
			IsFixedDeck = Read(json, "is_fixed_deck", false);
			IsClassTutorial = Read(json, "is_class_tutorial", false);
			ExistsSecondHalfStory = Read(json, "exists_second_half_story", false);
			ExistsStoryMovie = Read(json, "exists_story_movie", false);
			IsDisplayMapIcon = Read(json, "is_display_map_icon", true);
			IsEnableDragMapBG = Read(json, "is_enable_drag_map_bg", false);
			TutorialStep = Read(json, "tutorial_step", 0);
			LastChapterClearTextId = Read(json, "last_chapter_clear_text_id", (string)null);
			Rewards = List(json, "rewards").Select(x => new StoryReward(x["reward_type"].ToInt(), x["reward_id"].ToInt(), x["num"].ToInt())).ToArray();
			BattleSettingDatas = List(json, "battle_settings").Select(x => new BattleSettingData(x)).ToList();
			SubChapterDatas = List(json, "sub_chapters").Select(x => new SubChapterData(x["sub_chapter_id"].ToInt(), x["story_id"].ToInt())).ToList();
		}

		/// <summary>
		/// A tutorial chapter from the tutorial area master, no battle settings: cleared once the
		/// tutorial reached its step, released once it reached the step of the chapter before.
		/// </summary>
		public StoryChapterData(TutorialAreaSelectData data)
		{
			int userStep = Data.Load.data._userTutorial.tutorial_step;
			TutorialAreaSelectData before = Data.Master.TutorialAreaSelectList.Find(x => x.chapter_id == data.chapter_id - 1);
			ChapterId = data.chapter_id;
			StoryId = data.story_id;
			FinishStoryId = data.story_id;
			NextChapterId = data.chapter_id + 1;
			ExistsBattle = data.exists_battle;
			TutorialStep = data.tutorial_step;
			EnemyAiId = data.enemy_ai_id;
			ClearStatus = data.tutorial_step <= userStep ? ChapterClearStatus.Cleared : ChapterClearStatus.NotCleared;
			IsReleased = before == null || before.tutorial_step <= userStep;
			IsDisplayMapIcon = true;
			ChapterEffectPath = "";
			UnlockConditionText = "";
			Rewards = new StoryReward[0];
			BattleSettingDatas = new List<BattleSettingData>();
			SubChapterDatas = new List<SubChapterData>();
		}

		public BattleSettingData FindBattleSettingDataByDeckClassId(int deckClassId)
		{
			return BattleSettingDatas.Find(x => x.DeckClassId == deckClassId);
		}

		public BattleSettingData FindBattleSettingDataByDeckSkinId(int deckSkinId)
		{
			return BattleSettingDatas.Find(x => x.DeckSkinId == deckSkinId);
		}

		public BattleSettingData FindBattleSettingDataByPlayerCharaId(int playerCharaId)
		{
			return BattleSettingDatas.Find(x => x.PlayerCharaId == playerCharaId);
		}

		/// <summary>The first story of the part played: the chapter's, one sub-chapter's, or every sub-chapter's for "read all".</summary>
		public int[] GetStartStoryIds(int? subChapterId)
		{
			if (!subChapterId.HasValue)
			{
				return new[] { StoryId };
			}
			if (subChapterId.Value == SUB_CHAPTER_ALL)
			{
				return AllSubStoryIds;
			}
			return new[] { SubChapterDatas.Find(x => x.SubChapterId == subChapterId.Value).StoryId };
		}

		public int GetFinishStoryId(int? subChapterId)
		{
			if (!subChapterId.HasValue)
			{
				return FinishStoryId;
			}
			return GetStartStoryIds(subChapterId).Last();
		}

		static IEnumerable<JsonData> List(JsonData json, string key)
		{
			if (!json.ContainsKey(key) || json[key] == null || !json[key].IsArray)
			{
				yield break;
			}
			for (int i = 0; i < json[key].Count; i++)
			{
				yield return json[key][i];
			}
		}

		static int Read(JsonData json, string key, int defaultValue)
		{
			return json.ContainsKey(key) && json[key] != null ? json[key].ToInt() : defaultValue;
		}

		static bool Read(JsonData json, string key, bool defaultValue)
		{
			return json.ContainsKey(key) && json[key] != null ? json[key].ToBoolean() : defaultValue;
		}

		static string Read(JsonData json, string key, string defaultValue)
		{
			return json.ContainsKey(key) && json[key] != null ? json[key].ToString() : defaultValue;
		}
	}
}
