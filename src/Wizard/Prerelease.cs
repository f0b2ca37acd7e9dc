namespace Wizard
{
	/// <summary>The pre-release period of a new card set.</summary>
	public static class Prerelease
	{
		public enum StatusType
		{
			None,
			Prerelease,
		}

		/// <summary>Not None while the pre-release decks are shown.</summary>
		public static StatusType Status { get; set; }
	}
}
