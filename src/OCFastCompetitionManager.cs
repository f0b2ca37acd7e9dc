using System.Collections.Generic;

/// <summary>The fast competition (an offline tournament run in rounds) the player is in or watches.</summary>
public class OCFastCompetitionManager
{
	/// <summary>The competition room's state.</summary>
	public enum ERoomState
	{
		none,
		wait,
		battle,
		end,
	}

	private static OCFastCompetitionManager s_Instance;

	private readonly Dictionary<int, OCFastCompetitor> _competitors = new Dictionary<int, OCFastCompetitor>();

	/// <summary>Set while the player takes part in a fast competition over its socket.</summary>
	public bool IsJoined { get; set; }

	/// <summary>How many offline tournament invites wait.</summary>
	public int oc_inivite_data_count;

	/// <summary>Set while the player watches a competition battle.</summary>
	public bool IsWatchBattle { get; set; }

	public ERoomState RoomState { get; set; }

	/// <summary>Set when the next round's history is to be shown.</summary>
	public bool IsSetHistoryNextRound { get; private set; }

	/// <summary>The room of the competition battle to go back to; 0 when none.</summary>
	public int RecoverJpRoomId { get; set; }

	/// <summary>Set when the watcher chose to catch up with the battle from its start.</summary>
	public bool IsChooseToWatchRecovery { get; set; }

	/// <summary>Set while a watched battle is being caught up with.</summary>
	public bool IsWatchRecovery { get; set; }

	/// <summary>How far the catch-up has come, from 0 to 1.</summary>
	public float watchRecoveryProgress;

	/// <summary>Set when comments may be shown over the battle.</summary>
	public bool CanTalkOnScreen { get; set; }

	public OCFastWatchType OCFastWatchType { get; set; }

	public static OCFastCompetitionManager GetInstance()
	{
		if (s_Instance == null) {
			s_Instance = new OCFastCompetitionManager();
		}
		return s_Instance;
	}

	public bool IsInOCFastCompetition()
	{
		return IsJoined;
	}

	/// <summary>True while the player takes part in a competition, so the title goes back to it.</summary>
	public bool isNeedReturn()
	{
		return IsJoined;
	}

	/// <summary>The player does not go back: the player leaves the competition, then onRefused runs.</summary>
	public void OCFastRefuseReturn(System.Action onRefused)
	{
		IsJoined = false;
		onRefused.Call();
	}

	public void setHistoryNextRoundData(bool isSet)
	{
		IsSetHistoryNextRound = isSet;
	}

	/// <summary>The player with viewerId, or null.</summary>
	public OCFastCompetitor GetCompetitor(int viewerId)
	{
		OCFastCompetitor competitor;
		return _competitors.TryGetValue(viewerId, out competitor) ? competitor : null;
	}

	/// <summary>Sends a comment over the competition's socket; colorIndex is 1-based. The competition's own socket is not
	/// part of this program, so the comment goes to the comment server, which hands it to every viewer.</summary>
	public void SendDanmakuSocket(string content, int colorIndex)
	{
		OCBattleDanmakuSocketManager.GetInstance().EmitCommentMsg(content, colorIndex);
	}

	/// <summary>Sends a comment while no comment socket is open; colorIndex is 1-based. No API path of the game names
	/// the comment post, so the comment server's socket is opened and the comment goes over it.</summary>
	public void SendDanmakuPhp(string content, int colorIndex)
	{
		OCBattleDanmakuSocketManager.GetInstance().EmitCommentMsg(content, colorIndex);
	}
}
