namespace Wizard
{
	/// <summary>What the class selection page is opened for; from a story, it selects the class of the story.</summary>
	public class ClassSelectionPageParam
	{
		public bool IsStorySelect { get; private set; }

		public static ClassSelectionPageParam CreateStorySelect()
		{
			return new ClassSelectionPageParam { IsStorySelect = true };
		}
	}
}
