namespace Wizard
{
	/// <summary>The cards fused into a card; FusionCount is how many fusions it has done.</summary>
	public class AIFusionIngredients
	{
		public int FusionCount;
		public System.Collections.Generic.List<AIVirtualCard> CardList = new System.Collections.Generic.List<AIVirtualCard>();
	}
}
