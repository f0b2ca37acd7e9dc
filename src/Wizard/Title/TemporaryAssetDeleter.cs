/*
 * Deletes temporary voice files during the title sequence only when no single-battle recovery file
 * exists, so the files stay while a recovery is pending, and finishes within Start.
 */
using static Cute.Toolbox;

using UnityEngine;


namespace Wizard.Title
{
    /// <summary>
    /// アドレスが余った一時アセットの削除
    /// 起動直後の手元にある一時ファイル全件（復帰情報が無い場合）の情報として削除
    /// </summary>
    public class TemporaryAssetDeleter : ITitleProc
    {
        public bool IsFinished { get; private set; }
        public bool IsCanceled { get { return false; } }

        public void Start()
        {
            if (!Battle.Recovery.RecoveryRecordManagerBase.IsExistsSingleRecoveryFile())
            {
                AssetManager.ClearTemporaryVoiceFile();
            }
            this.IsFinished = true;
        }
    }
}
