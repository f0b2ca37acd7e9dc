/// <summary>The footer's tabs, numbered as its buttons are: by the home screen's menus (MyPageMenu.MenuIndex).</summary>
public class FooterMenu
{
	public enum FooterType
	{
		BATTLE = MyPageMenu.MenuIndex.Battle,
		STORY = MyPageMenu.MenuIndex.SoloPlay,
		ARENA = MyPageMenu.MenuIndex.Arena,
		SHOP = MyPageMenu.MenuIndex.Shop,
		CARD = MyPageMenu.MenuIndex.Card,
	}
}
