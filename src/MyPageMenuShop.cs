using UnityEngine;

/// <summary>The home screen's menu indices and what the shop screens ask of the home screen.</summary>
public partial class MyPageMenu
{
	/// <summary>The home screen's menu items, by their index in MenuItems.</summary>
	public enum MenuIndex
	{
		Battle,
		SoloPlay,
		Arena,
		Shop,
		Card,
		NtCard,
	}

	/// <summary>True when the card list is to be read again next time the card menu shows.</summary>
	public static bool IsReloadCard { get; private set; }

	public static void SetEnableReloadCard()
	{
		IsReloadCard = true;
	}

	/// <summary>Shows the shop's card pack menu.</summary>
	public void GoToShopCard()
	{
		ShowItem((int)MenuIndex.Shop);
	}

	/// <summary>The tutorial's guide finger, at target moved by offset and turned by angle.</summary>
	public GameObject GuideEffect { get; private set; }

	public void SetGuideEffect(Transform target, Vector3 offset, float angle)
	{
		ResetFirstGuide();
		GuideEffect = new GameObject("GuideEffect");
		GuideEffect.transform.SetParent(target, false);
		GuideEffect.transform.localPosition = offset;
		GuideEffect.transform.localEulerAngles = new Vector3(0f, 0f, angle);
	}

	public void ResetFirstGuide()
	{
		if (GuideEffect != null) {
			Destroy(GuideEffect);
			GuideEffect = null;
		}
	}

	/// <summary>Points the guide at the OK button of a dialog with only that button.</summary>
	public void SetGuideToOkOnlyDialog(DialogBase dialog)
	{
		SetGuideEffect(dialog.transform, Vector3.zero, 0f);
	}

	/// <summary>The tutorial's limits end: the guide goes and the back button works again.</summary>
	public void FinishTutorialMode()
	{
		ResetFirstGuide();
		SetBackButtonEnable();
	}
}
