using UnityEngine;

namespace Wizard.RoomMatch
{
	/// <summary>The dialog that decides a new room's rule: on decide it keeps the rule for the next room and runs the setting's OnDecide.</summary>
	public class RoomRuleSelectDialog : MonoBehaviour
	{
		public RoomRuleSetting Setting { get; private set; }

		public DialogBase Dialog { get; private set; }

		public static void Create(RoomRuleSetting setting, out RoomRuleSelectDialog dialog, bool isNormalFormat_2Pick, bool isWatch)
		{
			DialogBase dialogBase = UIManager.GetInstance().CreateDialogClose(false);
			dialogBase.SetSize(DialogBase.Size.XL);
			dialogBase.SetTitleLabel(Data.SystemText.Get("RoomBattle_0002"));
			dialogBase.SetButtonLayout(DialogBase.ButtonLayout.DecisionBtn);
			dialog = dialogBase.gameObject.AddComponent<RoomRuleSelectDialog>();
			dialog.Setting = setting;
			dialog.Dialog = dialogBase;
			dialogBase.onPushButton1 = () => {
				BattleParameter battle = setting.BattleParameterInstance;
				if (isNormalFormat_2Pick) {
					PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.LAST_ROOM_MATCH_RULE_2PICK, (int)battle.Rule);
					PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.LAST_ROOM_MATCH_FORMAT_2PICK, (int)battle.TwoPickFormat);
				} else {
					PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.LAST_ROOM_MATCH_RULE, (int)battle.Rule);
					PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.ROOM_MATCH_FORMAT, (int)battle.DeckFormat);
				}
				if (setting.OnDecide != null) {
					setting.OnDecide();
				}
			};
		}

		/// <summary>The rule kept under key, or defaultRule when none was kept.</summary>
		public static RoomConnectController.BattleRule GetLastRule(string key, RoomConnectController.BattleRule defaultRule)
		{
			return PlayerPrefs.HasKey(key) ? (RoomConnectController.BattleRule)PlayerPrefsWrapper.GetValue(key) : defaultRule;
		}

		/// <summary>The two pick format kept under key, or defaultFormat when none was kept.</summary>
		public static TwoPickFormat GetLastTwoPickFormat(string key, TwoPickFormat defaultFormat)
		{
			return PlayerPrefs.HasKey(key) ? (TwoPickFormat)PlayerPrefsWrapper.GetValue(key) : defaultFormat;
		}
	}
}
