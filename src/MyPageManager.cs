/// <summary>The home screen's manager; MyPageMenu numbers the footer's tabs.</summary>
public class MyPageManager
{
	public enum MyPageMenu
	{
		Mypage,
	}
}
