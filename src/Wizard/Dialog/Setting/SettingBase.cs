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
	}
}
