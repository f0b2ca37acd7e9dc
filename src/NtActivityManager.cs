/// <summary>The running event's art, as the server last sent it.</summary>
public class NtActivityManager
{
	private static NtActivityManager _instance;

	public static NtActivityManager GetInstance()
	{
		if (_instance == null)
		{
			_instance = new NtActivityManager();
		}
		return _instance;
	}

	/// <summary>Image beside the player's hand count in ranked battles; empty when there is no event.</summary>
	public string RankBattleMyImg { get; set; } = "";

	/// <summary>Image beside the opponent's hand count in ranked battles.</summary>
	public string RankBattleEnemyImg { get; set; } = "";

	/// <summary>The event's picture and text on the home screen's rank match card; empty when there is no event.</summary>
	public string MypageRankBattleImg { get; set; } = "";

	public string MypageRankBattleDes { get; set; } = "";
}
