// Stand-in for the game's battle engine (not the real engine): the battle log keeps one line per
// entry; nothing is shown.
using System.Collections.Generic;
using System.Linq;
using Wizard.Battle.UI;

public partial class BattleLogManager
{
	private static BattleLogManager _instance = new BattleLogManager();

	public List<string> Entries { get; } = new List<string>();

	public static BattleLogManager GetInstance()
	{
		return _instance;
	}

	/// <summary>Starts an empty log (a new battle).</summary>
	public static void Reset()
	{
		_instance = new BattleLogManager();
	}

	private void Add(string kind, IEnumerable<BattleCardBase> cards, string detail)
	{
		Entries.Add(kind + " [" + string.Join(",", cards.Select(c => c.Index)) + "] " + detail);
	}

	public void AddLogSkillGain(List<BattleCardBase> cards, SkillBase skill, SkillGainType type, int value = 0) { Add("gain", cards, type.ToString()); }
	public void AddLogSkillDeath(List<BattleCardBase> cards, SkillBase skill) { Add("death", cards, ""); }
	public void AddLogSkillBanishHand(List<BattleCardBase> cards, bool isPlayer, SkillBase skill) { Add("banish_hand", cards, isPlayer.ToString()); }
	public void AddLogSkillBanishDeck(List<BattleCardBase> cards, SkillBase skill, bool isOpen) { Add("banish_deck", cards, isOpen.ToString()); }
	public void AddLogGiveWhiteRitualStack(int count, BattleCardBase card, SkillBase skill) { Add("give_white_ritual", new[] { card }, count.ToString()); }
	public void AddLogDepriveWhiteRitualStack(int count, BattleCardBase card, SkillBase skill) { Add("deprive_white_ritual", new[] { card }, count.ToString()); }
	public void AddLogSkillRandomArray(List<BattleCardBase> cards, int[] counts, SkillBase skill) { Add("random_array", cards, string.Join(",", counts)); }
}
