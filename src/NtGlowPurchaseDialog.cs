using UnityEngine;

/// <summary>The body of the gacha crystal conversion dialog: its message and the glow chips before and after.</summary>
public class NtGlowPurchaseDialog : MonoBehaviour
{
	[SerializeField]
	private UILabel _messageLabel;
	[SerializeField]
	private UILabel _glowNumLabel;
	[SerializeField]
	private UILabel _glowAfterLabel;

	public void Init(string message, int glowNum, int glowAfter)
	{
		_messageLabel.text = message;
		_glowNumLabel.text = glowNum.ToString();
		_glowAfterLabel.text = glowAfter.ToString();
	}
}
