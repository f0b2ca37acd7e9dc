namespace Wizard.UIFriend
{
	/// <summary>The friend mail view; its filter panels are of these kinds.</summary>
	public class NtFriendMailView
	{
		public enum FilterType
		{
			Skin,
		}
	}
}
