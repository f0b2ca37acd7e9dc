namespace Wizard
{
	/// <summary>A player in a battle or room.</summary>
	public class Player
	{
		public int ViewerId;
		public string Name = "";
		public long EmblemId;
		public string CountryCode = "";
		public int Rank;
		public int DegreeId;
		public int NtHonourId;
	}
}
