namespace Wizard
{
	/// <summary>The player's settings kept on the server.</summary>
	public class UserConfig
	{
		/// <summary>Premium (foil) prints are used where the player has them.</summary>
		public bool IsFoilPreferred;
	}
}
