namespace Wizard
{
	/// <summary>A card sleeve of the master data.</summary>
	public class Sleeve
	{
		public long sleeve_id;

		public string sleeve_name = "";

		/// <summary>Premium sleeves have animated art loaded on top of the texture.</summary>
		public bool IsPremiumSleeve;

		/// <summary>True once the player owns the sleeve.</summary>
		public bool IsAcquired;
	}
}
