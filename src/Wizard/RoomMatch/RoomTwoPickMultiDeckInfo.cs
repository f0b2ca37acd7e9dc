namespace Wizard.RoomMatch
{
	/// <summary>The decks of a two pick room played over several matches.</summary>
	public class RoomTwoPickMultiDeckInfo
	{
		/// <summary>One match's deck: its class and leader skin, the opponent's class and whether it won.</summary>
		public class DeckResultInfo
		{
			public int _classId;
			public int _skinId;
			public int _opponentClassId;
			public bool _isWin;
		}
	}
}
