// Stands in for the battle's computer opponent (EnemyAI): it keeps the field it simulates, gives
// a card its AI tags from the master, and asks the tag collections and policies for their values.
using System.Collections.Generic;

namespace Wizard
{
    public class EnemyAI
    {
        public static readonly List<int> EmptyPlayPtn = new List<int>();

        public const AIOperationType AI_CARD_ACTION_TYPE_ATTACK = AIOperationType.ATTACK;

        /// <summary>True when a is larger than b by more than rounding.</summary>
        public static bool IsLargerThan(float a, float b)
        {
            return a - b > 0.0001f;
        }

        /// <summary>The card's base id, as the card master gives it.</summary>
        public static int GetBaseId(int cardId)
        {
            return CardBasePrm.Get(cardId).BaseCardId;
        }

        /// <summary>The AI's turns so far, and the player it plays against.</summary>
        public int TurnCount { get; set; }

        public BattlePlayerBase OPPONENT { get; set; }

        private AIVirtualField _currentVirtualField;

        /// <summary>The field the AI simulates on; it is given the AI and its query.</summary>
        public AIVirtualField CurrentVirtualField
        {
            get { return _currentVirtualField; }
            set
            {
                _currentVirtualField = value;
                if (value != null)
                {
                    value.AI = this;
                    value.ParamQuery = ParamQuery;
                }
            }
        }

        public BattleTokenManager tokenManager = new BattleTokenManager();

        public AIParamQuery ParamQuery { get; } = new AIParamQuery();

        /// <summary>What the play patterns tried this turn did (played cards, draws).</summary>
        public AIPlayPtnRecorder PlayPtnRecorder { get; } = new AIPlayPtnRecorder();

        public AIDelayTurnEndTimePolicyCollection DelayTurnEndTimePolicies { get; } = new AIDelayTurnEndTimePolicyCollection();

        /// <summary>Builds the card's AI tags from its master row.</summary>
        public void SetupTags(AIVirtualCard card, AICardDataAsset asset)
        {
            foreach (var tagAsset in asset.TagList)
            {
                card.TagCollectionContainer.AddTag(AIPlayTagInitializingUtility.CreateAIPlayTagFromWords(tagAsset.Type, tagAsset.Condition, tagAsset.Arg));
            }
        }

        /// <summary>Tags removed in the battle, to remove again from the cards of the fields the AI builds.</summary>
        public AIRemovedTagCollection RemovedTagCollection { get; } = new AIRemovedTagCollection();

        /// <summary>Tags the cards' skills attached in the battle, the skills' generated tags, and what the battle told the AI.</summary>
        public AIAttachedTagCollection AttachedTagCollection { get; } = new AIAttachedTagCollection();
        public AIGenerateTagOwnerTable GenerateTagOwnerTable { get; } = new AIGenerateTagOwnerTable();
        public AIBattleInfoReceivedData BattleInfoReceivedData { get; } = new AIBattleInfoReceivedData();
        public AIAttachedEventRecordCollection AttachedEventRecordCollection { get; } = new AIAttachedEventRecordCollection();

        /// <summary>The targets the battle's random skills chose since the field was last updated.</summary>
        public List<BattleCardBase> SelectedSkillTargets { get; } = new List<BattleCardBase>();

        /// <summary>The battle played originalCard (as playCard) on selectedCards: its attach styles and tags go onto the field.</summary>
        public void OnSetCardSuccess(BattleCardBase originalCard, BattleCardBase playCard, IEnumerable<BattleCardBase> selectedCards)
        {
            AIAttachTagExecutingInformation information = null;
            AIAttachSkillUtility.OnSetCardSuccess(originalCard, playCard, selectedCards, CurrentVirtualField, CurrentVirtualField.BestPlayPtn, true, ref information);
            if (information != null)
            {
                AIAttachSkillUtility.ExecuteAttachTagOnField(information, CurrentVirtualField, AttachedTagCollection);
            }
        }

        /// <summary>Before the battle runs skills: the random heal attach tags' skills record the targets they choose.</summary>
        public void BeforeSkillProcess()
        {
            AIAttachRandomSelectEvent.AttachEventToRandomAttachTagHolders(CurrentVirtualField, SelectedSkillTargets, AttachedEventRecordCollection, AttachedTagCollection);
        }

        /// <summary>The battle's board changed as diff tells: the AI's field takes the tags and counts of the change.</summary>
        public void OnFieldChanged(AIFieldDiffSituationInfo diff)
        {
            AIVirtualFieldInitializeUtility.ExecuteAIProcesses(CurrentVirtualField, diff, SelectedSkillTargets, AttachedTagCollection, RemovedTagCollection, CurrentVirtualField.ActivateCountRecorder, GenerateTagOwnerTable, BattleInfoReceivedData);
            SelectedSkillTargets.Clear();
        }

        /// <summary>What a new field built from the battle takes over from the current one.</summary>
        public AIVirtualFieldBuildParameterCollction CreateFieldBuildParameter()
        {
            return AIVirtualFieldInitializeUtility.GenerateBuildParameter(CurrentVirtualField, AttachedTagCollection, RemovedTagCollection);
        }

        /// <summary>The battle tells the AI that attacker is about to attack target.</summary>
        public void OnBeforeAttack(BattleCardBase attacker, BattleCardBase target)
        {
            AIRemoveTagUtility.OnBeforeAttack(attacker, target, CurrentVirtualField, RemovedTagCollection);
        }

        /// <summary>The play bonus of a hand card: its PlayBonus tags summed.</summary>
        public float EvaluatePlay(AIVirtualCard card, List<int> playPtn)
        {
            var bonus = card.TagCollectionContainer.GetTagCollection(AIPlayTagType.PlayBonus) as PlayBonusTagCollection;
            return bonus == null ? 0f : bonus.GetPlayBonus(card, playPtn, new AIPlayEvaluationInfo(card, null, null));
        }

        /// <summary>Seconds to wait before ending the turn, from the delay policies.</summary>
        public float GetTurnEndDelay(AIVirtualCard leader)
        {
            return DelayTurnEndTimePolicies.GetDelayTime(leader, EmptyPlayPtn);
        }
    }
}
