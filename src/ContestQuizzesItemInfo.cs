using System;
using System.Collections.Generic;
using Wizard;

/// <summary>One vote (genre) of the popularity contest, with its players.</summary>
public class ContestQuizzesItemInfo
{
	/// <summary>Whether a vote costs vote items.</summary>
	public enum VoteType
	{
		NO_ITEM,
		USE_ITEM,
	}

	public int voteId;
	public int votePlayerId;
	public VoteType voteType;
	public string title;
	public string desc;
	public DateTime startTime;
	public DateTime endTime;
	public string logoIcon;
	public int minVoteNum;
	public int maxVoteNum;
	public List<ContestQuizzesPlayerInfo> playerList = new List<ContestQuizzesPlayerInfo>();
	public List<PurchaseRewardInfo> rewardInfoList = new List<PurchaseRewardInfo>();

	/// <summary>True once the vote's end time has passed.</summary>
	public bool isEndtimeFinish()
	{
		return DateTime.UtcNow >= endTime;
	}

	/// <summary>The vote button's text: the item vote or the free vote.</summary>
	public string getVoteBtnStr()
	{
		return Data.SystemText.Get(voteType == VoteType.USE_ITEM ? "Nt_ContestQuizzes_008" : "Nt_ContestQuizzes_007");
	}

	/// <summary>The name of the player the user voted for; empty before voting.</summary>
	public string getVotePlayerName()
	{
		ContestQuizzesPlayerInfo player = playerList.Find(p => p.playerId == votePlayerId);
		return player != null ? player.playerName : "";
	}

	/// <summary>The text of the voted mark.</summary>
	public string getVotedSign()
	{
		return Data.SystemText.Get("Nt_ContestQuizzes_031");
	}
}
