namespace Wizard
{
	public static partial class Data
	{
		/// <summary>The home screen's notices: room rule campaigns and the battle win campaign.</summary>
		public static MyPageNotifications MyPageNotifications { get; set; } = new MyPageNotifications();
	}
}
