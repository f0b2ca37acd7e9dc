namespace Wizard
{
	/// <summary>One emblem of the master data.</summary>
	public class Emblem
	{
		public long _id;

		public string _name = "";
	}
}
