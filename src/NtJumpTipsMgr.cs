using UnityEngine;
using Wizard;

/// <summary>The tip that offers the way to the shop of what the player lacks: crystals or coins.</summary>
public class NtJumpTipsMgr
{
	public enum JumpType
	{
		Crystal,
		Coin,
	}

	private static NtJumpTipsMgr s_Instance;

	public static NtJumpTipsMgr GetInstance()
	{
		if (s_Instance == null) {
			s_Instance = new NtJumpTipsMgr();
		}
		return s_Instance;
	}

	/// <summary>Opens the tip of type; its button leads to the shop's menu on the home screen.</summary>
	public DialogBase OpenJumpTips(GameObject parent, JumpType type)
	{
		DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
		if (parent != null) {
			dialog.transform.SetParent(parent.transform, false);
		}
		dialog.SetText(Data.SystemText.Get(type == JumpType.Crystal ? "Nt_JumpTips_Crystal" : "Nt_JumpTips_Coin"));
		dialog.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_CancelBtn);
		dialog.onPushButton1 = () => {
			UIManager.ChangeViewSceneParam param = new UIManager.ChangeViewSceneParam();
			param.MyPageMenuIndex = (int)MyPageMenu.MenuIndex.Shop;
			UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.MyPage, param);
		};
		return dialog;
	}
}
