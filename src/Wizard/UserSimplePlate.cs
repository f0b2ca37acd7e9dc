/*
 * Shows a name and an emblem texture on serialized UI parts, and forwards a click to the action
 * last passed to SetData.
 */
using System;
using UnityEngine;

namespace Wizard
{
	/// <summary>A small plate with a user's name and emblem.</summary>
	public class UserSimplePlate : MonoBehaviour
	{
		[SerializeField]
		UILabel _nameLabel = null;
		[SerializeField]
		UITexture _emblemTexture = null;
		[SerializeField]
		int _height = 0;

		Action _onClick;

		/// <summary>
		/// The height is the serialized _height, not one measured from the widgets.
		/// </summary>
		public int Height { get { return _height; } }

		public void SetData(string name, Texture emblem, Action onClick)
		{
			_nameLabel.text = name;
			_emblemTexture.mainTexture = emblem;
			_onClick = onClick;
		}

		void OnClick()
		{
			_onClick.Call();
		}
	}
}
