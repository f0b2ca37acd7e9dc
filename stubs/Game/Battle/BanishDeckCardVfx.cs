// Stand-in for the game's battle engine (not the real engine): shows a deck card being banished; nothing is drawn.
using Wizard.Battle.View;
using Wizard.Battle.View.Vfx;

public class BanishDeckCardVfx : VfxBase
{
	public BanishDeckCardVfx(IBattleCardView view)
	{
	}
}
