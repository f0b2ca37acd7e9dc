// Stand-in for the game's battle UI (not the real UI): how the battle log writes numbers.
namespace Wizard.Battle.UI
{
	public static class BattleLogUtility
	{
		/// <summary>Attack and life changes as signed texts, "+2" and "-1".</summary>
		public static void GetBuffValueStringFormatted(int atk, int life, ref string atkText, ref string lifeText, bool isSet, bool isMultiply)
		{
			atkText = atk > 0 ? "+" + atk : atk.ToString();
			lifeText = life > 0 ? "+" + life : life.ToString();
		}
	}
}
