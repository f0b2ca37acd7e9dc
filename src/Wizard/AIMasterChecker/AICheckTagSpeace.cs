/*
 * Scans AI card master data for tags that carry a Condition or Arg but no Type, and logs one
 * red-formatted error per offending card. CheckTagTypeSpeace feeds the three shared AI master
 * lists and every deck list in the AI deck dictionary through the same per-list check. The string
 * passed alongside each list appears only in the log header.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System;

namespace Wizard.AIMasterChecker
{
    public class AICheckTagSpeace
    {
        public void CheckTagTypeSpeace()
        {
            // The label strings only tag the log output; they do not select any data.
            CheckTagTypeSpeaceMaster(Data.Master.AIAllyCommonDataList, "ai_ally_common", true);
            CheckTagTypeSpeaceMaster(Data.Master.AICommonDataList, "ai_common", false);
            CheckTagTypeSpeaceMaster(Data.Master.AIBasicDataList, "ai_basic", true);

            Dictionary<string, List<AICardDataAsset>> aiDeckDic = Data.Master.AIDeckDic;
            // Each deck's dictionary key doubles as its log label.
            foreach (string key in aiDeckDic.Keys)
            {
                List<AICardDataAsset> assetList = aiDeckDic[key];

                CheckTagTypeSpeaceMaster(assetList, key, true);
            }
        }

        private void CheckTagTypeSpeaceMaster(List<AICardDataAsset> assetList, string fileType, bool isAllyCommon)
        {
            List<string> tagTypeCheckList = new List<string>();

            for (int i = 0; i < assetList.Count; i++)
            {
                bool isError = false;
                AICardDataAsset aiCardData = assetList[i];

                tagTypeCheckList.Clear();

                // The header lines are written for every card, but the text is logged only when at
                // least one bad tag was found.
                StringBuilder sb = new StringBuilder();
                sb.AppendLine($"<color=red>FileType: {fileType}</color>");
                sb.AppendLine($"<color=red>CardId: {aiCardData.CardID}  CardName: {aiCardData.CardName}</color>");
                for (int j = 0; j < aiCardData.TagList.Count; j++)
                {
                    AIPlayTagAsset aiTagAsset = aiCardData.TagList[j];

                    // Only an exact empty string counts here; a null Type compares unequal and
                    // skips this check.
                    if (aiTagAsset.Type == "")
                    {
                        // A tag with Type, Condition and Arg all empty is treated as a blank slot
                        // and passes silently.
                        if (aiTagAsset.Condition != "" || aiTagAsset.Arg != "")
                        {
                            sb.AppendLine($"<color=red>Tag{j} Type is empty Type[{aiTagAsset.Type}]Arg[{aiTagAsset.Arg}]Condition[{aiTagAsset.Condition}]</color>");
                            isError = true;
                        }
                        continue;
                    }
                }
                if (isError)
                {
                    // All bad tags of one card go out in a single log entry.
                    Debug.LogError(sb.ToString());
                }
            }
        }
    }
}
