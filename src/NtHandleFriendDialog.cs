using UnityEngine;

/// <summary>The choice of friends a card list or deck is sent to.</summary>
public class NtHandleFriendDialog : MonoBehaviour
{
	/// <summary>What is sent: "format#longcode#deckname" for a deck.</summary>
	public string ShareCardInfo { get; private set; }

	public void Init()
	{
	}

	public void SetShareCardInfoString(string info)
	{
		ShareCardInfo = info;
	}
}
