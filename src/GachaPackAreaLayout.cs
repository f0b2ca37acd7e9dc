using System;
using System.Collections.Generic;
using UnityEngine;
using Wizard;

/// <summary>
/// The shop's pack area: the pack shown, a purchase button for each way of buying it, its pack
/// points, the crystal and rupy counts, and its banner dialog.
/// </summary>
public class GachaPackAreaLayout : MonoBehaviour
{
	[SerializeField]
	private UILabel _titleLabel;
	[SerializeField]
	private UILabel _descriptionLabel;
	[SerializeField]
	private GameObject _purchaseButtonRoot;
	[SerializeField]
	private UILabel _crystalCountLabel;
	[SerializeField]
	private UILabel _rupyCountLabel;
	[SerializeField]
	private UIButton _rateButton;
	[SerializeField]
	private GachaPackPointLayout _packPointLayout;

	/// <summary>The banner dialog while it is open.</summary>
	[NonSerialized]
	public DialogBase _dialogPackBanner;

	private CardDetailUI _cardDetail;
	private TimerMgr _timer;
	private Action<PackConfig> _onClickExchangePackPoint;
	private Action<PackConfig, PackChildGachaInfo> _onClickPurchaseButton;
	private readonly List<UIButton> _purchaseButtons = new List<UIButton>();

	/// <summary>The purchase buttons of the pack shown, one a way of buying it in its order.</summary>
	public IList<UIButton> PurchaseButtons {
		get { return _purchaseButtons; }
	}

	public void SetCardDetailDialog(CardDetailUI cardDetail)
	{
		_cardDetail = cardDetail;
	}

	public void SetTimer(TimerMgr timer)
	{
		_timer = timer;
	}

	public void SetOnClickExchangePackPoint(Action<PackConfig> onClick)
	{
		_onClickExchangePackPoint = onClick;
	}

	public void SetOnClickPurchaseButton(Action<PackConfig, PackChildGachaInfo> onClick)
	{
		_onClickPurchaseButton = onClick;
	}

	/// <summary>Shows packConfig: its title, description, points and a purchase button a way of buying it.</summary>
	public void ShowPackLayout(PackConfig packConfig, List<string> loadList)
	{
		_titleLabel.text = packConfig.Title;
		_descriptionLabel.text = ReplaceDetailString(packConfig);
		_packPointLayout.SetPackPointLayout(packConfig, () => _onClickExchangePackPoint(packConfig));
		foreach (UIButton button in _purchaseButtons) {
			Destroy(button.gameObject);
		}
		_purchaseButtons.Clear();
		foreach (PackChildGachaInfo info in packConfig.GachaInfoList) {
			GameObject buttonObj = new GameObject("PurchaseButton_" + info.PackType);
			buttonObj.transform.SetParent(_purchaseButtonRoot.transform, false);
			UIButton button = buttonObj.AddComponent<UIButton>();
			buttonObj.AddComponent<UILabel>().text = info.Cost.ToString();
			PackChildGachaInfo gachaInfo = info;
			button.onClick.Add(new EventDelegate(() => _onClickPurchaseButton(packConfig, gachaInfo)));
			_purchaseButtons.Add(button);
		}
	}

	/// <summary>The pack's description with its numbers put in: {0} stays for the caller's own.</summary>
	public static string ReplaceDetailString(PackConfig packConfig)
	{
		return packConfig.Description.Replace("[PACK]", packConfig.Title);
	}

	public void UpdateCrystalCount(int count)
	{
		_crystalCountLabel.text = count.ToString();
	}

	public void UpdateRupyCount(int count)
	{
		_rupyCountLabel.text = count.ToString();
	}

	public void SetHaveItemLabelColor(Color color)
	{
		_crystalCountLabel.color = color;
	}

	public void SetToGrayRateButton(bool isGray)
	{
		UIManager.SetObjectToGrey(_rateButton.gameObject, isGray);
		_rateButton.isEnabled = !isGray;
	}

	/// <summary>In the tutorial the guide points at the ticket purchase button.</summary>
	public void SetTutorialTicketPurchasebutton()
	{
		UIButton ticketButton = _purchaseButtons.Find(b => b.name.Contains("TICKET"));
		if (ticketButton != null) {
			MyPageMenu.Instance.SetGuideEffect(ticketButton.transform, Vector3.zero, 0f);
		}
	}

	/// <summary>Opens the dialog of the pack's banners: each banner's picture, loaded with the shop's packs, and its title.</summary>
	public void OpenPackBannerDialog(PackConfig packConfig)
	{
		_dialogPackBanner = UIManager.GetInstance().CreateDialogClose(false);
		_dialogPackBanner.SetTitleLabel(packConfig.Title);
		GameObject banners = new GameObject("PackBanners");
		foreach (PackBannerData banner in packConfig.ListPackBanner) {
			GameObject bannerObj = new GameObject(banner.BannerFileName);
			bannerObj.transform.SetParent(banners.transform, false);
			bannerObj.AddComponent<UITexture>().mainTexture = Cute.Toolbox.ResourcesManager.LoadObject<Texture>(Cute.Toolbox.ResourcesManager.GetAssetTypePath(banner.BannerFileName, Cute.ResourcesManager.AssetLoadPathType.ShopCardPack));
			bannerObj.AddComponent<UILabel>().text = banner.BannerTitle;
		}
		_dialogPackBanner.SetObj(banners);
		_dialogPackBanner.SetButtonLayout(DialogBase.ButtonLayout.OkBtn);
		_dialogPackBanner.OnClose = () => _dialogPackBanner = null;
	}
}
