using UnityEngine;

/// <summary>The footer menu of the home screens; CurrentIndex is the selected tab.</summary>
public class Footer : MonoBehaviour
{
	public int CurrentIndex;

	/// <summary>The colours the tab labels are drawn in while a screen overrides them; null: the usual ones.</summary>
	public UIBase.eColorCodeId[] OverwriteColors { get; private set; }
	/// <summary>The mark of waiting room invites.</summary>
	public GameObject InviteIcon;

	public void InviteIconDisp(bool isDisp)
	{
		InviteIcon.SetActive(isDisp);
	}


	public void UpdateCurrentIndex(int index)
	{
		CurrentIndex = index;
	}

	void Start()
	{
		for (int i = 0; i < _underButtons.Length; i++) {
			int index = i;
			UIEventListener.Get(_underButtons[i].gameObject).onClick = _ => OnClickMenu(index);
		}
	}

	/// <summary>
	/// A menu button: the shop's opens the card packs (the Gacha view, which keeps the shop's
	/// button as its tab); any other shows its item of the home screen, from its top. A room is
	/// left only after the room has asked.
	/// </summary>
	public void OnClickMenu(int index)
	{
		UpdateCurrentIndex(index);
		UIManager ui = UIManager.GetInstance();
		if (ui.GetCurrentScene() == UIManager.ViewScene.Room) {
			UIManager.ViewScene next = index == (int)MyPageMenu.MenuIndex.Shop ? UIManager.ViewScene.Gacha : UIManager.ViewScene.MyPage;
			((Wizard.RoomRoot)ui.GetUiBaseOfCurrentScene()).CreateChangeSceneDialog(next, new UIManager.ChangeViewSceneParam { MyPageMenuIndex = index });
		}
		else if (index == (int)MyPageMenu.MenuIndex.Shop) {
			ui.ChangeViewScene(UIManager.ViewScene.Gacha);
		}
		else if (ui.GetCurrentScene() == UIManager.ViewScene.MyPage && MyPageMenu.Instance != null) {
			MyPageMenu.Instance.ShowItem(index);
		}
		else {
			ui.ChangeViewScene(UIManager.ViewScene.MyPage, new UIManager.ChangeViewSceneParam { MyPageMenuIndex = index });
		}
	}

	/// <summary>The menu buttons, by MyPageMenu.MenuIndex.</summary>
	public UIButton[] _underButtons = new UIButton[0];

	/// <summary>The badges of the shop, arena and solo play buttons.</summary>
	public GameObject ShopBadgeIcon;
	public GameObject ArenaBadgeIcon;
	public GameObject SoloPlayBadgeIcon;

	public void SetShopBadgeIconVisible(bool isVisible)
	{
		ShopBadgeIcon.SetActive(isVisible);
	}

	/// <summary>The arena and solo play badges follow the home screen's data.</summary>
	public void UpdateArenaBadgeIcon()
	{
		ArenaBadgeIcon.SetActive(Wizard.Data.MyPageNotifications.data.IsCompetitionBadge);
	}

	/// <summary>Shown while the solo play menu shows a badge: the story card's, or the practice and puzzle ones.</summary>
	public void UpdateSoloPlayBadgeIcon()
	{
		var data = Wizard.Data.MyPageNotifications.data;
		SoloPlayBadgeIcon.SetActive(data.StoryNotification.IsDisplayBadge || data.IsPracticePuzzleBadgeEnable);
	}

	public void SetButtonEnable(int index, bool isEnable)
	{
		_underButtons[index].isEnabled = isEnable;
	}

	/// <summary>Turns every menu button on or off, greying the off ones.</summary>
	public void SetAllButtonEnableColorChange(bool isEnable)
	{
		for (int i = 0; i < _underButtons.Length; i++) {
			SetButtonEnable(i, isEnable);
			SetButtonEnableColorChange(i, isEnable);
		}
	}

	/// <summary>Greys a menu button out (or back), without changing whether it works.</summary>
	public void SetButtonEnableColorChange(int index, bool isEnable)
	{
		UIManager.SetObjectToGrey(_underButtons[index].gameObject, !isEnable);
	}

	public void OverwriteLabelColors(UIBase.eColorCodeId top, UIBase.eColorCodeId bottom, UIBase.eColorCodeId outline)
	{
		OverwriteColors = new[] { top, bottom, outline };
	}

	public void CancelOverwriteLabelColors()
	{
		OverwriteColors = null;
	}
}
