using System.Collections.Generic;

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

		public static Prerelease Instance { get; } = new Prerelease();

		/// <summary>The rotation's card sets once the prerelease set joins it.</summary>
		public List<int> RotationCardSetList = new List<int>();
		/// <summary>True while the prerelease's free match is open.</summary>
		public bool IsEnableFreeMatch { get; set; }
	}
}
