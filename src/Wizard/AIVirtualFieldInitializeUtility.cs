/*
 * Applies the follow-up bookkeeping for one skill's direct field changes to a simulated field.
 * ExecuteAIProcesses maps player-selected cards onto the field's virtual cards. It then attaches
 * summon tags to newly arrived in-play cards, drops temporary tags linked to cards that left, and
 * replays buff, damaged and heal counts into the activation recorder. Tag generation runs last.
 * The attached-tag collection is shared across these steps, so later steps see what earlier ones
 * added or removed. GenerateBuildParameter separately bundles the tag collections with the field's
 * recorders into the parameter set used to rebuild a field.
 */
using System.Collections.Generic;

namespace Wizard
{
    /// <summary>
    /// [AI] AIフィールドの更新計算を支援する処理群をまとめたクラス
    /// </summary>
    public static class AIVirtualFieldInitializeUtility
    {
        /// <summary>
        /// [AI] タグを付与する処理とタグを取り除く処理を実行する
        /// </summary>
        /// <param name="field">[AI] 適応先の仮想フィールド</param>
        /// <param name="diff">[AI] スキル実行が直接もとで起こった変化を表す情報</param>
        /// <param name="selectedSkillTargets">[AI] プレイヤーが選んだスキルターゲット</param>
        /// <param name="attachedTagCollection">[AI] スキルが付与したタグを管理しているリスト</param>
        /// <param name="removedTagCollection">[AI] 取り外されたタグリストを保存している変数</param>
        /// <param name="activateCountRecorder">[AI] スキルの効果発動を記録し、引数の値を参照して計算する処理</param>
        /// <param name="generateTagOwnerTable">[AI] タグを発生させたスキルの位置を記録するリスト</param>
        /// <param name="battleInfoReceivedData">[AI] 盤面の状態変化に関する受信情報</param>
        public static void ExecuteAIProcesses(AIVirtualField field, AIFieldDiffSituationInfo diff, List<BattleCardBase> selectedSkillTargets, AIAttachedTagCollection attachedTagCollection, AIRemovedTagCollection removedTagCollection, AISkillActivateCountRecorder activateCountRecorder, AIGenerateTagOwnerTable generateTagOwnerTable, AIBattleInfoReceivedData battleInfoReceivedData)
        {
            // Targets are resolved before the other steps because only the heal step uses them,
            // passing them to tag attachment; the result is null when the input is null or when no
            // selected card is found on this field.
            List<AIVirtualCard> selectedTargets = GetVirtualSelectedSkillTargets(selectedSkillTargets, field);

            // The steps run in a fixed order on the same attachedTagCollection, so tags attached
            // for summoned cards here already exist when tags are removed for departed cards on
            // the next line.
            ExecuteSummonAttachTagToNewAddedInplayCards(diff, field, attachedTagCollection);
            ExecuteAIProcessToNewLeftCards(diff, field, attachedTagCollection);
            // Buff and damaged counts go only to the recorder; heal also touches the field's heal
            // recorder and tags, which is why it takes more arguments.
            ExecuteAllIncrementBuff(diff, activateCountRecorder);
            ExecuteAllIncrementDamaged(diff, activateCountRecorder);
            ExecuteAllIncrementHeal(diff, field, selectedTargets, attachedTagCollection, activateCountRecorder);

            // battleInfoReceivedData is dereferenced without a null check, so callers must always
            // supply it.
            AIGenerateTagUtility.ExecuteGenerateTag(diff, field, attachedTagCollection, removedTagCollection, generateTagOwnerTable, battleInfoReceivedData.AttachedInfoReceiveCollection);
        }

