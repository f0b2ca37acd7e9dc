using System;
using UnityEngine;

namespace Wizard.Dialog.Setting
{
	/// <summary>Base of the setting dialogs; tells listeners when the novice setting changes.</summary>
	public class SettingBase : MonoBehaviour
	{
		public static event Action<bool> OnNoviceSettingChange;

		/// <summary>Switches the novice setting and tells the listeners.</summary>
		public static void ChangeNoviceSetting(bool isNovice)
		{
			NtFreshManTutorial.GetInstance().ToggleFreshman(NtFreshManTutorial.FreshManType.BATTLE_CLASS_TIP, isNovice);
			OnNoviceSettingChange?.Invoke(isNovice);
		}

		/// <summary>Which screen's settings the dialog shows.</summary>
		public enum Type
		{
			SCENARIO,
		}

		/// <summary>The settings a dialog holds.</summary>
		public enum ID
		{
			AUTO_MESSAGE,
		}

		private readonly System.Collections.Generic.Dictionary<ID, SettingItem> _items = new System.Collections.Generic.Dictionary<ID, SettingItem>();

		/// <summary>Opens a settings dialog of the type, with its items under a SettingBase.</summary>
		public static DialogBase CreateDialog(Type type, string titleTextId)
		{
			var dialog = UIManager.GetInstance().CreateDialogClose(false);
			dialog.SetTitleLabel(Data.SystemText.Get(titleTextId));
			var setting = new GameObject("Setting" + type).AddComponent<SettingBase>();
			setting._items[ID.AUTO_MESSAGE] = new SettingItem(PlayerPrefsWrapper.AUTO_MESSAGE);
			dialog.SetObj(setting.gameObject);
			return dialog;
		}

		public SettingItem FindItem(ID id)
		{
			return _items[id];
		}
	}
}
