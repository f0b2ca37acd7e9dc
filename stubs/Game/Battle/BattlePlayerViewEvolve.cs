// Stand-in for the game's battle engine (not the real engine): the side's view while an evolve is chosen.
public partial class BattlePlayerView
{
	/// <summary>True while the player picks the target of an evolve skill.</summary>
	public bool _isEvolutionSkillSelect;

	/// <summary>True once the evolve confirmation has been opened.</summary>
	public bool IsEvolveDialogueOpen { get; private set; }

	public void CallOnOpenEvolveDialoguePanel()
	{
		IsEvolveDialogueOpen = true;
	}
}
