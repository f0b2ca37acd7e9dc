namespace Wizard
{
	/// <summary>A friend of the player.</summary>
	public class UserFriend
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
