/*
 * Turns a SkillParameter into a skill by reflection. The buildInfo type name picks Skill_<name>,
 * or in a network battle NetworkSkill_<name> first if it exists. The option string goes to the
 * constructor.
 */
using System;

/// <summary>
/// カードのスキルパラメーターからスキルを作る。ネットワーク対戦ではNetworkSkill_(名前)があればそれを使う
/// </summary>
public static class SkillCreator
{
    public static SkillBase Create(SkillParameter skillPrm)
    {
        var name = skillPrm.buildInfo._type;
        var networkMgr = skillPrm.selfBattlePlayer.BattleMgr as NetworkBattleManagerBase;
        // Type.GetType with a bare name searches only the calling assembly and mscorlib, so skill
        // classes must have no namespace.
        var type = (networkMgr != null ? Type.GetType("NetworkSkill_" + name) : null) ?? Type.GetType("Skill_" + name);
        // 他のカードから写したスキル(skillオプションが写す種類)
        if (name == "copy")
        {
            type = typeof(SkillBaseCopy);
        }
        if (type == null)
        {
            throw new ArgumentException("unknown skill: " + name);
        }
        // ネットワーク版の一部はバトルマネージャーも受け取る
        if (type.GetConstructor(new[] { typeof(NetworkBattleManagerBase), typeof(SkillParameter), typeof(string) }) != null)
        {
            return (SkillBase)Activator.CreateInstance(type, networkMgr, skillPrm, skillPrm.buildInfo._option);
        }
        return (SkillBase)Activator.CreateInstance(type, skillPrm, skillPrm.buildInfo._option);
    }
}
