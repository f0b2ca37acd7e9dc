using System;
using UnityEngine;

namespace Wizard.Dialog.Setting
{
	/// <summary>Base of the setting dialogs, holding their items by id.</summary>
	public class SettingBase : MonoBehaviour
	{
		public static event Action<bool> OnNoviceSettingChange;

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

		/// <summary>
		/// Opens a settings dialog of the type, with its items under a SettingBase: each item's row
		/// holds a toggle checked as the item is saved, whose click sets the item.
		/// </summary>
		public static DialogBase CreateDialog(Type type, string titleTextId)
		{
			var dialog = UIManager.GetInstance().CreateDialogClose(false);
			dialog.SetTitleLabel(Data.SystemText.Get(titleTextId));
			var setting = new GameObject("Setting" + type).AddComponent<SettingBase>();
			setting.AddItem(ID.AUTO_MESSAGE, PlayerPrefsWrapper.AUTO_MESSAGE);
			dialog.SetObj(setting.gameObject);
			return dialog;
		}

		private void AddItem(ID id, string key)
		{
			var item = new SettingItem(key);
			_items[id] = item;
			var row = new GameObject(id.ToString());
			row.transform.SetParent(transform, false);
			row.AddComponent<BoxCollider>();
			var toggle = row.AddComponent<UIToggle>();
			toggle.value = PlayerPrefsWrapper.GetBool(key);
			EventDelegate.Add(toggle.onChange, () => item.SetValue(toggle.value));
		}

		public SettingItem FindItem(ID id)
		{
			return _items[id];
		}
	}
}
