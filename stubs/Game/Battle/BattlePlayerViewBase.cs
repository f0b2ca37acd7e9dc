// Stand-in for the game's battle engine (not the real engine): what every side's view shares.
public class BattlePlayerViewBase
{
	/// <summary>True when the status panel stays shown all battle (event battles).</summary>
	public static bool AlwaysShowStatusPanel { get; set; }
}
