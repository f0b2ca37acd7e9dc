// Stand-in for the game's battle engine (not the real engine): makes a battle's phases.
namespace Wizard.Battle.Phase
{
	public interface IPhaseCreator
	{
	}
}
