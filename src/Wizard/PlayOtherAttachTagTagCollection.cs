/*
 * Builds receiver information for attach tags that fire when a card is played. Each tag must pass
 * its own condition. Its AIPlayAttachTag arguments must then accept the acting card as a legal
 * trigger. One receiver entry is created per qualifying tag. The caller supplies the field, which
 * may differ from the owner's own field.
 */
using System.Collections.Generic;

namespace Wizard
{
    public class PlayOtherAttachTagTagCollection : TagCollection
    {
        public PlayOtherAttachTagTagCollection()
        {
        }
        private PlayOtherAttachTagTagCollection(PlayOtherAttachTagTagCollection param)
            : base(param)
        {
        }

        public override TagCollection Clone()
        {
            return new PlayOtherAttachTagTagCollection(this);
        }

        public List<AIAttachTagReceiverInformation> GetConditionPassedAttachTagReceiverInfoList(AIVirtualCard owner, AIVirtualField field, List<int> playPtn, AISituationInfo situation)
        {
            // Only PLAY actions can produce receivers, so anything else returns null. The
            // situation must be non-null here, because it is read before any check.
            if (situation.ActionType != AIOperationType.PLAY)
            {
                return null;
            }
            // The trigger check is given a one-element list holding just the acting card.
            List<AIVirtualCard> cardList = new List<AIVirtualCard>
            {
                situation.Actor
            };
            // Created lazily. When no tag qualifies the caller receives null, not an empty list,
            // so callers have to test for null.
            List<AIAttachTagReceiverInformation> result = null;
            for (int i = 0; i < TagList.Count; i++)
            {
                AIPlayTag aIPlayTag = TagList[i];
                if (aIPlayTag.CheckCondition(owner, playPtn, field, situation))
                {
                    AIPlayAttachTag aIPlayAttachTag = aIPlayTag.ArgumentExpressions as AIPlayAttachTag;
                    if (aIPlayAttachTag.CheckTriggerLegal(cardList, owner, playPtn, situation, true))
                    {
                        if (result == null)
                        {
                            result = new List<AIAttachTagReceiverInformation>();
                        }
                        // Receivers are appended in tag order, one per qualifying tag. Two
                        // qualifying tags give two entries.
                        result.Add(aIPlayAttachTag.CreateReceiverInformation(owner, playPtn, situation));
                    }
                }
            }
            return result;
        }

    }
}
