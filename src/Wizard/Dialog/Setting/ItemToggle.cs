using System;
using UnityEngine;

namespace Wizard.Dialog.Setting
{
	/// <summary>A setting row with a title and an on/off toggle; change callbacks run when the value changes.</summary>
	public class ItemToggle : MonoBehaviour
	{
		private bool _value;
		private Action _onChange;

		public string TitleText { get; private set; }
		public bool IsToggleHidden { get; private set; }
		public bool IsSeparatorLineActive { get; private set; }

		public void SetTitleLabel(string text)
		{
			TitleText = text;
		}

		/// <summary>Sets the value; isNoCallback sets it without running the change callbacks.</summary>
		public void SetValue(bool value, bool isNoCallback = false)
		{
			bool changed = _value != value;
			_value = value;
			if (changed && !isNoCallback && _onChange != null) {
				_onChange();
			}
		}

		public bool GetValue()
		{
			return _value;
		}

		public void AddChangeCallback(Action callback)
		{
			_onChange += callback;
		}

		public void SetActive_SeparatorLine(bool isActive)
		{
			IsSeparatorLineActive = isActive;
		}

		public void SetToggleHide(bool isHide)
		{
			IsToggleHidden = isHide;
		}
	}
}
