namespace Wizard
{
	public static partial class Data
	{
		/// <summary>The player's data as the load API last gave it.</summary>
		public static DataLoad Load { get; } = new DataLoad();
	}
}
