namespace Wizard
{
	/// <summary>Registers a deck of the server's WindFall deck list for the colosseum, sent as the HOF entry is.</summary>
	public class ColosseumWindFallDeckEntry : ColosseumDeckEntryHOFTask
	{
		public ColosseumWindFallDeckEntry()
		{
			type = ApiType.Type.ColosseumWindFallDeckEntry;
		}
	}
}
