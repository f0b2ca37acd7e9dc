namespace Wizard.Battle.UI
{
	/// <summary>Kind of action restriction a buff puts on a card; Null is none.</summary>
	public enum CantAttackType
	{
		Null = 0,
	}
}
