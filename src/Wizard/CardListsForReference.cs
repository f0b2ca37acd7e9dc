namespace Wizard
{
	/// <summary>Names the lists of tag holders a field keeps for reference.</summary>
	public static class CardListsForReference
	{
		public enum TagHolderReferenceType
		{
			WhenHeal,
		}
	}
}
