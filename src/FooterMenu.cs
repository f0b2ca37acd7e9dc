/// <summary>The footer's tabs.</summary>
public class FooterMenu
{
	public enum FooterType
	{
		MYPAGE,
		STORY,
		BATTLE,
		CARD,
		SHOP,
	}
}
