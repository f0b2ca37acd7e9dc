namespace Wizard
{
	public static partial class Data
	{
		/// <summary>The packs on sale as PackInfoTask last read them.</summary>
		public static PackInfo PackInfo { get; set; } = new PackInfo();

		/// <summary>What the last pack opening gave, as PackOpenTask read it.</summary>
		public static PackOpen PackOpen { get; } = new PackOpen();

		/// <summary>Tutorial steps the screens compare the player's step with.</summary>
		public static class UserData
		{
			public const int TUTORIAL_END = 100;
			/// <summary>The step in which the tutorial has the legend pack bought.</summary>
			public const int TUTORIAL_EXECUTING_LEGEND_PACK = 42;
		}
	}
}
