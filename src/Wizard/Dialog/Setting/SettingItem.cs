using System;

namespace Wizard.Dialog.Setting
{
	/// <summary>One on/off setting of a settings dialog, kept in PlayerPrefsWrapper; changing it calls its callbacks.</summary>
	public class SettingItem
	{
		private readonly string _key;
		private Action _onChange;

		public SettingItem(string key)
		{
			_key = key;
		}

		public void AddChangeCallback(Action callback)
		{
			_onChange += callback;
		}

		public void SetValue(bool value)
		{
			PlayerPrefsWrapper.SetBool(_key, value);
			_onChange?.Invoke();
		}
	}
}
