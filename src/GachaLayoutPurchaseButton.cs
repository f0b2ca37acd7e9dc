using System;
using UnityEngine;

/// <summary>A purchase area: the count of tickets held and the purchase button, greyed when it can't be used.</summary>
public class GachaLayoutPurchaseButton : MonoBehaviour
{
	[SerializeField]
	private UILabel _haveItemLabel;
	[SerializeField]
	private UIButton _purchaseButton;

	public void SetHaveItemLabel(int num)
	{
		_haveItemLabel.text = num.ToString();
	}

	public void SetOnClickPurchaseButton(Action onClick)
	{
		EventDelegate.Set(_purchaseButton.onClick, () => onClick());
	}

	public void SetToGrayPurchaseButton(bool isGray)
	{
		UIManager.SetObjectToGrey(_purchaseButton.gameObject, isGray);
		_purchaseButton.isEnabled = !isGray;
	}
}
