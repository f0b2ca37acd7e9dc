/// <summary>The fast competition (an online tournament run in rounds) the player is in, if any.</summary>
public class OCFastCompetitionManager
{
	private static OCFastCompetitionManager s_Instance;

	/// <summary>Set while the player takes part in a fast competition.</summary>
	public bool IsJoined { get; set; }

	public static OCFastCompetitionManager GetInstance()
	{
		if (s_Instance == null) {
			s_Instance = new OCFastCompetitionManager();
		}
		return s_Instance;
	}

	public bool IsInOCFastCompetition()
	{
		return IsJoined;
	}
}
