/// <summary>A player in the fast competition: their viewer id and state in it.</summary>
public class OCFastCompetitor
{
	public int ViewerId;

	/// <summary>The server's player state (2 and 4 are the two ways of being knocked out).</summary>
	public int PlayerState;
}
