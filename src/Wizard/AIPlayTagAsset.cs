namespace Wizard
{
	/// <summary>One AI tag of a master row: the three words Type, Condition and Arg.</summary>
	public class AIPlayTagAsset
	{
		public string Type = "";
		public string Condition = "";
		public string Arg = "";
	}
}
