using UnityEngine;

/// <summary>The bar at the top of a screen: its title, the back button and the crystal and rupy purchase buttons.</summary>
public class TopBar : UIHeader
{
	[SerializeField]
	private UILabel _titleLabel;

	public UIButton BackButton;

	public UIButton BuyCrystalButton;

	public UIButton BuyRupyButton;

	private UIManager.ViewScene _backScene;
	private UIManager.ChangeViewSceneParam _changeViewSceneParam;

	public int SortingOrder { get; private set; }

	/// <summary>The crystal button opens the crystal shop.</summary>
	void Awake()
	{
		EventDelegate.Add(BuyCrystalButton.onClick, () => UIManager.GetInstance().ViewOpen(NtShopCrystalBuy.PREFAB_PATH));
	}

	/// <summary>Sets the title and makes the back button go to backScene.</summary>
	public void Init(string title, UIManager.ViewScene backScene, UIManager.ChangeViewSceneParam changeViewSceneParam)
	{
		SetTitleLabel(title);
		_backScene = backScene;
		_changeViewSceneParam = changeViewSceneParam;
		EventDelegate.Add(BackButton.onClick, () => UIManager.GetInstance().ChangeViewScene(_backScene, _changeViewSceneParam));
	}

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

	public void SetSortingOrder(int sortingOrder)
	{
		SortingOrder = sortingOrder;
	}

	public void SetBackButtonEnable(bool isEnable)
	{
		BackButton.isEnabled = isEnable;
	}
}
