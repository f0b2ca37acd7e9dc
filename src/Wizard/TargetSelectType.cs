namespace Wizard
{
	/// <summary>How a card's targets are selected: by the skill's own rule, one of its choices, or by the player.</summary>
	public enum TargetSelectType
	{
		Default,
		Choice,
		NormalRuleBase,
	}
}
