/*
 * Cross-checks the battle card master against AI card data in both directions and logs IDs missing
 * on the other side and names that do not match. FromCardMaster walks every master card ID and
 * searches the combined basic, ally-common and common AI lists for it. FromAIMaster runs
 * AIMasterChecker on each non-null AI list, looking its IDs up in the master. Both paths strip
 * bracket markup from master names with DeleteRub before a substring test, and both report through
 * ErrorDebugLog, one log per non-empty result.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Wizard.AIMasterChecker
{
    public class IdNameMasterCheck
    {
        /// <summary>
        /// cards
        /// </summary>
        public void FromCardMaster()
        {
            // The ID list and the parameter dictionary come from the same master instance; every
            // listed ID is assumed to have a parameter entry.
            List<int> cardIdListAll = CardMaster.GetInstanceForBattle().GetAllCardIds();
            // Master IDs with no AI entry, keyed by ID so each is reported once.
            Dictionary<int, string> cardIdForCommon = new Dictionary<int, string>();
            // IDs whose AI-side name does not contain the stripped master name.
            Dictionary<int, string> cardNameIsNotAsset = new Dictionary<int, string>();
            IDictionary<int, CardParameter> cardParameters = CardMaster.GetInstanceForBattle().GetCardParameters();

            List<AICardDataAsset> aiDataAssetList = new List<AICardDataAsset>();
            aiDataAssetList.AddRange(Data.Master.AIBasicDataList);
            aiDataAssetList.AddRange(Data.Master.AIAllyCommonDataList);
            aiDataAssetList.AddRange(Data.Master.AICommonDataList);

            foreach (int cardId in cardIdListAll)
            {
                // ID末尾「1」を除く
                if (cardId % 10 == 1) continue;

                bool isAsset = false;

                // Linear scan with no break, so cost is cards times assets and a card present in
                // several AI lists is name-checked against every entry.
                foreach (AICardDataAsset asset in aiDataAssetList)
                {
                    if (cardId == asset.CardID)
                    {
                        isAsset = true;

                        CardParameter cardParameter = cardParameters[cardId];

                        // 文字列「[/rub]」を削除する
                        string cardName = DeleteRub(cardParameter.CardName);

                        // 名前をチェック
                        if (!asset.CardName.Contains(cardName) && !cardNameIsNotAsset.ContainsKey(cardParameter.CardId))
                        {
                            // Contains is a substring test, so extra text around the master name
                            // still passes; only the first mismatch per ID is kept, stored with
                            // the stripped master name.
                            cardNameIsNotAsset.Add(cardParameter.CardId, cardName);
                        }
                    }
                }

                // 該当のIdが共通に含まれてない
                if (!isAsset)
                {
                    // Reached only when no AI list held the ID; the unstripped master name is
                    // recorded.
                    CardParameter cardParameter = cardParameters[cardId];
                    if (!cardIdForCommon.ContainsKey(cardParameter.CardId))
                    {
                        cardIdForCommon.Add(cardParameter.CardId, cardParameter.CardName);
                    }
                }
            }

            // A clean run logs nothing at all.
            if (cardIdForCommon.Count <= 0 && cardNameIsNotAsset.Count <= 0)
            {
                return;
            }

            if (cardIdForCommon.Count > 0)
            {
                ErrorDebugLog(cardIdForCommon, "ID_ERROR_LIST");
            }

            if (cardNameIsNotAsset.Count > 0)
            {
                ErrorDebugLog(cardNameIsNotAsset, "NAME_ERROR_LIST");
            }
        }

        /// <summary>
        /// AI
        /// </summary>
        public void FromAIMaster()
        {
            // A null list is skipped rather than treated as empty.
            if (Data.Master.AIBasicDataList != null)
            {
                // AI_basic
                AIMasterChecker(Data.Master.AIBasicDataList, "AIBasic");
            }

            if (Data.Master.AIAllyCommonDataList != null)
            {
                // AI_ally_Common
                AIMasterChecker(Data.Master.AIAllyCommonDataList, "AIAllyCommon");
            }

            if (Data.Master.AICommonDataList != null)
            {
                // AI_Common
                AIMasterChecker(Data.Master.AICommonDataList, "AICommon");
            }
        }

        /// <summary>
        /// Reverse direction of FromCardMaster: each AI entry must exist in the master and contain
        /// its name. It rebuilds the ID list and result dictionaries per call, so each AI list is
        /// reported on its own.
        /// </summary>
        private void AIMasterChecker(List<AICardDataAsset> aiCardDataList, string title)
        {
            List<int> cardIdListAll = CardMaster.GetInstanceForBattle().GetAllCardIds();
            Dictionary<int, string> cardIdForCommon = new Dictionary<int, string>();
            Dictionary<int, string> cardNameIsNotAsset = new Dictionary<int, string>();
            IDictionary<int, CardParameter> cardParameters = CardMaster.GetInstanceForBattle().GetCardParameters();

            foreach (AICardDataAsset aiCardData in aiCardDataList)
            {
                // 該当のIdが共通に含まれてない
                if (!cardIdListAll.Any(i => i == aiCardData.CardID))
                {
                    // AI IDs absent from the master; no name check follows for them.
                    if (!cardIdForCommon.ContainsKey(aiCardData.CardID))
                    {
                        cardIdForCommon.Add(aiCardData.CardID, aiCardData.CardName);
                    }
                    continue;
                }

                // Only IDs confirmed present in the master reach this lookup.
                CardParameter cardParameter = cardParameters[aiCardData.CardID];

                // 文字列「[/rub]」を削除する
                string fromCardName = DeleteRub(cardParameter.CardName);

                // 名前をチェック
                if (!aiCardData.CardName.Contains(fromCardName) && !cardNameIsNotAsset.ContainsKey(aiCardData.CardID))
                {
                    // Unlike FromCardMaster, the AI-side name is recorded here, not the master
                    // name.
                    cardNameIsNotAsset.Add(aiCardData.CardID, aiCardData.CardName);
                }
            }


            if (cardIdForCommon.Count <= 0 && cardNameIsNotAsset.Count <= 0)
            {
                return;
            }

            if (cardIdForCommon.Count > 0)
            {
                ErrorDebugLog(cardIdForCommon, "ID_ERROR_LIST");
            }

            if (cardNameIsNotAsset.Count > 0)
            {
                ErrorDebugLog(cardNameIsNotAsset, "NAME_ERROR_LIST");
            }
        }

        /// <summary>
        /// Joins the title and entries into a single string for one LogError call. Example: title
        /// "ID_ERROR_LIST" with {100012: "Foo"} yields "ID_ERROR_LIST\n[100012] Foo\n".
        /// </summary>
        private void ErrorDebugLog(Dictionary<int, string> cardList, string title)
        {
            string debugStr = title + "\n";
            foreach (KeyValuePair<int, string> keyVal in cardList)
            {
                debugStr += "[" + keyVal.Key + "] " + keyVal.Value + "\n";
            }
            Debug.LogError(debugStr);
        }

        /// <summary>
        /// Removes bracketed markup from a card name; each loop pass cuts the text from the first
        /// '[' through the first ']' and keeps what lies before and after.
        /// </summary>
        private string DeleteRub(string cardName)
        {
            int startIndex = cardName.IndexOf("[");
            int endIndex = cardName.IndexOf("]");

            // Names with no '[' come back unchanged.
            if (startIndex < 0)
            {
                return cardName;
            }

            // Closing tags go first, so the remaining '[' pairs with its own ']'. Example:
            // "X[a]Y[/rub]Z" becomes "X[a]YZ", then the loop yields "XYZ".
            string temp = cardName.Replace("[/rub]", "");

            startIndex = temp.IndexOf("[");
            endIndex = temp.IndexOf("]");

            string editString = "";

            while (startIndex >= 0)
            {
                // Skips an empty prefix when the name starts with '['.
                if (startIndex > 0)
                {
                    editString += temp.Substring(0, startIndex);
                }

                // Skips the suffix when ']' is the last character.
                if (endIndex < temp.Length - 1)
                {
                    int nextCount = temp.Length - endIndex - 1;
                    // For "X[a]YZ", endIndex is 3 and length 6, so nextCount is 2 and "YZ" is
                    // kept.
                    editString += temp.Substring(endIndex + 1, nextCount);
                }

                temp = editString;
                editString = "";

                startIndex = temp.IndexOf("[");
                endIndex = temp.IndexOf("]");
            }

            return temp;
        }
    }
}
