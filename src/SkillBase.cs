/*
 * Base for every skill. The constructor keeps the SkillParameter, parses the option string into
 * OptionValue and builds ApplyingTargetFilter from the target string. Activate is the entry point:
 * it raises OnSkillStart, runs the subclass's Start on the same target list, then chains each
 * OnSkillEnd handler's vfx after Start's in one sequential player. BuffInfoContainer pairs a
 * target card and its BuffInfo with a saved number or an attached skill, so a subclass can later
 * undo what it changed. AddBuffInfoIfNeeded adds a buff for this skill to a card only when the
 * card has none yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Wizard.Battle.Resource;
using Wizard.Battle.View.Vfx;

/// <summary>
/// スキルの基底。カードのスキルパラメーターとオプション文字列から作られ、スキルプロセッサーに発動される
/// </summary>
public abstract class SkillBase
{
    public const string OPTION_NULL = "null";

    /// <summary>
    /// 発動時の引数
    /// </summary>
    public class CallParameter
    {
        public readonly SkillProcessor skillProcessor;
        public readonly IEnumerable<BattleCardBase> targetCards;

        public CallParameter(SkillProcessor skillProcessor, IEnumerable<BattleCardBase> targetCards)
        {
            this.skillProcessor = skillProcessor;
            this.targetCards = targetCards;
        }
    }

    /// <summary>
    /// 付与した先のカードとバフ。Stopや失った時に戻すために覚えておく
    /// </summary>
    public class BuffInfoContainer
    {
        public readonly BattleCardBase _targetCard;
        public readonly BuffInfo _buffInfo;
        public readonly int _intValue;
        public readonly string _stringValue;
        /// <summary>For an attach skill: the skill it gave the target.</summary>
        public readonly SkillBase _attachSkill;

        /// <summary>
        /// value1 becomes _attachSkill only when it is a SkillBase, and null otherwise. intValue
        /// defaults to -1 and stringValue to the empty string.
        /// </summary>
        public BuffInfoContainer(BattleCardBase targetCard, BuffInfo buffInfo, int intValue = -1, string stringValue = "", object value1 = null, int value2 = 0, object value3 = null, object value4 = null, object value5 = null, object value6 = null)
        {
            _targetCard = targetCard;
            _buffInfo = buffInfo;
            _intValue = intValue;
            _stringValue = stringValue;
            _attachSkill = value1 as SkillBase;
        }
    }

    public SkillParameter SkillPrm { get; private set; }
    public SkillOptionValue OptionValue { get; private set; }
    /// <summary>
    /// GetBuffInfoContainer returns this same list, not a copy, so changes made through it are seen
    /// here.
    /// </summary>
    public List<BuffInfoContainer> buffInfoContainer = new List<BuffInfoContainer>();

    public List<BuffInfoContainer> GetBuffInfoContainer()
    {
        return buffInfoContainer;
    }

    /// <summary>The attach skill that gave this skill to its card; null for the card's own skill.</summary>
    public SkillBase GetAttachSkill { get; set; }

    /// <summary>True for a skill given to one card alone (not to every copy of it).</summary>
    public bool HasIndividualId { get; set; }
    public List<SkillPreprocessBase> PreprocessList { get; } = new List<SkillPreprocessBase>();

    /// <summary>スキルパラメーターの対象文字列から作るターゲットフィルター</summary>
    public SkillTargetFilterBase ApplyingTargetFilter { get; private set; }
    /// <summary>発動するごとにバトルが振る番号</summary>
    public int PublishedActiveSkillCount { get; set; }
    /// <summary>
    /// Changed only through SetInvoked.
    /// </summary>
    public bool IsInvoked { get; private set; }
    /// <summary>何か効果を与えたか</summary>
    public bool IsActivity { get; protected set; }
    /// <summary>ランダムを使ったか</summary>
    public bool UsedRandom { get; protected set; }
    /// <summary>ドロー時に発動するスキルなら0以外</summary>
    public int OnWhenDraw { get { return SkillPrm.buildInfo._timing == "when_draw" ? 1 : 0; } }
    /// <summary>自分か他のカードの回復時に発動するスキルなら1ビット目が立つ</summary>
    public uint OnWhenHealingSelfAndOtherStart { get { return SkillPrm.buildInfo._timing == "when_healing" ? 1u : 0u; } }
    /// <summary>作るカードを公開するか(is_openオプション)</summary>
    public bool IsOpen { get { return OptionValue.GetOption(SkillFilterCreator.ContentKeyword.is_open) == ContentKeywordExt.ToStringCustom(SkillFilterCreator.ContentKeyword._true); } }
    /// <summary>予測中はログを出さない</summary>
    public bool IsBattleLog { get { return !BattleManagerBase.IsForecast; } }
    public virtual bool IsTargetIndicate { get { return true; } }
    public virtual bool IsAllowDestroyTarget { get { return false; } }

    /// <summary>
    /// Both events receive the same SkillConditionCheckerOption instance, which Activate creates
    /// fresh for each call.
    /// </summary>
    public event Action<SkillBase, List<BattleCardBase>, SkillConditionCheckerOption> OnSkillStart;
    public event Func<SkillBase, List<BattleCardBase>, SkillConditionCheckerOption, SkillProcessor, VfxBase> OnSkillEnd;

    protected SkillBase(SkillParameter skillPrm, string option)
    {
        SkillPrm = skillPrm;
        OptionValue = new SkillOptionValue(option);
        // The filter comes from buildInfo._target, not from the option string. An empty or
        // unrecognised target leaves it null.
        ApplyingTargetFilter = SkillFilterCreator.CreateTargetFilter(skillPrm.buildInfo._target);
    }

    /// <summary>
    /// Subclasses act on parameter.targetCards here and return their vfx. Activate wraps that vfx
    /// in a SequentialVfxPlayer.
    /// </summary>
    public abstract VfxWithLoading Start(CallParameter parameter);

    /// <summary>
    /// The default has nothing to undo and returns the shared null vfx.
    /// </summary>
    public virtual VfxWithLoading Stop(SkillProcessor skillProcessor)
    {
        return NullVfxWithLoading.GetInstance();
    }

    /// <summary>
    /// 発動: 開始イベント、Start、終了イベントの順
    /// </summary>
    public VfxBase Activate(SkillProcessor skillProcessor, List<BattleCardBase> targetCards)
    {
        // One option per activation, so the start and end handlers of a call share it, but
        // separate calls do not.
        var option = new SkillConditionCheckerOption();
        if (OnSkillStart != null)
        {
            OnSkillStart(this, targetCards, option);
        }
        // Start runs after every start handler, and its vfx is the first entry in the sequence.
        var vfx = SequentialVfxPlayer.Create(Start(new CallParameter(skillProcessor, targetCards)));
        if (OnSkillEnd != null)
        {
            // Each end handler is called separately through GetInvocationList so every returned
            // VfxBase is kept. Calling the multicast delegate directly would return only the last
            // handler's result.
            foreach (Func<SkillBase, List<BattleCardBase>, SkillConditionCheckerOption, SkillProcessor, VfxBase> end in OnSkillEnd.GetInvocationList())
            {
                vfx.Register(end(this, targetCards, option, skillProcessor));
            }
        }
        return vfx;
    }

    public void SetInvoked(bool isInvoked)
    {
        IsInvoked = isInvoked;
    }

    /// <summary>
    /// 全スキルを作り終えた時
    /// </summary>
    public virtual void SkillCreateEnd()
    {
    }

    /// <summary>
    /// 対象がスキルを失った時に付与を戻す処理を登録する
    /// </summary>
    public virtual void SetOnLoseEvent(BattleCardBase targetCard, BuffInfo buff, BuffInfoContainer container)
    {
    }

    /// <summary>
    /// このスキルのバフを対象に付ける(既に付いていればそれを返す)
    /// </summary>
    protected BuffInfo AddBuffInfoIfNeeded(BattleCardBase card)
    {
        // Matches on the Skill reference, so each skill instance gets its own buff even when
        // several skills touch one card.
        var buffInfo = card.BuffInfoList.FirstOrDefault(b => b.Skill == this);
        if (buffInfo == null)
        {
            // The buff carries the owner card's base card id, not the target's.
            buffInfo = new BuffInfo(SkillPrm.ownerCard.BaseParameter.BaseCardId, this);
            card.AddBuffInfo(buffInfo);
        }
        return buffInfo;
    }

    /// <summary>
    /// スキル発動エフェクト。絵は無いので読み込みも再生も空
    /// </summary>
    protected VfxWithLoading CreateSkillEffect(IBattleResourceMgr resourceMgr, IEnumerable<BattleCardBase> targetCards, bool isShowOwner = true)
    {
        return VfxWithLoadingSequential.Create();
    }

    /// <summary>
    /// クラスのバフ表示を更新する(表示は無い)
    /// </summary>
    protected void UpdateClassBuffIfActive(BattleCardBase card)
    {
    }
}
