using UnityEngine;

/// <summary>A card in a card list: its art, frame, "new" label and count.</summary>
public class CardListTemplate : MonoBehaviour
{
	public UITexture _cardTexture;
	public UISprite _frameSprite;
	public UILabel _newLabel;
	public UILabel _numLabel;

	/// <summary>The card shown.</summary>
	public int CardId;

	/// <summary>Shows how many copies of the card there are.</summary>
	public void SetNum(int num)
	{
		_numLabel.gameObject.SetActive(true);
		_numLabel.text = num.ToString();
	}

	public void HideNum()
	{
		_numLabel.gameObject.SetActive(false);
	}
}
