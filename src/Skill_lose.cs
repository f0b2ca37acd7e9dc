/*
 * Makes each target lose its skills and plays the result in two steps: this skill's own effect
 * first, then every target's loss effect in parallel.
 */
using System.Linq;
using Wizard.Battle.View.Vfx;

/// <summary>
/// 対象のカードにスキルを失わせる。他のスキルが付与していた能力は、それぞれのスキルが登録した失う時の処理で戻る
/// </summary>
public class Skill_lose : SkillBase
{
    public Skill_lose(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {

    }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        var vfx = ParallelVfxPlayer.Create();
        foreach (var target in parameter.targetCards.ToList())
        {
            // Passing this skill and the processor lets LoseSkill run the revert steps that the
            // lost skills registered.
            vfx.Register(target.LoseSkill(this, parameter.skillProcessor));
        }
        var vfx2 = VfxWithLoadingSequential.Create();
        vfx2.RegisterVfxWithLoading(CreateSkillEffect(SkillPrm.resourceMgr, parameter.targetCards));
        vfx2.RegisterToMainVfx(vfx);
        return vfx2;
    }
}
