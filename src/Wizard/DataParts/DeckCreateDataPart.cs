using DeckBuilder;

namespace Wizard
{
	public static partial class Data
	{
		/// <summary>The deck a deck code stands for, as the last code read gave it.</summary>
		public static GetDeckDataFromCode DeckDataFromDeckCode { get; } = new GetDeckDataFromCode();

		public static StoryLeaderSelect StoryLeaderSelect { get; } = new StoryLeaderSelect();

		public static PracticeDataMgr PracticeDataMgr { get; } = new PracticeDataMgr();
	}
}
