// Stand-in for the game's battle engine (not the real engine): the battle's phases.
namespace Wizard.Battle.Phase
{
	public class PhaseBase
	{
	}

	/// <summary>The turns are being played.</summary>
	public class MainPhase : PhaseBase
	{
	}
}
