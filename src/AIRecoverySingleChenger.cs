/*
 * Edits the single-battle recovery JSON kept under Application.persistentDataPath/recovery. Chenge
 * backs the file up to recovery_single_copy.json and then rewrites its battle type and enemy AI
 * settings. CreateCopy and RestoreCopy copy between the file and that backup in either direction.
 * TurnDelete trims the operation log, and Rewrite pulls a JSON body out of a text file in the same
 * folder into the recovery file. Every method rebuilds its paths on each call, so nothing is
 * shared between calls.
 */
using Wizard.Battle.Recovery;
using Wizard.Battle;

using UnityEngine;
using LitJson;
using System.Diagnostics;
using System.IO;

public class AIRecoverySingleChenger
{
    /// <summary> 保存するファイル名 </summary>
    public const string DEFAULT_RECOVERY_SINGLE_FILE_NAME = "/recovery/recovery_single";

    /// <summary> ファイル拡張子 </summary>
    public const string JSON_FILE_NAME = ".json";

    public static void Chenge()
    {
        string recoveryFilePath = Application.persistentDataPath + "/recovery" + "/recovery_single" + ".json";
        string copyFilePath = Application.persistentDataPath + "/recovery" + "/recovery_single_copy" + ".json";

        if (!File.Exists(recoveryFilePath))
        {
            return;
        }

        // The backup is taken before any edit, so RestoreCopy can undo this method's changes; true
        // lets it overwrite an older backup.
        File.Copy(recoveryFilePath, copyFilePath, true);


        var data = RecoveryOperationInfo.ReadRecoveryFile(recoveryFilePath);
        JsonData battleType = (data["battle_type"]);

        // Only these keys get fixed values; every other field read from the file is written back
        // as loaded.
        data["battle_type"] = 5;

        var enemy = data["setup"]["enemy"];

        enemy["ai_difficulty"] = 103;
        enemy["ai_logic_level"] = 2;
        enemy["ai_max_life"] = 20;

        enemy["ai_deck_id"] = 9100;
        enemy["ai_emote_id"] = 1000;


        // A StreamWriter opened with just a path replaces the file's contents, so the serialized
        // JSON becomes the whole file.
        using (StreamWriter w = new StreamWriter(recoveryFilePath))
        {
            w.Write(data.ToJson());
        }

    }

    public static void TurnDelete()
    {
        string recoveryFilePath = Application.persistentDataPath + "/recovery" + "/recovery_single" + ".json";

        var data = RecoveryOperationInfo.ReadRecoveryFile(recoveryFilePath);

        JsonData operationList = data["operations"];



        int jsonMax = operationList.Count - 1;
        int cnt = 0;
        int deleteInt = -1;
        // Walks from the last entry down to index 1, so index 0 is never checked, counting
        // "turn_end" entries. At the second one, deleteInt becomes the length that keeps
        // everything up to and including it. For [a, turn_end, b, turn_end, c], i=4,3,2 are
        // passed, i=1 brings cnt to 2 and deleteInt to 2, leaving [a, turn_end].
        for (int i = jsonMax; i > 0; i--)
        {
            var ito = operationList[i];

            var tyoe = (string)ito["ope"];
            if (tyoe == "turn_end")
            {
                cnt++;

                if (cnt > 1)
                {
                    deleteInt = i + 1;
                    break;
                }
               
            }
            // Entries cleared here all lie past the cut; when no cut is found, nothing is written
            // back.
            ito.Clear();
        }

        // With fewer than two "turn_end" entries nothing is cut, and the file is left as it was.
        if (deleteInt != -1)
        {
            JsonData list = new JsonData();
            // Builds the kept prefix as a new array that replaces "operations".
            for (int i = 0; i < deleteInt; i++)
            {
                var ito = operationList[i];

                list.Add(ito);

            }
            data["operations"] = list;
        }
        else
        {
            return;
        }

        using (StreamWriter w = new StreamWriter(recoveryFilePath))
        {
            w.Write(data.ToJson());
        }
    }

    public static void RestoreCopy()
    {
        string recoveryFilePath = Application.persistentDataPath + "/recovery" + "/recovery_single" + ".json";
        string copyFilePath = Application.persistentDataPath + "/recovery" + "/recovery_single_copy" + ".json";

        if (!File.Exists(copyFilePath))
        {
            return;
        }

        // Overwrites the current recovery file with the backup and leaves the backup in place for
        // later restores.
        File.Copy(copyFilePath, recoveryFilePath, true);

    }

    public static void CreateCopy()
    {
        string recoveryFilePath = Application.persistentDataPath + "/recovery" + "/recovery_single" + ".json";
        string copyFilePath = Application.persistentDataPath + "/recovery" + "/recovery_single_copy" + ".json";

        if (!File.Exists(recoveryFilePath))
        {
            return;
        }

        File.Copy(recoveryFilePath, copyFilePath, true);

    }

    public static void OpenSevePath()
    {
        // Hands the recovery folder path, with its trailing slash, to Process.Start.
        Process.Start(Application.persistentDataPath + "/recovery" + "/");
    }

    public static void Rewrite()
    {
        string recoveryFilePath = Application.persistentDataPath + "/recovery" + "/柍戣.txt";



        if (!File.Exists(recoveryFilePath))
        {
            return;
        }


        string allstr = "";
        using (var r = new StreamReader(recoveryFilePath))
        {
            allstr = r.ReadToEnd();
        }
        

        // The kept text starts at the first "{\"version\":" and ends after the first "]}}}" that
        // follows it; +4 keeps those four closing characters.
        int tempi = allstr.IndexOf("{\"version\":");

        allstr = allstr.Substring(tempi);

        tempi = allstr.IndexOf("]}}}");
        if (tempi < 0)
        {
            return;
        }

        allstr = allstr.Substring(0, tempi + 4);


        // Writes straight over recovery_single.json without taking a backup first.
        using (StreamWriter w = new StreamWriter(Application.persistentDataPath + "/recovery" + "/recovery_single" + ".json"))
        {
            w.Write(allstr);
        }

    }

}
