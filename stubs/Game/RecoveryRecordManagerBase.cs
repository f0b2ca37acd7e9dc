// Stand-in for the game's battle engine (not the real engine): the battle recovery file.
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using Wizard.BattleMgr;
using Wizard.Story;

namespace Wizard.Battle.Recovery
{
    public abstract class RecoveryRecordManagerBase : IRecoveryRecordManager
    {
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
            if (File.Exists(SingleRecoveryFilePath)) File.Delete(SingleRecoveryFilePath);
        }

        /// <summary>
        /// Keeps the record of a single battle begun: its kind and its set-up conditions (with the
        /// story to restore and the player's deck). The battle's operations are not kept: the stand-in battle starts again.
        /// </summary>
        public void SaveSingleBattle(DataMgr.BattleType battleType, SetupConditionInfo setup)
        {
            var json = new JsonData();
            json["battle_type"] = (int)battleType;
            json["setup"] = new JsonData();
            json["setup"]["scenario_deck_is_pre_build"] = setup.ScenarioDeckIsPreBuild;
            json["setup"]["scenario_deck_is_trial"] = setup.ScenarioDeckIsTrial;
            json["setup"]["story"] = setup.StoryRecoveryData.ToJsonData();
            json["setup"]["player_deck"] = JsonMapper.ToObject(JsonMapper.ToJson(setup.PlayerDeckCardIds));
            Directory.CreateDirectory(Path.GetDirectoryName(SingleRecoveryFilePath));
            File.WriteAllText(SingleRecoveryFilePath, json.ToJson());
        }

        /// <summary>The single battle whose record is kept, or null when there is none.</summary>
        public static RecoverySingleBattleMgrContentsCreator ReadSingleBattle()
        {
            if (!IsExistsSingleRecoveryFile())
            {
                return null;
            }
            JsonData json = RecoveryOperationInfo.ReadRecoveryFile(SingleRecoveryFilePath);
            JsonData setup = json["setup"];
            return new RecoverySingleBattleMgrContentsCreator((DataMgr.BattleType)(int)json["battle_type"], new SetupConditionInfo
            {
                ScenarioDeckIsPreBuild = (bool)setup["scenario_deck_is_pre_build"],
                ScenarioDeckIsTrial = (bool)setup["scenario_deck_is_trial"],
                StoryRecoveryData = new StoryRecoveryData(setup["story"]),
                PlayerDeckCardIds = setup["player_deck"].Cast<JsonData>().Select(x => (int)x).ToList(),
            });
        }
    }
}
