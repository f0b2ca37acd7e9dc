using System.Collections.Generic;

namespace Wizard
{
	/// <summary>What an arena's entry costs in tickets, rupies and crystals, and the decks entered.</summary>
	public class ArenaEntryDataBase
	{
		public int ticketCost;

		public int rupyCost;

		public int crystalCost;

		/// <summary>The decks registered for the arena.</summary>
		public List<DeckData> DeckList = new List<DeckData>();
	}
}
