namespace Wizard
{
	/// <summary>How the cards of a two pick are offered.</summary>
	public enum TwoPickFormat
	{
		None,
		Backdraft,
		Normal,
		Cube,
		Chaos,
	}
}
