namespace Wizard
{
	/// <summary>The home screen's notices, as the server last sent them.</summary>
	public class MyPageNotifications
	{
		public MyPageNotificationsDetail data = new MyPageNotificationsDetail();
	}
}
