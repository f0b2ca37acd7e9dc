using System.Collections.Generic;
using Cute;
using UnityEngine;
using Wizard;

/// <summary>The popularity contest as ContestQuizzesInfoTask last read it.</summary>
public class ContestQuizzesManager
{
	private static ContestQuizzesManager s_instance;

	public static ContestQuizzesManager GetInstance()
	{
		if (s_instance == null) {
			s_instance = new ContestQuizzesManager();
		}
		return s_instance;
	}

	public string titleLogoImageName;
	public string skinImageName;
	/// <summary>The background of each tab: current votes, next votes.</summary>
	public string[] TabTypeBgNames = new string[2];
	public int currencyType;
	public int currencyId;
	public List<ContestQuizzesItemInfo> contestQuizzesCurrentItemList;
	public List<ContestQuizzesItemInfo> contestQuizzesNextItemList;

	/// <summary>Orders both lists by start time, earliest first.</summary>
	public void sortList()
	{
		contestQuizzesCurrentItemList.Sort((a, b) => a.startTime.CompareTo(b.startTime));
		contestQuizzesNextItemList.Sort((a, b) => a.startTime.CompareTo(b.startTime));
	}

	/// <summary>The texture name of the mark on the player the user voted for.</summary>
	public string votedSign = "nt_contest_quizzes_voted";

	/// <summary>A texture of the contest's own art, by name.</summary>
	public Texture getContestQuizzesResTex(string name)
	{
		return Toolbox.ResourcesManager.LoadObject<Texture>(Toolbox.ResourcesManager.GetAssetTypePath(name, Cute.ResourcesManager.AssetLoadPathType.NtActivity, true), true, false);
	}

	/// <summary>How many vote items (currencyId) the user holds, as the server last sent it.</summary>
	public int getVoteItemNum()
	{
		int num;
		Dictionary<long, int> currency = Data.Load.data._exchangeCurrency;
		return currency != null && currency.TryGetValue(currencyId, out num) ? num : 0;
	}

	/// <summary>The vote item's icon.</summary>
	public Texture getVoteItemTex()
	{
		string name = ShopCommonUtility.GetExchangeTexName(currencyType, currencyId, ShopCommonUtility.TexType.currency);
		return Toolbox.ResourcesManager.LoadObject<Texture>(Toolbox.ResourcesManager.GetAssetTypePath(name, Cute.ResourcesManager.AssetLoadPathType.ExchangeTicketItem, true), true, false);
	}

	/// <summary>
	/// Votes for info in rootInfo with voteNum vote items (0: the free vote). Once the server takes
	/// it, the vote is remembered and the items spent are taken off the count held.
	/// </summary>
	public void voteFun(ContestQuizzesItemInfo rootInfo, ContestQuizzesPlayerInfo info, int voteNum)
	{
		var task = new ContestQuizzesVoteTask();
		task.SetParameter(rootInfo.voteId, info.playerId, voteNum);
		UIManager.GetInstance().StartCoroutine(Toolbox.NetworkManager.Connect(task, (result) => {
			rootInfo.votePlayerId = info.playerId;
			Dictionary<long, int> currency = Data.Load.data._exchangeCurrency;
			if (voteNum > 0 && currency != null && currency.ContainsKey(currencyId)) {
				currency[currencyId] -= voteNum;
			}
		}, BaseTask.OnRequestFailed, BaseTask.OnFailedErrorCode));
	}

	/// <summary>The vote last shared: the platform's share has no target here.</summary>
	public ContestQuizzesPlayerInfo LastSharedPlayer { get; private set; }

	/// <summary>Shares the user's vote for info through the platform's share.</summary>
	public void share(ContestQuizzesItemInfo rootInfo, ContestQuizzesPlayerInfo info)
	{
		LastSharedPlayer = info;
	}
}
