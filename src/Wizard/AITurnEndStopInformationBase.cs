/*
 * Base turn-end record that pairs a card with a kind and a reserved action; the action does
 * nothing here and subclasses override it. Its card can be swapped for an equivalent one, as
 * judged by IsSameCard. Two records match when their kinds are equal and both cards are present
 * and the same.
 */
using System.Collections.Generic;

namespace Wizard
{
    /*
     * TurnEnd中処理保管情報
     */
    public class AITurnEndStopInformationBase
    {
        /// <summary>
        /// Stays null when the constructor receives null, which makes Validate return false and
        /// ReplaceTargetCard refuse any swap.
        /// </summary>
        public AIVirtualCard TargetCard { get; protected set; }
        public AITurnEndInfoType Type { get; protected set; }

        /*
         * コンストラクタ
         *  card : 対象そうちゃ
         */
        public AITurnEndStopInformationBase(AIVirtualCard card)
        {
            if (card == null)
            {
                AIConsoleUtility.LogError("AITurnEndStopInformationBase(): Target card is null");
                return;
            }

            TargetCard = card;
        }

        /*
         * TurnEnd時予約アクションを実行
         */
        public virtual void ExecuteReservedAction()
        {
        }

        /*
         * そうちゃを差し替える。内容が違う場合、処理を行わない
         *  card : 差し替え予定のカード
         */
        public bool ReplaceTargetCard(AIVirtualCard card)
        {
            if (card == null)
            {
                AIConsoleUtility.LogError("AITurnEndStopInformationBase.ReplaceTargetCard(): Override card is null.");
                return false;
            }

            // 内容が同じ場合は差し替える
            if (TargetCard != null && TargetCard.IsSameCard(card))
            {
                // Only a card that IsSameCard judges equal is accepted, so the record still stands
                // for the same card while it may now point at a different object.
                TargetCard = card;
                return true;
            }

            return false;
        }

        /*
         * リストに該当するそうちゃである場合差し替える
         *  candidates : 差し替え用のカードリスト
         */
        public bool ReplaceTargetCardByCardList(List<AIVirtualCard> candidates)
        {
            // NULLチェック
            if (candidates == null || candidates.Count <= 0)
            {
                return false;
            }

            // 対象となるそうちゃを探す
            for (int i = 0; i < candidates.Count; i++)
            {
                AIVirtualCard card = candidates[i];

                // The search stops at the first match: with candidates [A, B] where only B
                // matches, A is rejected, B is stored and true is returned.
                if (ReplaceTargetCard(card))
                {
                    return true;
                }
            }

            return false;
        }

        /*
         * 内容の検証
         *  compareTarget : 検証用内容
         */
        public bool Validate(AITurnEndStopInformationBase compareTarget)
        {
            if (Type != compareTarget.Type)
            {
                return false;
            }

            if (TargetCard == null || compareTarget.TargetCard == null)
            {
                return false;
            }

            if (!TargetCard.IsSameCard(compareTarget.TargetCard))
            {
                return false;
            }

            return true;
        }
    }
}
