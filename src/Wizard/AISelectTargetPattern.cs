namespace Wizard
{
	/// <summary>
	/// Worst has the value 0, so an unset pattern counts as the least favourable choice.
	/// </summary>
	public enum AISelectTargetPattern
    {
		Worst, //最も不利益
        Best, //最も有利益
    }
}
