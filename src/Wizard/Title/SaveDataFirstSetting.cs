/*
 * Converts the saved stage clear ID lists to the long format during the title sequence, finishes
 * within Start, and never reports a cancel.
 */
using UnityEngine;


namespace Wizard.Title
{
    public class SaveDataFirstSetting : ITitleProc
    {
        public bool IsFinished { get; private set; }
        public bool IsCanceled { get { return false; } }

        public SaveDataFirstSetting(MonoBehaviour coroutineObj) {}

        public void Start()
        {
            // ここから　DataMgr.StageClearData　のリストをIntからLongへ
            {
                PlayerPrefsWrapper.ConvertOldStageIdListToNewStageIdList();
            }
            this.IsFinished      = true;
        }
    }
}
