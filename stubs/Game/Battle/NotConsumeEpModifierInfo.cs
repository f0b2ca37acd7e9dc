// Stand-in for the game's battle engine (not the real engine): a card's grant that lets cards evolve
// without spending EP.
public class NotConsumeEpModifierInfo
{
	/// <summary>The one card it is for; null when it is for every card that CheckNotConsumedCard takes.</summary>
	public BattleCardBase TargetCard { get; set; }

	/// <summary>The cards it is for.</summary>
	public System.Func<BattleCardBase, bool> Filter { get; set; } = c => true;

	public bool CheckNotConsumedCard(BattleCardBase card)
	{
		return Filter(card);
	}
}
