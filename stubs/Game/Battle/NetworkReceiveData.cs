// Stand-in for the game's battle engine (not the real engine): what the battle server sent last.
using System.Collections.Generic;

public class NetworkReceiveData
{
	public List<CardDataModel> SkillConditionCheckList { get; } = new List<CardDataModel>();
	public List<CardDataModel> unapprovedList { get; } = new List<CardDataModel>();
	public List<CardDataModel> ReceiveCardList { get; } = new List<CardDataModel>();

	public List<CardDataModel> GetReceiveCardList()
	{
		return ReceiveCardList;
	}
}
