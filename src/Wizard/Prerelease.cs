namespace Wizard
{
	/// <summary>The state of a new card set's prerelease, as the server last sent it.</summary>
	public class Prerelease
	{
		public enum eStatus
		{
			NONE,
			PRE_ROTATION,
			DISPLAY_DECK_ONLY,
		}

		public static eStatus Status { get; set; }
	}
}
