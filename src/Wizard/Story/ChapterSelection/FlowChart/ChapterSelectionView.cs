/*
 * Scene for choosing a chapter in a normal story. Opening it starts InitCoroutine. That coroutine
 * remembers the chapter played before, refetches story progress and loads the sound, the synopsis,
 * the title panel and the reward panel, polling each frame until all are ready. It then builds the
 * background and the chapter buttons in parallel and prepares either a clear animation or an
 * entrance animation, which OnFinishInit plays. Selecting a chapter sends a Parameter through a
 * linked chain of processing steps that ends by starting the story.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cute;
using UnityEngine;
using Wizard.Story.ChapterSelection.SelectionProcessing.Main;

namespace Wizard.Story.ChapterSelection.FlowChart
{
    /// <summary>
    /// 通常ストーリー用のチャプター選択シーン
    /// </summary>
    public class ChapterSelectionView : UIBase
    {
        #region フィールド

        /// <summary>
        /// Supplies the panel prefabs to the title and reward panels and to every chapter selection
        /// step.
        /// </summary>
        [SerializeField]
        CommonPrefabContainer _commonPrefabContainer;

        /// <summary>
        /// タイトルパネルの親オブジェクト
        /// </summary>
        [SerializeField]
        GameObject _titlePanelRoot;

        /// <summary>
        /// クリア報酬パネルの親オブジェクト
        /// </summary>
        [SerializeField]
        GameObject _chapterRewardPanelRoot;

        /// <summary>
        /// 背景
        /// </summary>
        [SerializeField]
        BackgroundView _backgroundView;

        /// <summary>
        /// チャプターボタン
        /// </summary>
        [SerializeField]
        ChapterObjectView _chapterObjectView;

        /// <summary>
        /// Created in InitCoroutine and disposed in onClose; chapter titles are looked up from it.
        /// </summary>
        ScenarioSummary             _scenarioSummary;               // あらすじ表示用情報

        /// <summary>
        /// クリア報酬パネル表示
        /// </summary>
        AreaSelInfo                 _chapterRewardPanel;

        /// <summary>
        /// Head of the linked step chain; it stays null until InitCoroutine has almost finished.
        /// </summary>
        IProcessing                 _firstChapterSelectionProcessing;   // チャプター選択時の処理群（一つ目）

        /// <summary>
        /// Number of released chapters that count as played; it is compared with the earlier value
        /// to detect a fresh clear.
        /// </summary>
        int _clearedChapterNum;             // クリア済みのチャプター数

        /// <summary>
        /// Non-null only when a chapter was cleared just before this scene opened; it picks which
        /// animation plays.
        /// </summary>
        ClearAnimationInfo          _clearAnimationInfo;                // クリア演出用情報

        #endregion

        #region 定数

        // 上部バーの表示順序
        static readonly int TOP_BAR_SORTING_ORDER = 4;

        #endregion

        #region プロパティ

        /// <summary>
        /// ストーリー選択情報
        /// </summary>
        SelectedStoryInfo SelectedStoryInfo => Data.SelectedStoryInfo;

        #endregion

        #region Unityイベント

        /// <summary>
        /// インスタンス生成後の初回実行
        /// </summary>
        public override void onFirstStart()
        {
            // 上部バーを生成
            CreateTopBar();

            // 下部バーは非表示
            IsShowFooterMenu = false;

            // The top bar is created before the base start runs.
            base.onFirstStart();
        }

        /// <summary>
        /// UI表示
        /// </summary>
        protected override void onOpen()
        {
            // OnFinishInit runs when the coroutine ends, after the base open has already returned.
            StartCoroutine(InitCoroutine(OnFinishInit));
            
            base.onOpen();
        }
        
        protected override void onClose()
        {
            // Unloads the map sound sheet loaded in InitCoroutine.
            GameMgr.GetIns().GetSoundMgr().UnloadSe(AreaSelectUI.CUESHEETNAME_MAP);
            
            // This stays null if the scene closes before InitCoroutine reaches its construction.
            if (_scenarioSummary != null)
            {
                // あらすじ表示用情報の削除
                _scenarioSummary.Dispose();
            }
            
            base.onClose();
        }

        #endregion

        /// <summary>
        /// シーン初期化の処理
        /// </summary>
        IEnumerator InitCoroutine(System.Action finishCallback)
        {
            // 各種データのセットアップに必要な情報を保存
            StoryChapterData beforeChapterData = SelectedStoryInfo.ChapterData;
            // Both values are read before the clear and the refetch below, so they describe the
            // state from before the last chapter was played.
            int? beforeClearedChapterNum = SelectedStoryInfo.ReleasedChapterNum;
            
            // 表示データの初期化
            SelectedStoryInfo.ClearInfoForChapterSelectionScene();

            // ストーリー進行状況に関する情報の取得
            yield return StoryChapterSelectionUtility.StoryInfoTaskCoroutine(SelectedStoryInfo);

            // 各種データのセットアップに必要な情報を取得
            StoryChapterData[] releasedChapterDatas = Data.StoryInfo.ChapterDataList.TakeWhile(x => x.IsReleased).ToArray();
            // TakeWhile keeps only the leading run of released chapters, in list order. With
            // release flags true, true, false, true, two chapters are kept.
            _clearedChapterNum = releasedChapterDatas.Count(x => x.IsPlayedChapter);

            // AIマスター情報の取得
            yield return StoryChapterSelectionUtility.LoadAiMasterCoroutine(releasedChapterDatas);

            // メンテナンスチャプターを登録
            StoryChapterSelectionUtility.RegisterMaintenanceChapters(releasedChapterDatas);

            // The load callback sets this flag, and the wait loop below polls it.
            bool isLoadedSe = false;
            var soundMgr = GameMgr.GetIns().GetSoundMgr();
            soundMgr.LoadSe(AreaSelectUI.CUESHEETNAME_MAP, () => isLoadedSe = true);
            
            int sectionId = SelectedStoryInfo.SectionId;
            // Construction only starts the loading; IsValid is polled below.
            _scenarioSummary = new ScenarioSummary(sectionId, SelectedStoryInfo.SectionClassId);

            // タイトルパネルを生成
            TitlePanelBase titlePanel = CreateTitlePanel();

            // クリア報酬パネルを生成
            _chapterRewardPanel = CreateChapterRewardPanel();
            // Loads reward data for the released chapters; GetLoadEnd is polled below.
            _chapterRewardPanel.LoadClearPresent(releasedChapterDatas);

            // 各アセットのロードが終わるまで待つ
            while (!isLoadedSe || !_scenarioSummary.IsValid || !titlePanel.IsFinishInit || !_chapterRewardPanel.GetLoadEnd())
            {
                // The loop waits one frame per pass until all four loads report done.
                yield return null;
            }

            // 初期化待ちの数
            int uninitializedCount = 0;

            // 背景生成
            ++uninitializedCount;
            // Each view's completion callback lowers the counter, so both views initialize at the
            // same time.
            StartCoroutine(_backgroundView.InitCoroutine(
                sectionId,
                () => --uninitializedCount));

            // チャプターボタン生成
            ++uninitializedCount;
            // Chapters are passed in descending ChapterId order, and only released ones are
            // included. Focus changes refresh the reward panel, and a click starts the selection
            // chain.
            StartCoroutine(_chapterObjectView.InitCoroutine(
                releasedChapterDatas.OrderByDescending(x => x.ChapterId).ToArray(), // リリースしているチャプターまでしか表示しないように
                chapterId => _scenarioSummary.GetData(chapterId).Title,
                OnChangeFocusedChapter,
                OnSelectChapter,
                () => --uninitializedCount));

            // Continues only when both view callbacks have run and brought the counter back to 0.
            while (0 < uninitializedCount)
            {
                yield return null;
            }


            // クリア演出用情報を取得
            _clearAnimationInfo = GetClearAnimationInfo(beforeChapterData, beforeClearedChapterNum, _clearedChapterNum, releasedChapterDatas);

            if (_clearAnimationInfo != null)
            {
                // クリアした直後なら、クリアした直後の演出の下準備を行う
                yield return _chapterObjectView.PrepareClearAnimationCoroutine(_clearAnimationInfo);
            }
            else
            {
                // それ以外
                int initFocusChapterId = GetInitFocusChapterId(beforeChapterData, releasedChapterDatas);
                // With no fresh clear, the view is prepared to enter focused on the chosen
                // chapter.
                _chapterObjectView.PrepareEntranceAnimation(initFocusChapterId);
            }

            // アタッチしたアトラス情報を破棄、再作成
            UIManager.GetInstance().AttachAtlas(gameObject);
            
            // チャプター選択時の各処理を生成
            _firstChapterSelectionProcessing = CreateChapterSelectionProcessings();

            // 取得したデータを上書き
            StoryNextSceneSelector.ResetHistoryOfUsingPreBuildDeck();
            // Reset so ParameterSetter can tell later whether a story battle ran after this scene.
            Data.StoryInfo.IsStoryBattleDone = false;
            
            // This is OnFinishInit, passed in from onOpen.
            finishCallback.Call();
        }

        /// <summary>
        /// 初期化終了後の処理
        /// </summary>
        void OnFinishInit()
        {
            // ビューシーンの開始を通知する
            UIManager.GetInstance().OnReadyViewScene();

            // Plays whichever animation InitCoroutine prepared.
            if (_clearAnimationInfo != null)
            {
                StartCoroutine(_chapterObjectView.PlayClearAnimationCoroutine());
            }
            else
            {
                StartCoroutine(_chapterObjectView.PlayEntranceAnimationCoroutine());
            }
        }

        /// <summary>
        /// 上部バー生成
        /// </summary>
        TopBar CreateTopBar()
        {
            // The sorting order of 4 is passed to the utility that builds the top bar.
            return StoryChapterSelectionUtility.CreateTopBar(gameObject, SelectedStoryInfo, sortingOrder: TOP_BAR_SORTING_ORDER);
        }

        /// <summary>
        /// タイトルパネル生成
        /// </summary>
        TitlePanelBase CreateTitlePanel()
        {
            return StoryChapterSelectionUtility.CreateTitlePanel(_titlePanelRoot, _commonPrefabContainer.CharaInfoPanelPrefab, _commonPrefabContainer.SectionInfoPanelPrefab, SelectedStoryInfo);
        }

        /// <summary>
        /// クリア報酬パネル生成
        /// </summary>
        AreaSelInfo CreateChapterRewardPanel()
        {
            return StoryChapterSelectionUtility.CreateChapterRewardPanel(_chapterRewardPanelRoot, _commonPrefabContainer.ChapterRewardPanelPrefab);
        }

        /// <summary>
        /// チャプター選択時の各処理を生成
        /// </summary>
        /// <returns>一つ目の処理</returns>
        static IProcessing CreateChapterSelectionProcessings()
        {
            var processings = new IProcessing[]
            {
                new UnlockConditionDialogDisplay(),         // サブチャプター解禁条件ダイアログを表示、または前チャプター未クリアの場合は通知テキストを表示
                new SubChapterSelectionDialogDisplay(),     // サブチャプター選択ダイアログを表示
                new SummaryDialogDisplay(),                 // チャプターあらすじ表示用ダイアログを表示
                new DeckSelectionDialogDisplay(),           // デッキ選択ダイアログを表示
                new ChapterCharaDecider(),                  // 選択されたチャプターの主要キャラを決定
                new DownloadInfoGetter(),                   // DL情報取得（対応するSEシートをDLしていなければ、ダイアログを表示またDL情報を返却）
                new DownloadConfirmDialogDisplay(),         // DL確認ダイアログを表示またはDLせずに進む
                new DeckSelectionConfirmDialogDisplay(),    // デッキ選択確認ダイアログを表示またはデッキ選択せずに進む
                new StoryStarter()                          // ストーリー開始
            };

            // 各処理を次の処理へ繋げる
            for (int i = 0; i < processings.Length - 1; i++)
            {
                // Each step links to the one after it; the last step, StoryStarter, gets no
                // NextProcessing.
                processings[i].NextProcessing = processings[i + 1];
            }

            // The array is never empty, so this returns the first step.
            return processings.FirstOrDefault();
        }

        /// <summary>
        /// チャプター選択処理群
        /// </summary>
        void ExecuteChapterSelectionProcessings(StoryChapterData chapterData)
        {
            // Selections made before initialization builds the chain do nothing.
            if (_firstChapterSelectionProcessing != null)
            {
                var parameter = CreateChapterSelectionProcessingParameter(chapterData);
                _firstChapterSelectionProcessing.Execute(parameter);
            }
        }

        /// <summary>
        /// チャプター選択処理のパラメータを生成
        /// </summary>
        SelectionProcessing.Main.Parameter CreateChapterSelectionProcessingParameter(StoryChapterData chapterData)
        {
            // The final argument is always null from this scene.
            return new SelectionProcessing.Main.Parameter(this, _commonPrefabContainer, _scenarioSummary, SelectedStoryInfo, chapterData, _clearedChapterNum, null);
        }

        /// <summary>
        /// クリア報酬パネルの表示を更新
        /// </summary>
        void OnChangeFocusedChapter(StoryChapterData chapterData)
        {
            // Called on every focus change so that the reward panel follows the focused chapter.
            _chapterRewardPanel.SetClearPresent(chapterData);
        }

        /// <summary>
        /// チャプター選択した時
        /// </summary>
        void OnSelectChapter(StoryChapterData chapterData)
        {
            // The decide sound plays before the chain starts.
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            ExecuteChapterSelectionProcessings(chapterData);
        }

        /// <summary>
        /// クリア演出用情報を作成
        /// </summary>
        /// <param name="beforeChapterData">チャプター再生開始前のチャプター</param>
        /// <param name="beforeClearedChapterNum">チャプター再生開始前のリリースしたチャプターの数</param>
        /// <param name="clearedChapterNum">現在のクリアしたチャプターの数</param>
        /// <param name="releasedChapterDatas">リリースしているチャプター一覧</param>
        static ClearAnimationInfo GetClearAnimationInfo(StoryChapterData beforeChapterData, int? beforeClearedChapterNum, int clearedChapterNum, IReadOnlyList<StoryChapterData> releasedChapterDatas)
        {
            // クリア演出が不要な場合は null
            if (beforeChapterData == null || beforeChapterData.IsMaintenanceChapter || beforeClearedChapterNum.Value == clearedChapterNum)
            {
                return null;
            }
            
            // For example, if the count went from 3 to 4 and the earlier chapter is 5 with
            // NextChapterId 6, the result is (5, 6), or (5, null) when 6 is not released.
            int clearedChapterId = beforeChapterData.ChapterId;
            int nextChapterId    = beforeChapterData.NextChapterId;

            // 次のチャプターを取得
            StoryChapterData nextChapter = releasedChapterDatas.SingleOrDefault(x => x.ChapterId == nextChapterId);
            
            // 次チャプターが存在しない場合は null
            int? nextChapterIdOrNull = nextChapter == null ? default(int?) : nextChapterId;

            // NextChapterId is null whenever the next chapter is not among the released ones.
            return new ClearAnimationInfo(clearedChapterId, nextChapterIdOrNull);
        }

        /// <summary>
        /// 拡大させるチャプターを取得
        /// </summary>
        /// <param name="beforeChapterData">チャプター再生開始前のチャプター</param>
        /// <param name="releasedChapterDatas">リリースしているチャプター一覧</param>
        static int GetInitFocusChapterId(StoryChapterData beforeChapterData, IReadOnlyList<StoryChapterData> releasedChapterDatas)
        {
            // 前チャプターの次のチャプターがリリースされている場合は次のチャプターを選択する
            if (beforeChapterData != null)
            {
                // For example, if the earlier chapter's NextChapterId is 3 and chapter 3 is
                // released, focus goes to 3. Otherwise it falls back to FindMax over ChapterId.
                StoryChapterData releasedNextChapter = releasedChapterDatas.SingleOrDefault(x => x.ChapterId == beforeChapterData.NextChapterId);

                if (releasedNextChapter != null)
                {
                    return releasedNextChapter.ChapterId;
                }
            }

            // それ以外の場合はリリースしているチャプターの中で最大IDのチャプター
            return releasedChapterDatas.FindMax(x => x.ChapterId).ChapterId;
        }
    }
}
