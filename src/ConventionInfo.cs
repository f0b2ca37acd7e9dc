/// <summary>One convention (an offline tournament): its name, state and deck entry deadline.</summary>
public class ConventionInfo
{
	public enum ConventionStatus
	{
		DeckEntry,
		GameStart,
	}

	public string Name = "";

	public ConventionStatus Status;

	/// <summary>The deck entry deadline as shown to the player.</summary>
	public string DeckEntryLimitText = "";

	/// <summary>True when the players of a match choose who goes first.</summary>
	public bool IsSelectableTurn;
}
