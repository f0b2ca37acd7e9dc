/// <summary>The shop page of the pre-built decks.</summary>
public class BuildDeckPurchasePage : UIBase
{
	/// <summary>The deck whose buy confirmation the page opens with, or 0.</summary>
	public static int ConfirmProductId { get; private set; }

	/// <summary>Makes the page open with the buy confirmation of the product.</summary>
	public static void BuildDeckConfirmDialogShow(int productId)
	{
		ConfirmProductId = productId;
	}
}
