using UnityEngine;

/// <summary>One item of the shop's drum roll: the pack's logo, its New and Bonus marks and the ticket badge.</summary>
public class ShopDrumrollScrollItem : MonoBehaviour
{
	[SerializeField]
	private UITexture _logoTexture;
	[SerializeField]
	private GameObject _newMark;
	[SerializeField]
	private GameObject _bonusMark;
	[SerializeField]
	private GameObject _badge;

	public void Set(ShopDrumrollScrollManager.DrumrollItem item)
	{
		_logoTexture.mainTexture = item.Texture;
		_newMark.SetActive(item.IsNew);
		_bonusMark.SetActive(item.IsBonus);
	}

	public void SetActiveBadge(bool isActive)
	{
		_badge.SetActive(isActive);
	}
}
