namespace Wizard
{
	/// <summary>What set off a skill process of a simulated action.</summary>
	public class AISituationTriggerInformation
	{
		public enum TriggerType
		{
			Undefined,
			Banish,
			Summon,
		}
	}
}
