using Cute;
using UnityEngine;
using Wizard;

/// <summary>The home screen's menu; Instance is the one shown.</summary>
public class MyPageMenu : MonoBehaviour
{
	/// <summary>The home screen's tabs.</summary>
	public enum TopHeaderIndex
	{
		F_HOME,
		F_BATTLE,
		F_ARENA,
	}

	public static MyPageMenu Instance { get; private set; }

	/// <summary>True once the competition screen was asked for.</summary>
	public bool IsGoToCompetition { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	/// <summary>The mark on the shop's month card tab.</summary>
	public GameObject MonthCardTabMark;

	/// <summary>Marks the month card tab while today's month card reward can be claimed.</summary>
	public void UpdateMonthCardTab()
	{
		MonthCardInfoTask.MonthCardInfo info = MonthCardInfoTask.monthCardInfo;
		if (MonthCardTabMark != null) {
			MonthCardTabMark.SetActive(info != null && info.left_days >= 0 && !info.recieved);
		}
	}

	/// <summary>Opens the arena tab's competition screen.</summary>
	public void GoToCompetition()
	{
		IsGoToCompetition = true;
	}

	/// <summary>Gets the home screen's data again, e.g. after a purchase.</summary>
	public void RefreshMyPageInfo()
	{
		StartCoroutine(Toolbox.NetworkManager.Connect(GameMgr.GetIns().GetMyPageTask(), null, BaseTask.OnRequestFailed, BaseTask.OnFailedErrorCode));
	}
}
