/*
 * Decides whether a target card is shielded from selection by the owner's CantBeAttacked tags.
 * Each such tag yields a comparison kind from its argument at index 0 and a threshold from index
 * 1. The kind picks which of the target's Life or Attack is compared, and how. The first tag whose
 * comparison holds returns true, and otherwise the result is false.
 */
using System;
using System.Collections.Generic;

namespace Wizard
{
    public class CantBeAttackedTagCollection : TagCollection
    {
        public CantBeAttackedTagCollection()
        {
        }

        private CantBeAttackedTagCollection(CantBeAttackedTagCollection param) : base(param)
        {
        }

        public override TagCollection Clone()
        {
            return new CantBeAttackedTagCollection(this);
        }

        /// <summary>
        /// カードが選択を受けないタグについてのチェック
        /// </summary>
        public bool CantBeAttacked(AIVirtualCard owner , AIVirtualCard target, List<int> playPtn , AIVirtualField field)
        {
            // There is no HasTag or null-owner guard here; an empty list simply skips the loop and
            // returns false.
            int tagCount = TagList.Count;
            for (int i = 0; i < tagCount; i++)
            {
                AIPlayTag tag = TagList[i];
                // Null entries and tags of any other type are skipped.
                if((tag != null) && (tag.Type == AIPlayTagType.CantBeAttacked))
                {
                    // Argument 0 is cast through int to the comparison enum, and argument 1 is
                    // truncated to an int threshold, so 3.7 becomes 3.
                    AIScriptTokenArgType type = (AIScriptTokenArgType)(int)tag.EvalArg(owner, playPtn, field, null , 0);
                    int eval = (int)tag.EvalArg(owner, playPtn, field, null , 1);
                    // For example, ATK_SUP with threshold 2 returns true for a target with Attack
                    // 3. Attack 2 breaks out and moves on to the next tag.
                    switch (type)
                    {
                        case AIScriptTokenArgType.LIFE_INF:
                            if (target.Life < eval) // ライフ<n
                            {
                                return true;
                            }
                            break;
                        case AIScriptTokenArgType.ATK_INF:
                            if (target.Attack < eval) // アタック<n
                            {
                                return true;
                            }
                            break;
                        case AIScriptTokenArgType.LIFE_SUP:
                            if (target.Life > eval) // ライフ>n
                            {
                                return true;
                            }
                            break;
                        case AIScriptTokenArgType.ATK_SUP:
                            if (target.Attack > eval) // アタック>n
                            {
                                return true;
                            }
                            break;
                        case AIScriptTokenArgType.ATK_EQL:
                            if (target.Attack == eval) // アタック=n
                            {
                                return true;
                            }
                            break;
                        case AIScriptTokenArgType.LIFE_EQL:
                            if (target.Life == eval) // ライフ=n
                            {
                                return true;
                            }
                            break;
                        // An unrecognised kind never blocks selection; the loop moves on to the
                        // next tag.
                        default:
                            break;
                    }
                }
            }

            return false;
        }
        
    }
}
