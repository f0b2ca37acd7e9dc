namespace Wizard
{
	/// <summary>The first and second target selections of an action.</summary>
	public class AISelectedTargetInfoSet
	{
		public AISelectedTargetInfo First { get; private set; }
		public AISelectedTargetInfo Second { get; private set; }

		public AISelectedTargetInfoSet( AISelectedTargetInfo first, AISelectedTargetInfo second )
		{
			First = first;
			Second = second;
		}
	}
}
