using UnityEngine;

namespace Zenvalor
{
	/// <summary>The deck page view scene (UIManager.ViewScene.NtDeckPage) that the home screen's card item leads to: its card panels.</summary>
	public class NtDeckPage : UIBase
	{
		public MyPageCardPanel[] _cardPanelList = new MyPageCardPanel[0];
	}
}
