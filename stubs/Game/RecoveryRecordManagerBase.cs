// Stand-in for the game's battle engine (not the real engine): the battle recovery file.
using System.IO;
using UnityEngine;

namespace Wizard.Battle.Recovery
{
    public abstract class RecoveryRecordManagerBase : IRecoveryRecordManager
    {
        public static string RecoveryFilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "battle_recovery.dat"); }
        }

        /// <summary>The saved single battle, as the recovery tools name it.</summary>
        public static string SingleRecoveryFilePath
        {
            get { return Application.persistentDataPath + "/recovery/recovery_single.json"; }
        }

        public static bool IsExistsSingleRecoveryFile()
        {
            return File.Exists(SingleRecoveryFilePath);
        }

        public static void DeleteRecoveryFile()
        {
            if (File.Exists(RecoveryFilePath)) File.Delete(RecoveryFilePath);
        }
    }
}
