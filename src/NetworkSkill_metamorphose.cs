/*
 * Network metamorphose skill that records transform-target card IDs for battle recovery. For the
 * opponent's deck-target candidate variant, it takes the candidate list from received unapproved
 * data instead of drawing one. GetMetamorphoseCardIdList sets _isSkipLottery when a received card
 * carries key card IDs, and LotteryRandomSelectMetamorphoseCardId then reads IDs by index instead
 * of filtering at random. SkillCreateEnd hooks network events: the player's side adds unapproved
 * events after the skill ends, and the opponent's side registers a lottery and a validation for
 * each target before the skill starts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 変身
/// </summary>
public class NetworkSkill_metamorphose : Skill_metamorphose
{
    private bool _isSkipLottery = false;                                                            // 抽選をスキップするか
    public List<int> MetamorphoseIdList { get; private set; }                                       // 変身対象

    public override bool IsTargetIndicate { get { return false; } }

    public NetworkSkill_metamorphose(SkillParameter skillPrm, string option) : base(skillPrm, option) { }
    public override VfxWithLoading Start(CallParameter parameter)
    {
        // Reset on every Start, so the IDs added by RecordMetamorphoseInfo cover only this
        // activation.
        MetamorphoseIdList = new List<int>();
        return base.Start(parameter);
    }
    #region バトル復帰情報の設定
    // 変身（メタモルボール等）----------------------------------------------------------
    // バトル復帰用に、変身対象のカードの情報を記録しておく
    protected override void RecordMetamorphoseInfo(int cardId)
    {
        MetamorphoseIdList.Add(cardId);
    }
    // ランダムで使用するカードの一覧を返す
    public override List<int> GetMetamorphoseCardIdList()
    {
        // 対戦相手のみカードIDを取得する処理を変更する
        if (!SkillPrm.ownerCard.IsPlayer &&
             RegisterTool.IsMetamorphoseOptionTargetDeckSkill(this))
        {
            // The first unapproved entry with a non-empty key card ID list supplies the
            // candidates, and any later entries are ignored.
            CardDataModel target = ((NetworkBattleManagerBase)BattleManagerBase.GetIns()).networkBattleData.GetReceiveData().unapprovedList.
                FirstOrDefault(c => c.SkillKeyCardIdList.Count() > 0);
            if (target != null)
            {
                // This flag stays set on the instance once set here, so later lotteries on this
                // instance also read by index.
                _isSkipLottery = true;
                return target.SkillKeyCardIdList;
            }
            // With no received entry, an empty list is returned and the lottery flag is left as it
            // was.
            return new List<int>();
        }
        return base.GetMetamorphoseCardIdList();
    }
    protected override int LotteryRandomSelectMetamorphoseCardId(int randomCount, List<int> metamorphoseCardIdList, int index)
    {
        if (_isSkipLottery)
        {
            // An index past the received list yields -1. For example, a list of 2 IDs with index 2
            // returns -1.
            if (metamorphoseCardIdList.Count <= index)
            {
                return -1;
            }
            return metamorphoseCardIdList[index];
        }
        // Normal path: the random filter runs with randomCount over the list, and the first result
        // is taken, or the default value if the filter returns none.
        return SkillRandomSelectFilter.Filtering(randomCount, metamorphoseCardIdList, SkillPrm.ownerCard.SelfBattlePlayer.BattleMgr).FirstOrDefault();
    }

    #endregion

    // 変身
    public override void SkillCreateEnd()
    {
        // The base setup runs first, and the extra network hooks below apply only to skills with
        // the deck-target candidate option.
        base.SkillCreateEnd();

        // 変身先候補指定オプション付きの変身がある場合 
        if (!RegisterTool.IsMetamorphoseOptionTargetDeckSkill(this))
        {
            return;
        }

        if (SkillPrm.ownerCard.IsPlayer)
        {
            OnSkillEnd += NetworkBattleGenericTool.Event_SetupPlayerUnapprovedAddEvent;
        }
        else
        {
            OnSkillStart += (s, targets, option) =>
            {
                for (int i = 0; i < targets.Count; i++)
                {
                    // Each target is handled on its own and validated with its position i, so the
                    // order of targets matters.
                    var unapprovedCard = NetworkBattleGenericTool.MakeRegisterLotAndRandomAdvance(s, new List<BattleCardBase>() { targets[i] }, option);
                    ((NetworkBattleManagerBase)BattleManagerBase.GetIns())._networkBattleSetupCardEventBase.AddMetamorphoseOptionTargetDeckValidateCard(s, unapprovedCard, i);
                }
            };
        }
    }
}
