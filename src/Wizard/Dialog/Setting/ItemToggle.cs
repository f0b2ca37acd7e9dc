using System;
using UnityEngine;

namespace Wizard.Dialog.Setting
{
	/// <summary>A setting row with a title and an on/off toggle; change callbacks run when the value changes.</summary>
	public class ItemToggle : MonoBehaviour
	{
		[SerializeField]
		private UILabel _titleLabel;
		/// <summary>A click on it flips the value.</summary>
		[SerializeField]
		private UIToggle _toggle;
		[SerializeField]
		private GameObject _separatorLine;

		private bool _value;
		private Action _onChange;

		public void SetTitleLabel(string text)
		{
			_titleLabel.text = text;
		}

		/// <summary>Sets the value; isNoCallback sets it without running the change callbacks.</summary>
		public void SetValue(bool value, bool isNoCallback = false)
		{
			bool changed = _value != value;
			_value = value;
			_toggle.value = value;
			if (changed && !isNoCallback && _onChange != null) {
				_onChange();
			}
		}

		/// <summary>The toggle's change: a click's value, or the one SetValue gave it.</summary>
		public void OnChangeToggle()
		{
			SetValue(_toggle.value);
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
			_separatorLine.SetActive(isActive);
		}

		public void SetToggleHide(bool isHide)
		{
			_toggle.gameObject.SetActive(!isHide);
		}
	}
}
