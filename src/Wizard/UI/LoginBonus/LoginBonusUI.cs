using Cute;
using UnityEngine;
using Wizard.Scripts.Network.Data.TaskData.Arena;

namespace Wizard.UI.LoginBonus
{
	/// <summary>
	/// ログインボーナス画面: the login bonus the load API gave, on its background with its title and
	/// the period's rewards, this time's one marked; a tap goes on to the home screen.
	/// </summary>
	public class LoginBonusUI : UIBase
	{
		[SerializeField]
		UITexture _bgTexture;

		[SerializeField]
		UILabel _titleLabel;

		/// <summary>The parent of the reward labels.</summary>
		[SerializeField]
		UIGrid _rewardGrid;

		/// <summary>The reward label copied for each reward: the goods' name and number.</summary>
		[SerializeField]
		UILabel _rewardLabel;

		/// <summary>The mark put on this time's reward.</summary>
		[SerializeField]
		GameObject _thisTimeMark;

		public override void onFirstStart()
		{
			IsShowFooterMenu = false;
			base.onFirstStart();
		}

		protected override void onOpen()
		{
			IBaseData data = new BaseData(Data.Load.data.login_bonus);
			ResourcesManager resourcesManager = Toolbox.ResourcesManager;
			_bgTexture.mainTexture = resourcesManager.LoadObject<Texture>(resourcesManager.GetAssetTypePath(data.BgImageName, ResourcesManager.AssetLoadPathType.Background, true));
			_titleLabel.text = data.Title;
			_rewardLabel.gameObject.SetActive(false);
			for (int i = 0; i < data.RewardList.Count; i++)
			{
				Reward reward = data.RewardList[i];
				GameObject item = NGUITools.AddChild(_rewardGrid.gameObject, _rewardLabel.gameObject);
				item.name = "reward_" + i;
				item.SetActive(true);
				item.GetComponent<UILabel>().text = reward.UserGoodsData.Name + " x" + reward.num;
				if (i == data.ThisTimeRewardIndex)
				{
					_thisTimeMark.transform.SetParent(item.transform, false);
				}
			}
			_rewardGrid.Reposition();
			UIEventListener.Get(gameObject).onClick = _ => UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.MyPage);
			base.onOpen();
			UIManager.GetInstance().OnReadyViewScene();
		}
	}
}
