namespace Wizard
{
	/// <summary>A turn-end tag argument: whose turn end it runs at, and its threat on the board.</summary>
	public interface IAITurnEndArgument
	{
		bool IsAllyTurn { get; }

		float CalculateThreaten( AIVirtualCard tagOwner, ref Tuple<int, int>[] allInplayStatusList );
	}
}
