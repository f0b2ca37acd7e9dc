using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The home screen's sliding banner bar: one item a banner, made from the item prefab under the grid.</summary>
public class NtBannerList : MonoBehaviour
{
	public class BannerInfo
	{
		public string ImageName;
		public string Click;
		public string Status;
	}

	[SerializeField]
	private GameObject _itemPrefab;

	[SerializeField]
	private GameObject _grid;

	/// <summary>The page dots under the bar.</summary>
	[SerializeField]
	private GameObject _bar;

	/// <summary>Fills an item with its banner: the item, its slot and the banner's index.</summary>
	public event Action<GameObject, int, int> OnInitializeItemCallBack;

	/// <summary>Gives an item the tap of its banner: the item, the banner's click action and its index.</summary>
	public event Action<GameObject, string, int> JumpHandleCallBack;

	public List<BannerInfo> Banners { get; private set; } = new List<BannerInfo>();

	public void ShowBar(bool isShow)
	{
		_bar.SetActive(isShow);
	}

	/// <summary>Makes one item a banner; the page dots show when there is more than one.</summary>
	public void SetBannerData(List<BannerInfo> banners)
	{
		Banners = banners;
		NGUITools.DestroyChildren(_grid.transform);
		for (int i = 0; i < banners.Count; i++) {
			GameObject item = NGUITools.AddChild(_grid, _itemPrefab);
			item.name = i.ToString();
			if (OnInitializeItemCallBack != null) {
				OnInitializeItemCallBack(item, i, i);
			}
			if (JumpHandleCallBack != null) {
				JumpHandleCallBack(item, banners[i].Click, i);
			}
		}
		ShowBar(banners.Count > 1);
	}
}
