// Stand-in for the game's battle engine (not the real engine): recovers a battle from its records.
namespace Wizard.Battle.Recovery
{
	public interface IRecoveryManager
	{
	}
}
