/*
 * Accumulates the story a player picks step by step (section, section character, chapter with its
 * character and sub-chapter, scenario part and options) and exposes section and chapter details
 * through pass-through properties. Id-based setters look up master data and delegate to the object
 * overloads. The clear methods cascade downward: clearing the section also clears the section
 * character, and that clears all chapter-level state, so returning to an earlier selection scene
 * drops every later choice. Most pass-through properties dereference SectionData or ChapterData
 * directly and throw until the matching setter has run; the ones using ?. return null instead.
 */
namespace Wizard.Story
{
    /// <summary>ストーリーシーンの遷移前に選択されたストーリーの情報</summary>
    public class SelectedStoryInfo
    {
        public StoryType StoryType { get; }

        public StorySectionData SectionData { get; private set; }
        public ClassCharacterMasterData SectionCharaData { get; private set; }

        public ClassCharacterMasterData ChapterCharaData { get; private set; }

        public StoryChapterData ChapterData { get; private set; }

        /// <summary>
        /// Passed to ChapterData when computing StartStoryIds and FinishStoryId; a null value is
        /// passed through as is.
        /// </summary>
        public int? SubChapterId { get; private set; }
        public ScenarioPart Part { get; private set; }
        public ScenarioOption Option { get; private set; }
        /// <summary>
        /// Unlike the other members this has a public setter, and only
        /// ClearInfoForChapterSelectionScene resets it to null.
        /// </summary>
        public ScenarioTemporaryVoice.DownloadInfo TemporaryVoiceDownloadInfo { get; set; }

        /// <summary>
        /// Set together with ReplayChapterIndex by SetOtherInfo; ReleasedChapterNum is null only
        /// before that call or after a chapter clear.
        /// </summary>
        public int? ReleasedChapterNum { get; private set; }
        public int? ReplayChapterIndex { get; private set; }

        public int StoryId => ChapterData.StoryId;
        public int SectionId => SectionData.Id;
        public int? SectionCharaId => SectionCharaData?.chara_id;
        public int? SectionClassId => SectionCharaData?.class_id;
        public int? ChapterCharaId => ChapterCharaData?.chara_id;
        public int? ChapterClassId => ChapterCharaData?.class_id;
        public int ChapterId => ChapterData.ChapterId;
        public UIManager.ViewScene ChapterSelectionView => SectionData.ChapterSelectionView;
        public bool IsTutorialCategory => SectionData.IsTutorialCategory;
        public bool IsTutorial => SectionData.IsTutorial;
        public bool IsTutorialReplay => SectionData.IsTutorialReplay;
        /// <summary>
        /// Uses ?. so it yields null when no chapter is set, whereas ChapterId above throws in that
        /// case.
        /// </summary>
        public int? NextChapterId => ChapterData?.NextChapterId;
        public StoryChapterData.ChapterClearStatus ClearStatus => ChapterData.ClearStatus;
        public StoryChapterData.StoryReward[] Rewards => ChapterData.Rewards;
        public string LastChapterClearTextId => ChapterData?.LastChapterClearTextId;
        public bool ExistsSecondHalfStory => ChapterData.ExistsSecondHalfStory;
        public bool ExistsBattle => ChapterData.ExistsBattle;
        public bool IsSkipBattle => ChapterData.IsSkipBattle;
        public bool IsDoBattle => ChapterData.IsDoBattle;
        public bool IsFixedDeck => ChapterData.IsFixedDeck;
        public bool IsClassTutorial => ChapterData.IsClassTutorial;

        /// <summary>
        /// Both are false when Part is ScenarioPart.None, which the chapter clear restores.
        /// </summary>
        public bool IsFirstHalf => Part == ScenarioPart.FirstHalf;
        public bool IsSecondHalf => Part == ScenarioPart.SecondHalf;
        public bool IsPlayVoice => Option.IsPlayVoice;

        /// <summary>会話シーン一区切り目の開始ストーリーID</summary>
        public int[] StartStoryIds => ChapterData.GetStartStoryIds(SubChapterId);
        /// <summary>この区切りの終了ストーリーID</summary>
        public int FinishStoryId => ChapterData.GetFinishStoryId(SubChapterId);

        public int[] AllSubStoryIds => ChapterData.AllSubStoryIds;

        public SelectedStoryInfo(StoryType type)
        {
            StoryType = type;
            // Option starts non-null so IsPlayVoice can be read before any chapter is chosen.
            Option = new ScenarioOption();
        }

        public void ClearInfoForSectionSelectionScene()
        {
            // When no section is set, nothing below it is cleared either, even if a leader or
            // chapter was chosen.
            if (SectionData != null)
            {
                SectionData = null;
                ClearInfoForLeaderSelectionScene();
            }
        }
        public void ClearInfoForLeaderSelectionScene()
        {
            SectionCharaData = null;
            ClearInfoForChapterSelectionScene();
        }
        public void ClearInfoForChapterSelectionScene()
        {
            // Chapter-level state, including the chapter character, is reset only when a chapter
            // is set; Option gets a fresh instance rather than null.
            if (ChapterData != null)
            {
                ChapterCharaData = null;
                ChapterData = null;
                SubChapterId = null;
                Part = ScenarioPart.None;
                Option = new ScenarioOption();
                TemporaryVoiceDownloadInfo = null;
                ReleasedChapterNum = null;
                ReplayChapterIndex = null;
            }
        }
        public void SetSection(int sectionId)
        {
            var sectionData = Data.StorySection.GetSectionData(sectionId);
            SetSection(sectionData);
        }
        public void SetSection(StorySectionData sectionData)
        {
            SectionData = sectionData;
        }
        public void SetSectionChara(int? charaId)
        {
            // A null charaId stores null, which deselects the character.
            var charaData = charaId != null ? GameMgr.GetIns().GetDataMgr().GetCharaPrmByCharaId(charaId.Value) : null;
            SetSectionChara(charaData);
        }
        public void SetSectionChara(ClassCharacterMasterData charaData)
        {
            SectionCharaData = charaData;
        }
        public void SetChapterChara(int? charaId)
        {
            var charaData = charaId != null ? GameMgr.GetIns().GetDataMgr().GetCharaPrmByCharaId(charaId.Value) : null;
            SetChapterChara(charaData);
        }
        public void SetChapterChara(ClassCharacterMasterData charaData)
        {
            ChapterCharaData = charaData;
        }
        public void SetChapter(int chapterId, int? subChapterId)
        {
            var chapterData = Data.StoryInfo.FindChapterData(chapterId);
            SetChapter(chapterData, subChapterId);
        }
        public void SetChapter(StoryChapterData chapterData, int? subChapterId)
        {
            ChapterData = chapterData;
            SubChapterId = subChapterId;

            // Also publishes the chapter id to AreaSelectUI's static field; a null chapterData
            // throws here after ChapterData and SubChapterId were already assigned.
            AreaSelectUI.selectChapterId = chapterData.ChapterId;
        }
        public void SetPart(ScenarioPart part)
        {
            Part = part;
        }
        public void SetOtherInfo(int releasedChapterNum, int? replayChapterIndex)
        {
            ReleasedChapterNum = releasedChapterNum;
            ReplayChapterIndex = replayChapterIndex;
        }
    }
}
