/*
 * Holds an ordered list of turn-end records, each tying a card to a reserved action, and builds
 * every record from a type through one factory method. Clone copies the list into a fresh
 * container and then points each record at the matching card from a given list. Replaying the
 * actions with SimulateActionAll then acts on those cards instead of the ones first stored.
 * Validate compares two lists position by position.
 */
using System.Collections.Generic;

namespace Wizard
{
    /*
     * TurnEnd時割り込み情報コンテナ
     */
    public class AITurnEndStopInfoContainer
    {
        /// <summary>
        /// Order matters here: SimulateActionAll runs the entries in this order, and Validate
        /// compares entries at the same index.
        /// </summary>
        public List<AITurnEndStopInformationBase> TurnEndInfoList { get; private set; } = new List<AITurnEndStopInformationBase>();

        /*
         * TurnEnd時に停止すべきかのの情報を複製
         *  overrideCardList : 予測で扱っているそうちゃのリスト。カードは予測用のを参照したいため
         */
        public AITurnEndStopInfoContainer Clone(List<AIVirtualCard> overrideCardList)
        {
            AITurnEndStopInfoContainer retContainer = new AITurnEndStopInfoContainer();

            // The new container starts empty, so every source entry goes through the append branch
            // of CopyInfoList.
            retContainer.CopyInfoList(overrideCardList, TurnEndInfoList);

            return retContainer;
        }

        /*
         * 停止情報の追加
         */
        public void AppendInfo(AITurnEndInfoType type, AIVirtualCard card)
        {
            // A null card or an unhandled type makes CreateInfo return null, and then nothing is
            // added, so the list can hold fewer entries than there were calls.
            AITurnEndStopInformationBase targetInfo = CreateInfo(type, card);
            if (targetInfo != null)
            {
                TurnEndInfoList.Add(targetInfo);
            }
        }

        /*
         * 停止情報生成処理
         */
        private AITurnEndStopInformationBase CreateInfo(AITurnEndInfoType type, AIVirtualCard card)
        {
            if (card == null)
            {
                AIConsoleUtility.LogError("AITurnEndStopInfoContainer-CreateInfo(): Target card is null");
                return null;
            }

            // NONE builds a base record whose ExecuteReservedAction does nothing, and
            // STATUS_CHANGE builds a record that removes a temporary buff.
            switch (type)
            {
                case AITurnEndInfoType.NONE:
                    return new AITurnEndStopInformationBase(card);
                case AITurnEndInfoType.STATUS_CHANGE:
                    return new AIBuffTurnEndStopInformation(card);
                default:
                    AIConsoleUtility.LogError("AITurnEndStopInfoContainer-CreateInfo(): Missing TurnEndInfo type");
                    break;
            }

            return null;
        }

        /*
         * TurnEndで行われる処理を実行
         */
        public void SimulateActionAll()
        {
            for (int i = 0; i < TurnEndInfoList.Count; i++)
            {
                TurnEndInfoList[i].ExecuteReservedAction();
            }
        }

        /*
         * 全ての格納情報内のカードを、予測用のカードに差し替える
         */
        private void ReplaceAllInfoCards(List<AIVirtualCard> overrideCardList)
        {
            // With a null or empty list, every record keeps the card it already has.
            if (overrideCardList == null || overrideCardList.Count <= 0)
            {
                return;
            }

            for (int i = 0; i < TurnEndInfoList.Count; i++)
            {
                // Each record takes the first card in the list that IsSameCard matches, and a
                // record with no match keeps its card.
                TurnEndInfoList[i].ReplaceTargetCardByCardList(overrideCardList);
            }
        }

        /*
         * 格納情報のコピー
         *  overrideCardList : 予測で扱っているそうちゃのリスト
         *  infoList : コピー対象の停止情報リスト
         */
        private void CopyInfoList(List<AIVirtualCard> overrideCardList, List<AITurnEndStopInformationBase> infoList)
        {
            if (infoList == null)
            {
                return;
            }

            // リストにない新規要素：停止情報自体をコピー
            // 要素更新（型違い、カードの違い）：停止情報自体をコピー
            for (int i = 0; i < infoList.Count; i++)
            {
                AITurnEndStopInformationBase targetInfo = infoList[i];

                // 新規コピーの場合
                if (TurnEndInfoList.Count <= i)
                {
                    AppendInfo(targetInfo.Type, targetInfo.TargetCard);
                    continue;
                }

                AITurnEndStopInformationBase currentInfo = TurnEndInfoList[i];
                // An entry already at this index with the same type and the same card is left in
                // place.
                if (currentInfo.Type != targetInfo.Type || !currentInfo.TargetCard.IsSameCard(targetInfo.TargetCard))
                {
                    TurnEndInfoList[i] = CreateInfo(targetInfo.Type, targetInfo.TargetCard);
                    continue;
                }
            }

            // バトルで使っているカードではなくシミュレーションで使っているカードと差し替える
            ReplaceAllInfoCards(overrideCardList);
        }

        /*
         * 比較対象リストとの比較
         *  compareTarget : 比較対象の情報リスト
         */
        public bool Validate(List<AITurnEndStopInformationBase> compareTargetList)
        {
            if (compareTargetList == null)
            {
                return false;
            }

            // The check depends on order: [STATUS_CHANGE on X, NONE on Y] against [NONE on Y,
            // STATUS_CHANGE on X] fails at index 0, even though both lists hold the same records.
            if (TurnEndInfoList.Count != compareTargetList.Count)
            {
                return false;
            }

            for (int i = 0; i < compareTargetList.Count; i++)
            {
                if (!TurnEndInfoList[i].Validate(compareTargetList[i]))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
