// Stand-in for the game's battle engine (not the real engine): the phase the battle is in.
public abstract partial class BattleManagerBase
{
	public Wizard.Battle.Phase.PhaseBase CurrentPhase { get; set; }

	public Wizard.Battle.Phase.PhaseBase GetCurrentPhase()
	{
		return CurrentPhase;
	}
}
