using System.Collections.Generic;

/// <summary>The two players' information and the player's deck for a network battle.</summary>
public class NetworkUserInfoData
{
	public Dictionary<string, object> SelfInfo { get; private set; }
	public Dictionary<string, object> SelfNetworkInfo { get; private set; }
	public Dictionary<string, object> OpponentInfo { get; private set; }
	public Dictionary<string, object> OpponentNetworkInfo { get; private set; }
	public List<object> SelfDeck { get; private set; }
	public bool IsWatchReplayRecovery { get; private set; }

	public void InitializeSelfInfo()
	{
		SelfInfo = null;
		SelfNetworkInfo = null;
		SelfDeck = null;
	}

	public void SetSelfInfo(Dictionary<string, object> info, bool isWatchReplayRecovery)
	{
		SelfInfo = info;
		IsWatchReplayRecovery = isWatchReplayRecovery;
	}

	public void SetNetworkSelfInfo(Dictionary<string, object> info)
	{
		SelfNetworkInfo = info;
	}

	public void SetOpponentInfo(Dictionary<string, object> info, bool isWatchReplayRecovery)
	{
		OpponentInfo = info;
		IsWatchReplayRecovery = isWatchReplayRecovery;
	}

	public void SetOpponentNetworkInfo(Dictionary<string, object> info)
	{
		OpponentNetworkInfo = info;
	}

	public void SetSelfDeck(List<object> deck)
	{
		SelfDeck = deck;
	}

	/// <summary>The opening hands of the two players as the battle's Deal sent them.</summary>
	public List<CardDataModel> _selfFirstCards;
	public List<CardDataModel> _oppoFirstCards;

	/// <summary>The opening hands the battle is set up with; set from the Deal's hands by ReplaceFirstCardData.</summary>
	public List<CardDataModel> SelfFirstCards { get; private set; }
	public List<CardDataModel> OppoFirstCards { get; private set; }

	public void ReplaceFirstCardData()
	{
		SelfFirstCards = _selfFirstCards;
		OppoFirstCards = _oppoFirstCards;
	}

	/// <summary>The player's viewer id from the player's information; -1 when there is none.</summary>
	public int GetSelfViewerId()
	{
		object viewerId;
		if (SelfInfo == null || !SelfInfo.TryGetValue("viewer_id", out viewerId) || viewerId == null)
		{
			return -1;
		}
		return System.Convert.ToInt32(viewerId);
	}

	/// <summary>The player's chaos id from the player's information; -1 when there is none.</summary>
	public int GetSelfChaosId()
	{
		object chaosId;
		if (SelfInfo == null || !SelfInfo.TryGetValue("chaos_id", out chaosId) || chaosId == null)
		{
			return -1;
		}
		return System.Convert.ToInt32(chaosId);
	}
}
