// Stand-in for the game's battle engine (not the real engine): a card's name.
public partial class CardBasePrm
{
	public string CardName { get; set; } = "";
}
