namespace Wizard
{
	/// <summary>The player's data from the load API.</summary>
	public class LoadDetail
	{
		public UserTutorial _userTutorial = new UserTutorial();

		/// <summary>Non-zero while a battle can be recovered.</summary>
		public int BattleRecoveryStatus;
	}
}
