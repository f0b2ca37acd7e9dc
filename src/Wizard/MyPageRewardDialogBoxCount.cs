using UnityEngine;

namespace Wizard
{
	/// <summary>The box under the battle win rewards that shows the wins counted so far.</summary>
	public class MyPageRewardDialogBoxCount : MonoBehaviour
	{
		[SerializeField]
		private UILabel _countLabel;

		public static GameObject Create(GameObject prefab, MyPageNotificationsDetail.BattleWinCampaign campaign)
		{
			GameObject go = Object.Instantiate(prefab);
			MyPageRewardDialogBoxCount box = go.GetComponent<MyPageRewardDialogBoxCount>() ?? go.AddComponent<MyPageRewardDialogBoxCount>();
			box._countLabel.text = campaign.WinCount.ToString();
			return go;
		}
	}
}
