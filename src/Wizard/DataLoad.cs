namespace Wizard
{
	/// <summary>Holds the player's data from the load API.</summary>
	public class DataLoad
	{
		public LoadDetail data = new LoadDetail();
	}
}
