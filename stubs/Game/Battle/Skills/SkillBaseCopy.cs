// Stand-in for the game's battle engine (not the real engine): a skill copied from another card; it
// names the kind of skill it copies, but does nothing when it runs.
using Wizard.Battle.View.Vfx;

public class SkillBaseCopy : SkillBase
{
    public SkillBaseCopy(SkillParameter skillPrm, string option) : base(skillPrm, option)
    {
    }

    /// <summary>The copied skill's kind, as "rush", "quick" or "killer".</summary>
    public string SkillType { get; set; }

    /// <summary>True when the copy adds a line to the card's buff details.</summary>
    public bool IsNeedDetail { get; set; }

    public override VfxWithLoading Start(CallParameter parameter)
    {
        return NullVfxWithLoading.GetInstance();
    }
}
