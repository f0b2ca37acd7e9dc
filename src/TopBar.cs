using UnityEngine;

/// <summary>The bar at the top of a screen: its title, the back button and the crystal and rupy purchase buttons.</summary>
public class TopBar : UIHeader
{
	[SerializeField]
	private UILabel _titleLabel;

	public UIButton BackButton;

	public UIButton BuyCrystalButton;

	public UIButton BuyRupyButton;

	public void SetTitleLabel(string title)
	{
		_titleLabel.text = title;
	}

	/// <summary>The colours the back button's label is drawn in; null: the usual ones.</summary>
	public UIBase.eColorCodeId[] BackLabelColors { get; private set; }

	public void OverwriteBackLabelColors(UIBase.eColorCodeId top, UIBase.eColorCodeId bottom)
	{
		BackLabelColors = new[] { top, bottom };
	}

	/// <summary>What the back button does: selectSceneBack when given, else going back to singleSceneBack, else topBarBackMenu.</summary>
	public void SetBackButtonEvent(EventDelegate topBarBackMenu, UIManager.ViewScene singleSceneBack, EventDelegate selectSceneBack)
	{
		BackButton.onClick.Clear();
		if (selectSceneBack != null) {
			BackButton.onClick.Add(selectSceneBack);
		} else if (singleSceneBack != UIManager.ViewScene.None) {
			BackButton.onClick.Add(new EventDelegate(() => UIManager.GetInstance().ChangeViewScene(singleSceneBack)));
		} else if (topBarBackMenu != null) {
			BackButton.onClick.Add(topBarBackMenu);
		}
	}

	public void SetBackButtonEnable(bool isEnable)
	{
		BackButton.isEnabled = isEnable;
	}
}
