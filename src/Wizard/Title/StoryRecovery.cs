/*
 * Rebuilds the selected story state during the title sequence when the saved single-battle
 * recovery belongs to story mode. Start either finishes at once or runs RecoveryCoroutine on the
 * supplied MonoBehaviour, passing a callback that sets IsFinished. RecoveryCoroutine fills a new
 * SelectedStoryInfo from the saved data and then requests the section data and after it the
 * chapter data, each through ConnectCoroutine. The saved section, chapter and battle selection are
 * applied only inside each request's callback, after its data has arrived.
 */
using System;
using System.Collections;

using UnityEngine;

using Wizard.Battle.Recovery;
using Wizard.Story;
using Wizard.Story.ChapterSelection;
using Wizard.BattleMgr;
using Cute;

namespace Wizard.Title
{
    public class StoryRecovery : ITitleProc
    {
        public bool IsFinished { get; private set; }
        public bool IsCanceled { get { return false; } }

        private readonly MonoBehaviour _coroutineObj;
        private readonly BattleRecovery _battleRecovery;

        public StoryRecovery(MonoBehaviour coroutineObj, BattleRecovery battleRecovery)
        {
            this._coroutineObj = coroutineObj;
            this._battleRecovery = battleRecovery;
        }

        public void Start()
        {
            RecoverySingleBattleMgrContentsCreator recoveryBattleContentsCreator = _battleRecovery
                .SingleBattleRecoveryContentsCreator;
            // With no recovery contents, or with a battle type other than Story, there is nothing
            // to restore here.
            if (recoveryBattleContentsCreator == null || recoveryBattleContentsCreator.RecoveryManager.BattleType != DataMgr.BattleType.Story)
            {
                this.IsFinished = true;
                return;
            }

            this._coroutineObj.StartCoroutine(this.RecoveryCoroutine(
                recoveryBattleContentsCreator.GetSetupConditionInfo().StoryRecoveryData,
                () => this.IsFinished = true
            ));
        }

        private IEnumerator RecoveryCoroutine(StoryRecoveryData recoveryData, Action finishCallback)
        {
            var selectedStoryInfo = new SelectedStoryInfo(recoveryData.StoryType);

            // ChaptorData.SetData()で使用するため、適用しておく必要がある。
            Data.SelectedStoryInfo = selectedStoryInfo;

            // The characters, voice option and chapter counters are set before any request is
            // sent.
            selectedStoryInfo.SetSectionChara(recoveryData.SectionCharaId);
            selectedStoryInfo.SetChapterChara(recoveryData.ChapterCharaId);
            selectedStoryInfo.Option.IsPlayVoice = recoveryData.IsPlayVoice;
            selectedStoryInfo.SetOtherInfo(recoveryData.ReleasedChapterNum, recoveryData.ReplayChapterIndex);

            // The section request must finish before the chapter request starts, because each
            // helper yields until its own request succeeds.
            yield return StorySectionTaskCoroutine(selectedStoryInfo, () => // セクションデータの取得。
            {
                selectedStoryInfo.SetSection(recoveryData.SectionId);
            });

            yield return StoryInfoTaskCoroutine(selectedStoryInfo, () => // チャプターデータの取得。
            {
                selectedStoryInfo.SetChapter(recoveryData.ChapterId, recoveryData.SubChapterId);

                // The battle settings are looked up by the chapter character, so the chapter must
                // already be set by SetChapter.
                var battleSettingData = selectedStoryInfo.ChapterData.FindBattleSettingDataByPlayerCharaId(recoveryData.ChapterCharaId);
                StoryChapterSelectionUtility.RegisterStoryBattleData(battleSettingData); //チャプター復帰先を選択状態にしておかないといけない。
            });

            Cute.EventExtension.Call(finishCallback);
        }

        private static IEnumerator StorySectionTaskCoroutine(SelectedStoryInfo storyInfo, Action finishCallback)
        {
            var task = new StorySectionTask(storyInfo);
            // The section request is sent with the flag true; the story info request takes no
            // parameter.
            task.SetParameter(true);

            yield return ConnectCoroutine(task);

            finishCallback();
        }

        private static IEnumerator StoryInfoTaskCoroutine(SelectedStoryInfo storyInfo, Action finishCallback)
        {
            var task = new StoryInfoTask(storyInfo);

            yield return ConnectCoroutine(task);

            finishCallback();
        }

        private static IEnumerator ConnectCoroutine(BaseTask task)
        {
            yield return Cute.Toolbox.NetworkManager.Connect(task);

            // If the request never succeeds this keeps yielding, so the finish callback and
            // IsFinished are never reached.
            while (!task.IsResultSuccess) // 通信が成功するまで待つ。
            {
                yield return null;
            }
        }
    }
}
