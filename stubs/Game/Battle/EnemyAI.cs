// Stands in for the battle's computer opponent (EnemyAI): it keeps the field it simulates, gives
// a card its AI tags from the master, and asks the tag collections and policies for their values.
using System.Collections.Generic;

namespace Wizard
{
    public class EnemyAI
    {
        public static readonly List<int> EmptyPlayPtn = new List<int>();

        public AIVirtualField CurrentVirtualField { get; set; }

        public AIDelayTurnEndTimePolicyCollection DelayTurnEndTimePolicies { get; } = new AIDelayTurnEndTimePolicyCollection();

        /// <summary>Builds the card's AI tags from its master row.</summary>
        public void SetupTags(AIVirtualCard card, AICardDataAsset asset)
        {
            foreach (var tagAsset in asset.TagList)
            {
                card.TagCollectionContainer.AddTag(AIPlayTagInitializingUtility.CreateAIPlayTagFromWords(tagAsset.Type, tagAsset.Condition, tagAsset.Arg));
            }
        }

        /// <summary>The play bonus of a hand card: its PlayBonus tags summed.</summary>
        public float EvaluatePlay(AIVirtualCard card, List<int> playPtn)
        {
            var bonus = card.TagCollectionContainer.GetTagCollection(AIPlayTagType.PlayBonus) as PlayBonusTagCollection;
            return bonus == null ? 0f : bonus.GetPlayBonus(card, playPtn, new AISituationInfo(card, AIOperationType.PLAY));
        }

        /// <summary>Seconds to wait before ending the turn, from the delay policies.</summary>
        public float GetTurnEndDelay(AIVirtualCard leader)
        {
            return DelayTurnEndTimePolicies.GetDelayTime(leader, EmptyPlayPtn);
        }
    }
}
