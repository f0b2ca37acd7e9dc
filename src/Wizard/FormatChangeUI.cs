using System;
using UnityEngine;

namespace Wizard
{
	/// <summary>The format buttons over a deck list; a press of one reports its category.</summary>
	public class FormatChangeUI : MonoBehaviour
	{
		public enum FormatCategory
		{
			Invalid,
			Rotation,
			Unlimited,
			PreRotation,
			Crossover,
			Other,
			Hof,
			Windfall,
		}

		private const string PREFAB_PATH = "UI/DeckList/FormatChangeUI";

		/// <summary>The button of lastCategory, after the Rotation and Unlimited buttons; hidden when it is Invalid.</summary>
		[SerializeField]
		private UIButton _lastCategoryButton;

		private Action<FormatCategory> _onClick;

		public FormatCategory SelectedCategory { get; private set; }

		/// <summary>Rotation and Unlimited buttons, then lastCategory's unless it is Invalid.</summary>
		public FormatCategory LastCategory { get; private set; }

		public static FormatChangeUI Create(FormatCategory defaultCategory, FormatCategory lastCategory, Action<FormatCategory> onClick)
		{
			var instance = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(PREFAB_PATH)).GetComponent<FormatChangeUI>();
			instance.SelectedCategory = defaultCategory;
			instance.LastCategory = lastCategory;
			instance._onClick = onClick;
			instance._lastCategoryButton.gameObject.SetActive(lastCategory != FormatCategory.Invalid);
			return instance;
		}

		/// <summary>The press of lastCategory's button.</summary>
		public void OnClickLastCategoryButton()
		{
			OnClickButton(LastCategory);
		}

		/// <summary>The press of a category's button.</summary>
		public void OnClickButton(FormatCategory category)
		{
			if (category == SelectedCategory) {
				return;
			}
			SelectedCategory = category;
			_onClick.Call(category);
		}
	}
}
