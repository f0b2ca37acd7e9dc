namespace Wizard
{
	/// <summary>The main class and the sub class of a deck (sub class 10 for none).</summary>
	public class ClassSet
	{
		public CardBasePrm.ClanType MainClass { get; set; }

		public CardBasePrm.ClanType SubClass { get; set; }

		public ClassSet(CardBasePrm.ClanType mainClass, CardBasePrm.ClanType subClass)
		{
			MainClass = mainClass;
			SubClass = subClass;
		}

		public ClassSet(int mainClassId, int subClassId)
			: this((CardBasePrm.ClanType)mainClassId, (CardBasePrm.ClanType)subClassId)
		{
		}
	}
}
