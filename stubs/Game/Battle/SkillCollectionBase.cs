// Stand-in for the game's battle engine (not the real engine): the skills a card holds.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class SkillCollectionBase : IEnumerable<SkillBase>
{
	/// <summary>Timing of the skills that run when a card is given an ability.</summary>
	public const string TIMING_WHEN_ATTACH_ABILITY = "when_attach_ability";

	private readonly List<SkillBase> _skills = new List<SkillBase>();

	public void Add(SkillBase skill)
	{
		_skills.Add(skill);
	}

	/// <summary>The activation of this card's skills that run when it is given an ability.</summary>
	public SkillActivation CreateWhenAttachAbilityInfo(SkillProcessor skillProcessor, Wizard.BattlePlayerPair battlePlayerPair, SkillBase attachSkill, List<BattleCardBase> cards)
	{
		return new SkillActivation(_skills.Where(s => s.SkillPrm.buildInfo._timing == TIMING_WHEN_ATTACH_ABILITY).ToList(), cards);
	}

	public void Remove(SkillBase skill)
	{
		_skills.Remove(skill);
	}

	public SkillBase Get(int index)
	{
		return _skills[index];
	}

	public IEnumerator<SkillBase> GetEnumerator() { return _skills.GetEnumerator(); }
	IEnumerator IEnumerable.GetEnumerator() { return _skills.GetEnumerator(); }
}
