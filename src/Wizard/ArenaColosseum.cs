namespace Wizard
{
	/// <summary>The colosseum's state.</summary>
	public class ArenaColosseum : ArenaEntryDataBase
	{
		/// <summary>True while a colosseum is held.</summary>
		public bool IsColosseumPeriod;
	}
}