        /// <summary>
        /// [AI] フィールドのデータを複製するための情報を生成して返す
        /// </summary>
        /// <param name="field">[AI] 複製元の情報生成に使用するフィールド</param>
        /// <param name="attachedTagCollection">[AI] タグの情報を管理している参照情報オブジェクト</param>
        /// <param name="removedTagCollection">[AI] 取り除いたタグを管理している参照オブジェクト</param>
        /// <returns>[AI] フィールドのデータ複製で使用する情報一式</returns>
        public static AIVirtualFieldBuildParameterCollction GenerateBuildParameter(AIVirtualField field, AIAttachedTagCollection attachedTagCollection, AIRemovedTagCollection removedTagCollection)
        {
            // With a null field the heal recorders, cannot-play list and turn-end stop container
            // come out null, while both tag collections are passed through as given.
            var buildParam = new AIVirtualFieldBuildParameterCollction()
            {
                AttachedTagCollection = attachedTagCollection,
                RemovedTagCollection = removedTagCollection,
                HealRecorderCollection = field == null ? null : field.HealRecorderCollection,
                CannotPlayInfoList = field == null ? null : field.CannotPlayInformationList,
                TurnEndStopInfoContainer = field == null ? null : field.TurnEndStopInfoContainer,
            };
            return buildParam;
        }
        #region local methods
        /// <summary>
        /// [AI] プレイヤーが入力した選択情報から適応先のフィールドで使用されているカードを渡す
        /// </summary>
        /// <param name="selectedSkillTargets">[AI] プレイヤーが選んだスキルターゲット</param>
        /// <param name="field">[AI] 適応先のフィールド</param>
        /// <returns>[AI] 適応先フィールドで使用されているスキルターゲット</returns>
        private static List<AIVirtualCard> GetVirtualSelectedSkillTargets(List<BattleCardBase> selectedSkillTargets, AIVirtualField field)
        {
            // A null input returns null at once; an empty list also yields null, since
            // selectedTargets is only assigned when a match is found.
            if (selectedSkillTargets == null)
            {
                return null;
            }
            List<AIVirtualCard> selectedTargets = null;
            for (int i = 0; i < selectedSkillTargets.Count; i++)
            {
                var selected = selectedSkillTargets[i];
                // Cards with no virtual counterpart on this field are skipped silently rather than
                // failing the whole selection.
                var vSelected = FindVirtualCardFromField(selected, field);
                if (vSelected != null)
                {
                    selectedTargets = AIParamQuery.AddElementToList(vSelected, selectedTargets, false);
                }
            }
            return selectedTargets;
        }
        /// <summary>
        /// [AI] プレイの結果、新規に場に出現したカードにタグを付与する
        /// </summary>
        /// <param name="situation">[AI] シチュエーションの計算状態</param>
        /// <param name="field">[AI] 対象のフィールド</param>
        /// <param name="attachedTagCollection">[AI] タグに関する情報を記録するオブジェクト</param>
        private static void ExecuteSummonAttachTagToNewAddedInplayCards(AIFieldDiffSituationInfo situation, AIVirtualField field, AIAttachedTagCollection attachedTagCollection)
        {
            // A null list means no card entered play, so no summon processing happens.
            if (situation.NewAddedInplayCardsWithInplayIndex == null)
            {
                return;
            }
            for (int i = 0; i < situation.NewAddedInplayCardsWithInplayIndex.Count; i++)
            {
                var pair = situation.NewAddedInplayCardsWithInplayIndex[i];
                var card = pair.first;
                var inplayIndex = pair.second;
                // The new process info is registered and set as executing before the summon
                // lookup, so that lookup and the tag attachment below run with this card as the
                // current trigger source.
                var skillProcessInfo = situation.RegisterNewProcessInfo(card, AISituationTriggerInformation.TriggerType.Summon);
                situation.SetExecutingSkillProcess(skillProcessInfo);
                // No play pattern exists for a triggered summon, so the empty pattern is passed
                // together with the card's in-play index from the diff pair.
                var summonInfo = AIAttachSkillUtility.GetSummonAttachTagExecutingInfo(card, field, EnemyAI.EmptyPlayPtn, inplayIndex, situation);
                if (summonInfo != null)
                {
                    // The summoned card alone is the tag owner list, and no selected targets are
                    // passed for a summon.
                    var cards = new List<AIVirtualCard>() { card };
                    AIAttachSkillUtility.ExecuteAttachTagOnField(summonInfo, field, attachedTagCollection, null, cards, true);
                }
            }
        }
        /// <summary>
        /// [AI] カードがフィールドから離れたことによって発動する効果を適応可能な状態にする
        /// </summary>
        /// <param name="situation">[AI] シチュエーションの計算状態</param>
        /// <param name="field">[AI] 対象のフィールド</param>
        /// <param name="attachedTagCollection">[AI] タグに関する情報を記録するオブジェクト</param>
        private static void ExecuteAIProcessToNewLeftCards(AIFieldDiffSituationInfo situation, AIVirtualField field, AIAttachedTagCollection attachedTagCollection)
        {
            var newLeftInplayCardList = situation.NewLeftInplayCardList;
            // A null or empty list means no card left play, so no tags are touched.
            if (newLeftInplayCardList == null || newLeftInplayCardList.Count <= 0)
            {
                return;
            }
            for (int i = 0; i < newLeftInplayCardList.Count; i++)
            {
                var newLeftCard = newLeftInplayCardList[i];
                // Every class and in-play card is checked against each departed card, so the work
                // grows as left count times board size; for example, 2 departed cards and 5 board
                // cards give 10 removal calls.
                for (int j = 0; j < field.CardListSet.BothClassAndInplayCards.Count; j++)
                {
                    var setCard = field.CardListSet.BothClassAndInplayCards[j];
                    AIAttachSkillUtility.RemoveTemporarilyAttachedTagWhenLeave(setCard, field, newLeftCard, attachedTagCollection);
                }
            }
        }
        /// <summary>
        /// [AI] 変数buffに対し回数加算順を記録する
        /// </summary>
        /// <param name="situation">[AI] シチュエーションの計算状態</param>
        /// <param name="activateCountRecorder">[AI] スキルの効果発動を記録し、引数の値を参照して計算する処理</param>
        private static void ExecuteAllIncrementBuff(AIFieldDiffSituationInfo situation, AISkillActivateCountRecorder activateCountRecorder)
        {
            if (situation.BuffCountChangedInplayCardList == null)
            {
                return;
            }
            // Each pair holds a card and how many times its buff count changed in this diff.
            for (int i = 0; i < situation.BuffCountChangedInplayCardList.Count; i++)
            {
                var cardCountPair = situation.BuffCountChangedInplayCardList[i];
                var card = cardCountPair.first;
                var count = cardCountPair.second;
                // The recorder is incremented once per counted change; a pair with count 3
                // produces three IncrementBuff calls, and a count of 0 or less produces none.
                for (int j = 0; j < count; j++)
                {
                    activateCountRecorder.IncrementBuff(card, EnemyAI.EmptyPlayPtn, situation);
                }
            }
        }
        /// <summary>
        /// [AI] このシチュエーションにおいて変数damagedに対し回数加算順を記録する
        /// </summary>
        /// <param name="situation">[AI] シチュエーションの計算状態</param>
        /// <param name="activateCountRecorder">[AI] スキルの効果発動を記録し、引数の値を参照して計算する処理</param>
        private static void ExecuteAllIncrementDamaged(AIFieldDiffSituationInfo situation, AISkillActivateCountRecorder activateCountRecorder)
        {
            // This early return also skips the Gullias marking below, so that marking happens only
            // when a damaged list exists.
            if (situation.DamagedCountChangedInplayCardList == null)
            {
                return;
            }
            for (int i = 0; i < situation.DamagedCountChangedInplayCardList.Count; i++)
            {
                var cardCountPair = situation.DamagedCountChangedInplayCardList[i];
                var card = cardCountPair.first;
                var count = cardCountPair.second;
                for (int j = 0; j < count; j++)
                {
                    activateCountRecorder.IncrementDamaged(card, EnemyAI.EmptyPlayPtn, situation);
                }
            }
            // Each listed card is flagged in the recorder's Gullias checked list with true,
            // independent of the damage counts above.
            if (situation.GulliasSkillActivatedCardList != null)
            {
                for (int i = 0; i < situation.GulliasSkillActivatedCardList.Count; i++)
                {
                    activateCountRecorder.GulliasSkillCheckedList.TargetGulliasSkillActivated(situation.GulliasSkillActivatedCardList[i], true);
                }
            }
        }
        /// <summary>
        /// [AI] このシチュエーションにおいて回復に起因する変数とタグの効果を整理する
        /// </summary>
        /// <param name="situation">[AI] シチュエーションの計算状態</param>
        /// <param name="field">[AI] 計算対象のフィールド</param>
        /// <param name="selectedTargets">[AI] 回復スキルの対象リスト</param>
        /// <param name="attachedTagCollection">[AI] フィールド上の付与タグ</param>
        /// <param name="activateCountRecorder">[AI] スキルの発動状態を記録する計算記録オブジェクト</param>
        private static void ExecuteAllIncrementHeal(AIFieldDiffSituationInfo situation, AIVirtualField field, List<AIVirtualCard> selectedTargets, AIAttachedTagCollection attachedTagCollection, AISkillActivateCountRecorder activateCountRecorder)
        {
            if (situation.HealCountChangedInplayCardList == null)
            {
                return;
            }
            for (int i = 0; i < situation.HealCountChangedInplayCardList.Count; i++)
            {
                var cardCountPair = situation.HealCountChangedInplayCardList[i];
                var card = cardCountPair.first;
                int count = cardCountPair.second;
                // The healed card is wrapped as the sole tag owner and reused for every iteration
                // of the inner loop.
                var tagOwners = new List<AIVirtualCard>() { card };
                // Allies read the AI's own turn count and other cards read the opponent's turn, so
                // heal history is keyed by the turn of the card's side.
                var turn = card.IsAlly ? field.AI.TurnCount : field.AI.OPPONENT.Turn;
                for (int j = 0; j < count; j++)
                {
                    // The heal is written to the field's heal recorder only during the card's own
                    // turn, but tag attachment and the recorder increment below still run for
                    // every counted heal.
                    if (card.IsSelfTurn)
                    {
                        field.HealRecorderCollection.AppendHealCount(turn, card, card.IsAlly);
                    }
                    // The card's own SelfField is used here rather than the field parameter.
                    var healInfo = AIAttachSkillUtility.GetHealAttachTagExecutingInfo(card, card.SelfField, EnemyAI.EmptyPlayPtn, situation);
                    if (healInfo != null)
                    {
                        // Unlike the summon case, the player's selected targets are forwarded
                        // here, and the final flag is false instead of true.
                        AIAttachSkillUtility.ExecuteAttachTagOnField(healInfo, card.SelfField, attachedTagCollection, selectedTargets, tagOwners, false);
                    }
                    // A null situation is passed here, whereas the buff and damaged increments
                    // pass the current situation.
                    activateCountRecorder.IncrementHeal(card, EnemyAI.EmptyPlayPtn, null);
                }
            }
        }
        /// <summary>
        /// [AI] フィールド上から検索対象と同一のカードのシミュレーション用インスタンスを探して返す
        /// </summary>
        /// <param name="origin">[AI] 検索対象のカード</param>
        /// <param name="field">[AI] 検索対象のカードを探し出すフィールド</param>
        /// <returns>[AI] フィールド上にある検索対象のカード</returns>
        private static AIVirtualCard FindVirtualCardFromField(BattleCardBase origin, AIVirtualField field)
        {
            // All referable cards are searched first and the first IsEqual match is returned, so
            // an earlier entry wins if duplicates exist.
            for (int j = 0; j < field.CardListSet.AllReferableCards.Count; j++)
            {
                var vCard = field.CardListSet.AllReferableCards[j];
                if (vCard.IsEqual(origin))
                {
                    return vCard;
                }
            }
            // The enemy hand is searched only when no referable card matched.
            var handCards = field.GetEnemyHandCardList();
            for (int j = 0; j < handCards.Count; j++)
            {
                var vCard = handCards[j];
                if (vCard.IsEqual(origin))
                {
                    return vCard;
                }
            }
            // Returning null makes the caller drop this selection instead of adding a card from
            // the wrong field.
            return null;
        }
        #endregion
    }
}
