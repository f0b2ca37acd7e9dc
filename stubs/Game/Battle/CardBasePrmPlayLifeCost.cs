// Stand-in for the game's battle engine (not the real engine): the leader life a card's play costs.
public partial class CardBasePrm
{
	public int PlayLifeCost { get; set; }
}
