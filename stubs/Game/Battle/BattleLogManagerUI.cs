// Stand-in for the game's battle UI (not the real UI): the battle log under its UI namespace; it is
// the same log as the global BattleLogManager, whose static members it shares.
namespace Wizard.Battle.UI
{
	public class BattleLogManager : global::BattleLogManager
	{
	}
}
