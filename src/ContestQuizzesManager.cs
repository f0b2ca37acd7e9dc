using System.Collections.Generic;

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
}
