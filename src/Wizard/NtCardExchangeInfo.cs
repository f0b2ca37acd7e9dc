namespace Wizard
{
	/// <summary>A card of a card set that can be had in exchange for points.</summary>
	public class NtCardExchangeInfo
	{
		public int CardId;
		public CardBasePrm.ClanType Class;
		public int ExchangePoint;
		public bool IsExchanged;
	}
}
