using Wizard;
using UnityEngine;

/// <summary>Base of the card detail panels: the follower, evolved follower and non-follower parts and their texts.</summary>
public class CardDetailBase : MonoBehaviour
{
	[SerializeField] protected DetailPanelInfo _followerPanel;
	[SerializeField] protected DetailPanelInfo _followerEvoPanel;
	[SerializeField] protected DetailPanelInfo _nonFollowerPanel;

	/// <summary>Shows the non-follower part with its text; the scroll goes back to the top when asked.</summary>
	protected void SetDescLabelText(DetailPanelInfo panel, string text, bool isEvolution, bool isFusion, bool isResetScroll)
	{
		panel._detailLabel.text = text;
		if (isResetScroll)
		{
			panel._scrollView.ResetPosition();
		}
	}

	/// <summary>Shows the follower and evolved follower parts with their texts.</summary>
	protected void SetFollowerDetailLabel(string desc, string evoDesc, bool isUnderline, bool isResetScroll)
	{
		_nonFollowerPanel._root.SetActive(false);
		_followerPanel._root.SetActive(true);
		_followerEvoPanel._root.SetActive(true);
		SetDescLabelText(_followerPanel, desc, false, isUnderline, isResetScroll);
		SetDescLabelText(_followerEvoPanel, evoDesc, true, isUnderline, isResetScroll);
	}

	/// <summary>Sizes the text's touch area to the text.</summary>
	protected void FixCollider(DetailPanelInfo panel)
	{
		BoxCollider collider = panel._detailLabel.GetComponent<BoxCollider>();
		if (collider != null)
		{
			collider.size = new Vector3(panel._detailLabel.width, panel._detailLabel.height, collider.size.z);
		}
	}

	/// <summary>Keeps each text's touch area centred on the text.</summary>
	protected void AdjustColliderCenter()
	{
		foreach (DetailPanelInfo panel in new[] { _followerPanel, _followerEvoPanel, _nonFollowerPanel })
		{
			BoxCollider collider = panel._detailLabel.GetComponent<BoxCollider>();
			if (collider != null)
			{
				collider.center = Vector3.zero;
			}
		}
	}

	/// <summary>A touch on a text calls onPress (to show the card's keywords); null clears it.</summary>
	protected void SetDetailKeywordEvent(UIEventListener.VoidDelegate onPress, BattleCardBase card, CardParameter cardParam)
	{
		foreach (DetailPanelInfo panel in new[] { _followerPanel, _followerEvoPanel, _nonFollowerPanel })
		{
			UIEventListener.Get(panel._detailLabel.gameObject).onClick = onPress;
		}
	}
}
