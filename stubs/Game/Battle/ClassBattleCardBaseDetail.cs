// Stand-in for the game's battle engine (not the real engine): the class card's character and retire event.
using System;
using Wizard.Battle.View.Vfx;

public partial class ClassBattleCardBase
{
	public int CharaId { get; set; }

	public event Func<BattleCardBase, SkillProcessor, VfxBase> OnRetire;
}
