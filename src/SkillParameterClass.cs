/*
 * Holds, fixed at construction, the context a skill is built with: its owner card, that card's own
 * and opposing battle players, the battle resource manager and the build info.
 */
using Wizard.Battle.Resource;

/// <summary>
/// スキル用定数構造体。スキルを持つカード、そのカードの両プレイヤー、スキルパラメーター
/// (SkillParameter.cs holds the parameter filters; this file holds the class of that name.)
/// </summary>
public class SkillParameter
{
    public readonly BattleCardBase ownerCard;
    public readonly BattlePlayerBase selfBattlePlayer;
    public readonly BattlePlayerBase opponentBattlePlayer;
    public readonly IBattleResourceMgr resourceMgr;
    public readonly SkillBuildInfo buildInfo;

    /// <summary>
    /// Stores each argument unchecked, so a null passed in stays null in its field.
    /// </summary>
    public SkillParameter(BattleCardBase ownerCard, BattlePlayerBase selfBattlePlayer, BattlePlayerBase opponentBattlePlayer, IBattleResourceMgr resourceMgr, SkillBuildInfo buildInfo)
    {
        this.ownerCard = ownerCard;
        this.selfBattlePlayer = selfBattlePlayer;
        this.opponentBattlePlayer = opponentBattlePlayer;
        this.resourceMgr = resourceMgr;
        this.buildInfo = buildInfo;
    }
}
