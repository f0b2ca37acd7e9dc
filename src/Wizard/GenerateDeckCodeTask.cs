namespace Wizard
{
	/// <summary>Asks the server for a deck code.</summary>
	public class GenerateDeckCodeTask
	{
		/// <summary>The deck type sent with the deck, also the first field of a deck share code.</summary>
		public enum SubmitDeckType
		{
			NORMAL = 1,
			Crossover,
		}
	}
}
