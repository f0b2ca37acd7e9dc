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

		public Sleeve()
		{
		}

		/// <summary>A row of the sleeve master: sleeve_id, sleeve_name, is_premium.</summary>
		public Sleeve(string[] columns)
		{
			sleeve_id = long.Parse(columns[0]);
			sleeve_name = columns[1];
			IsPremiumSleeve = columns[2] == "1";
		}
	}
}
