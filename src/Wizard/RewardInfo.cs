namespace Wizard
{
	/// <summary>Kinds of reward by the number the server sends.</summary>
	public class RewardInfo
	{
		public enum RewardInfoType
		{
			Card = 5,
		}
	}
}
