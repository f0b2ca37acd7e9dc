namespace Wizard
{
	/// <summary>Deck formats. Max marks no format; All asks for every format.</summary>
	public enum Format
	{
		Unlimited = 1,
		Rotation,
		PreRotation,
		Crossover,
		Windfall,
		Hof,
		Max,
		All = 99,
	}
}
