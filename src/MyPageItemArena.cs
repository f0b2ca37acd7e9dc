using UnityEngine;

/// <summary>The arena menu of the home screen: the colosseum's card panel and entry card.</summary>
public class MyPageItemArena : MyPageItem
{
	[SerializeField]
	public MyPageCardPanel _colosseumCardPanel;
}
