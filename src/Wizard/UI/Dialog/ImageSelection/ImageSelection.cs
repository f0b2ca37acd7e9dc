using System;
using System.Collections.Generic;
using UnityEngine;

namespace Wizard.UI.Dialog.ImageSelection
{
	/// <summary>A dialog listing images by key, one of which is chosen.</summary>
	public class ImageSelection : MonoBehaviour
	{
		/// <summary>The keys of the items, in the order added.</summary>
		public List<string> ItemKeys { get; } = new List<string>();

		/// <summary>Sets the dialog up at panel depth.</summary>
		public void Create(int depth)
		{
		}

		/// <summary>Adds an item: its key, image (a texture or a resource path) and its labels.</summary>
		public void AddItem(string key, Texture texture, bool isEnable, Func<bool> isNew, string spriteName, string texturePath, bool isTextOnly, string name, string[] texts, Action onSelect, Action onClick)
		{
			ItemKeys.Add(key);
		}
	}
}
