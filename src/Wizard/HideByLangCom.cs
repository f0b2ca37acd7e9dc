/*
 * Deactivates its GameObject on Start when the current text language matches any entry in
 * HideLangList.
 */
namespace Wizard
{
	using System.Collections.Generic;
	using UnityEngine;
	using Cute;

	public class HideByLangCom : MonoBehaviour
	{
		public List<string> HideLangList = new List<string>() { "Cht" };

		private void Start()
		{
			// The check runs once, so a later language change does not reactivate the object.
			foreach (var lang in HideLangList)
			{
				if (lang == CustomPreference.GetTextLanguage())
				{
					gameObject.SetActive(false);
					break;
				}
			}
		}
	}
}
