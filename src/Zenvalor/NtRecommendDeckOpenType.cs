namespace zenvalor
{
	/// <summary>How far the recommended decks are open to the player: 0 closed, 1 shown, 2 shown and usable.</summary>
	public static class NtRecommendDeckOpenType
	{
		public static int OpenType { get; set; }

		/// <summary>The tip shown over the recommended decks' page, as the server gives it.</summary>
		public static string RecommendTip { get; set; } = "";

		public static bool CanRecommend { get { return OpenType > 0; } }

		public static bool CanUseRecommend()
		{
			return OpenType >= 2;
		}

		public static string GetRecommendTip()
		{
			return RecommendTip;
		}
	}
}
