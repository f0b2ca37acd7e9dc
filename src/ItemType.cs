/// <summary>Reward types of the shop's reward lists that need their own display.</summary>
public static class ItemType
{
	/// <summary>A card: shown with the card object, not a goods icon.</summary>
	public const int CARD = 100;
}
