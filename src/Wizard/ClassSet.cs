namespace Wizard
{
	/// <summary>A player's main class and, in formats that use one, the sub class.</summary>
	public class ClassSet
	{
		public CardBasePrm.ClanType MainClass;

		public CardBasePrm.ClanType SubClass;
	}
}
