// Stand-in for the game's battle engine (not the real engine): runs skills on their target cards
// and runs what was registered to it, in order.
using System.Collections.Generic;
using System.Linq;
using Wizard.Battle.View.Vfx;

public class SkillProcessor
{
	public List<SkillActivation> Registered { get; } = new List<SkillActivation>();

	/// <summary>The cards a select skill chose last.</summary>
	public List<BattleCardBase> ChosenCards { get; set; } = new List<BattleCardBase>();

	/// <summary>The targets of the skill run last.</summary>
	public List<BattleCardBase> LastTargetCards { get; private set; } = new List<BattleCardBase>();

	public void Register(SkillActivation activation)
	{
		Registered.Add(activation);
	}

	private int _publishedActiveSkillCount;

	/// <summary>Runs the skill on the cards its target filter picks.</summary>
	public VfxBase Activate(SkillBase skill)
	{
		return Activate(skill, skill.ApplyingTargetFilter.Filtering(skill, this));
	}

	/// <summary>Runs the skill on the targets (numbering it) and plays what it returns.</summary>
	public VfxBase Activate(SkillBase skill, IEnumerable<BattleCardBase> targets)
	{
		var targetList = targets.ToList();
		skill.PublishedActiveSkillCount = ++_publishedActiveSkillCount;
		var networkMgr = skill.SkillPrm.selfBattlePlayer.BattleMgr as NetworkBattleManagerBase;
		if (networkMgr != null)
		{
			networkMgr.PublishedSkillList.Add(skill);
		}
		LastTargetCards = targetList;
		var vfx = skill.Activate(this, targetList);
		vfx.Play();
		return vfx;
	}

	/// <summary>Runs every registered activation, including ones registered meanwhile.</summary>
	public void Run()
	{
		while (Registered.Count > 0)
		{
			var activation = Registered[0];
			Registered.RemoveAt(0);
			foreach (var skill in activation.Skills)
			{
				if (activation.Targets == null)
				{
					Activate(skill);
				}
				else
				{
					Activate(skill, activation.Targets);
				}
			}
		}
	}

	public VfxBase Stop(SkillBase skill)
	{
		var vfx = skill.Stop(this);
		vfx.Play();
		return vfx;
	}
}
