using System.Collections;
using UnityEngine;

/// <summary>
/// The body of a purchase confirm: what is bought, its cost, what the player holds before and
/// after, and the pack points before and after.
/// </summary>
public class PurchaseConfirm : MonoBehaviour
{
	[SerializeField]
	private UILabel _messageLabel;
	[SerializeField]
	private UILabel _costLabel;
	[SerializeField]
	private UILabel _haveLabel;
	[SerializeField]
	private UILabel _afterLabel;
	[SerializeField]
	private UILabel _expiryLabel;
	[SerializeField]
	private UITexture _ticketTexture;
	[SerializeField]
	private UILabel _pointLabel;
	[SerializeField]
	private UILabel _preReleasePointLabel;
	[SerializeField]
	private GameObject _costRoot;

	private void SetCost(int cost, string message, int have)
	{
		_messageLabel.text = message;
		_costLabel.text = cost.ToString();
		_haveLabel.text = have.ToString();
		_afterLabel.text = (have - cost).ToString();
	}

	public void SetGachaClystalConfirmDialog(int cost, string message, int have, string expiryInfo)
	{
		SetCost(cost, message, have);
		_expiryLabel.text = expiryInfo;
	}

	public void SetTicketConfirmDialog(int cost, string message, int have, Texture ticketTexture)
	{
		SetCost(cost, message, have);
		_ticketTexture.mainTexture = ticketTexture;
	}

	public void SetRupyConfirmDialog(int cost, string message, int have)
	{
		SetCost(cost, message, have);
	}

	/// <summary>Free packs: the free draws left before and after, and the campaign giving them.</summary>
	public void SetFreePacksConfirmDialog(string message, int cost, int available, int packCountBuyPer, string campaignName)
	{
		SetCost(cost, message, available);
		_expiryLabel.text = campaignName;
	}

	/// <summary>Free packs show no currency.</summary>
	public void SetFreePacksLayout()
	{
		_costRoot.SetActive(false);
	}

	public IEnumerator SetCardPackPoint(int current, int after)
	{
		_pointLabel.text = current + " > " + after;
		yield break;
	}

	public IEnumerator SetCardPackPointWithPreRelease(int current, int after, int preReleaseCurrent, int preReleaseAfter, bool isMaxPoint)
	{
		_pointLabel.text = current + " > " + after;
		_preReleasePointLabel.text = isMaxPoint ? preReleaseCurrent.ToString() : preReleaseCurrent + " > " + preReleaseAfter;
		yield break;
	}
}
