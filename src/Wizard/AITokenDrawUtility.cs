/*
 * Creates a token card from its id and adds it to the ally or enemy hand of a virtual AI field,
 * skipping the draw when that hand already holds nine cards. On the enemy side the field's
 * IsLatestActionField flag chooses between a card built by ParamQuery.processToken and an
 * EnemyHandVirtualCard. In every branch that draws, InitAtDrawToken is called after the card is
 * already in the hand.
 */
using System;
using System.Linq;

namespace Wizard
{
    public static class AITokenDrawUtility
    {
        private const int HAND_CARD_MAX = 9;

        public static void ExecuteTokenDraw(AIVirtualCard tagOwner, AISituationInfo situation, AIVirtualField field, int tokenId, bool isAlly)
        {
            BattleCardBase cardSource = field.AI.tokenManager.GetTokenFromId(tokenId, isAlly);

            // An unknown token id is logged and nothing is drawn.
            if (cardSource == null)
            {
                AIConsoleUtility.LogError(string.Format("AITokenDrawUtility.ExecuteTokenDraw() error!! tokenCard:{0} is null", tokenId));
                return;
            }

            if (isAlly)
            {
                // A full hand drops the draw silently, with no log.
                if (field.AllyHandCards.Count < HAND_CARD_MAX)
                {
                    AIVirtualCard newVirtualCard = field.ParamQuery.processToken(cardSource, field, null);
                    newVirtualCard.AddToHand();
                    newVirtualCard.InitAtDrawToken(tagOwner, situation);
                }
            }
            else
            {
                if (field.GetEnemyHandCardList().Count < HAND_CARD_MAX)
                {
                    if (field.IsLatestActionField)
                    {
                        // 最新アクションを行うタイミングでは敵の引いたカードは即時反映
                        AIVirtualCard newVirtualCard = field.ParamQuery.processToken(cardSource, field, null);
                        field.GetEnemyHandCardList().Add(newVirtualCard);
                        newVirtualCard.InitAtDrawToken(tagOwner, situation);
                    }
                    else
                    {
                        // 最新アクションを行うまでは敵の引いたカードはHand風に扱う
                        EnemyHandVirtualCard newHandVirtualCard = new EnemyHandVirtualCard(cardSource, field);
                        field.GetEnemyHandCardList().Add(newHandVirtualCard);
                        newHandVirtualCard.InitAtDrawToken(tagOwner, situation);
                    }
                }
            }
        }
    }
}
