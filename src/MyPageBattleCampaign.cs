using System.Collections;
using UnityEngine;

/// <summary>The battle win campaign's mark on the home screen's battle item: shown while the campaign runs.</summary>
public class MyPageBattleCampaign : MonoBehaviour
{
	public IEnumerator Init()
	{
		gameObject.SetActive(Wizard.Data.MyPageNotifications.data.CampaignBattleWin.IsInSessionCampaign);
		yield break;
	}
}
