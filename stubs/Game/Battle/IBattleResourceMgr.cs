// Stand-in for the game's battle engine (not the real engine): the battle's resource loader.
namespace Wizard.Battle.Resource
{
	public interface IBattleResourceMgr
	{
	}
}
