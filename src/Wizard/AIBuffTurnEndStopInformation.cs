/*
 * Records a card whose status a buff changed, and at turn end removes that card's temporary buff
 * unless no card was set.
 */
namespace Wizard
{
    /*
     * Buffによって変化があったAIへのTurnEnd時処理記録情報
     */
    public class AIBuffTurnEndStopInformation : AITurnEndStopInformationBase
    {
        public AIBuffTurnEndStopInformation(AIVirtualCard card) : base(card)
        {
            Type = AITurnEndInfoType.STATUS_CHANGE;
        }

        public override void ExecuteReservedAction()
        {
            if(TargetCard == null)
            {
                return;
            }

            TargetCard.RemoveTempBuff();
        }
    }
}
