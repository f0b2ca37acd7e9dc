using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The shop's drum roll of pack logos: one item a pack; turning it to an item shows that pack.</summary>
public class ShopDrumrollScrollManager : MonoBehaviour
{
	/// <summary>A pack's logo and its New and Bonus marks.</summary>
	public class DrumrollItem
	{
		public Texture Texture;
		public bool IsNew;
		public bool IsBonus;

		public DrumrollItem(Texture texture, bool isNew, bool isBonus)
		{
			Texture = texture;
			IsNew = isNew;
			IsBonus = isBonus;
		}
	}

	[SerializeField]
	private GameObject _itemRoot;

	/// <summary>The roll itself, with its previous and next buttons.</summary>
	public DrumrollScrollManager _drumrollScrollManagaer;

	public List<GameObject> ItemList { get; } = new List<GameObject>();

	/// <summary>Makes the roll's items, turns it to index, then runs onCreated; onChange gets each item turned to.</summary>
	public IEnumerator CreateDrumrollScroll_Coroutine(List<DrumrollItem> items, int index, Action<int> onChange, Action onCreated)
	{
		foreach (GameObject item in ItemList) {
			Destroy(item);
		}
		ItemList.Clear();
		foreach (DrumrollItem data in items) {
			GameObject itemObj = new GameObject("DrumrollItem");
			itemObj.transform.SetParent(_itemRoot.transform, false);
			itemObj.AddComponent<ShopDrumrollScrollItem>().Set(data);
			ItemList.Add(itemObj);
		}
		yield return null;
		_drumrollScrollManagaer.Init(ItemList.Count, index, onChange);
		onCreated.Call();
	}
}
