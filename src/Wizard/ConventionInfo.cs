namespace Wizard
{
	/// <summary>One convention (tournament) a deck list is shown for.</summary>
	public class ConventionInfo
	{
	}
}
