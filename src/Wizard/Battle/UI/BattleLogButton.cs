/*
 * Wires a UIButton to open the battle log. A click first cancels the local player's in-progress
 * card selection, then shows the Battle log. On iPhone X the UIAnchor is offset 80 pixels
 * horizontally. The other methods toggle the button's enabled state and visibility.
 */
using UnityEngine;

namespace Wizard.Battle.UI
{
	public class BattleLogButton : MonoBehaviour
	{
		float IPHONEX_LEFT_BORDER = 80;
		[SerializeField]UIButton _button;

		void Start()
		{
			_button.onClick.Add(new EventDelegate(()  =>
			{
				CancelUserSelect();
				
				BattleLogManager.GetInstance().ShowLog(BattleLogWindow.BattleLogType.Battle);
			}));

			UIManager.GetInstance().AttachAtlas(gameObject);
			if (UIManager.IsIphoneX)
			{
				UIAnchor uiAnchor = gameObject.GetComponent<UIAnchor>();
				if (uiAnchor != null)
				{
					uiAnchor.pixelOffset = new Vector2(IPHONEX_LEFT_BORDER, 0);
					uiAnchor.enabled = true;
				}
			}
		}

		//ユーザーの選択をキャンセルさせる
		void CancelUserSelect()
		{
			// Spectating, or a missing manager, player or active selection, skips the cancel. The
			// log still opens.
			if (GameMgr.GetIns().IsWatchBattle == true)
			{
				return;
			}
			BattleManagerBase battleMgr = BattleManagerBase.GetIns();
			if (battleMgr == null)
			{
				return;
			}

			BattlePlayer battlePlayer = battleMgr.BattlePlayer;
			if (battlePlayer == null)
			{
				return;
			}

			if (battlePlayer.PlayerBattleView.IsSelecting == false)
			{
				return;
			}
			battleMgr.TouchControl.SelectCancelActCard();
		}

		public void EnableButton()
		{
			_button.isEnabled = true;
		}

		public void DisableButton()
		{
			_button.isEnabled = false;
		}

		public void SetActive(bool isActive)
		{
			_button.gameObject.SetActive(isActive);
		}
	}
}
