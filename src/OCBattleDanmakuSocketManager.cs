/// <summary>The comment socket of a watched competition battle.</summary>
public class OCBattleDanmakuSocketManager
{
	private static OCBattleDanmakuSocketManager s_Instance;

	/// <summary>Set while the comment socket is open.</summary>
	public bool IsConnected { get; set; }

	public static OCBattleDanmakuSocketManager GetInstance()
	{
		if (s_Instance == null) {
			s_Instance = new OCBattleDanmakuSocketManager();
		}
		return s_Instance;
	}

	public bool IsInOCDanmakuSocket()
	{
		return IsConnected;
	}

	/// <summary>Set once the watched battle has loaded, so comments can be shown over it.</summary>
	public bool IsBattleLoadReady { get; private set; }

	public void OnBattleLoadReady()
	{
		IsBattleLoadReady = true;
	}

	/// <summary>Sends a comment over the socket; as with the competition's, the broadcast comes back to the open overlay.</summary>
	public void EmitCommentMsg(string content, int colorIndex)
	{
		if (OCFastCompetitionDanmakuUI.Instance != null) {
			OCFastCompetitionDanmakuUI.Instance.GetComponent<OCFastCompetitionDanmakuUI>().OnDanmakuReturn(content, colorIndex, false);
		}
	}
}
