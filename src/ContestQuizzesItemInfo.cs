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
}
