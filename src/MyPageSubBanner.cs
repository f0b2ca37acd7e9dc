/*
 * Builds the sub-banner column on the my-page. It copies the sub-banner list from MyPage data,
 * adds one prefab per entry under a root, and stacks the visible ones 73 units apart. Textures
 * arrive separately: a download-done callback registered in Start fills each child whose texture
 * is still empty and sets the created flag once the counts match. Hiding banners by click value
 * re-runs the stacking so gaps close.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyPageSubBanner : MyPageBannerBase
{
	private const int BANNER_VERTICAL_SPACING = 73;

	[SerializeField]
	private GameObject _bannerRoot;

	[SerializeField]
	private GameObject _roomCampaignBadge;

	private void Start()
	{
		// Registered in Start so texture downloads that finish at any later time still fill the
		// banners.
		EventDelegate.Add(NtBannerTextureHelper.instance.OnDownloadTextureDone, OnTextureMappingModify);
	}

	/// <summary>
	/// Every banner whose Click matches is hidden, not only the first.
	/// </summary>
	public void HideAndRepositionBanner(string click)
	{
		if (_bannerList != null && _bannerList.Count > 0)
		{
			foreach (BannerInfo banner in _bannerList)
			{
				if (banner.Click == click)
				{
					banner.BannerGameObject.SetActive(false);
				}
			}
			RepositionBannerObject();
		}
	}

	protected override IEnumerator CreateBannerImage()
	{
		_roomCampaignBadge.SetActive(false);
		if (Wizard.Data.MyPage.data._subBannerInfoList != null)
		{
			// A new list, so changes to the data list do not alter this one, though the BannerInfo
			// entries are shared.
			_bannerList = new List<BannerInfo>(Wizard.Data.MyPage.data._subBannerInfoList);
		}
		if (_bannerList == null || _bannerList.Count <= 0)
		{
			// With no banners the whole component is deactivated.
			base.gameObject.SetActive(false);
		}
		else
		{
			yield return LoadBannerImage();
			// Waits for the object to be active in the hierarchy before rebuilding its children.
			while (!base.gameObject.activeInHierarchy)
			{
				yield return null;
			}
			// Destroy is deferred to the end of the frame, so the wait below keeps old children
			// from mixing with new ones.
			for (int i = 0; i < _bannerRoot.transform.childCount; i++)
			{
				UnityEngine.Object.Destroy(_bannerRoot.transform.GetChild(i).gameObject);
			}
			yield return new WaitForEndOfFrame();
			for (int bannerIndex = 0; bannerIndex < _bannerList.Count; bannerIndex++)
			{
				GameObject go = NGUITools.AddChild(_bannerRoot, _bannerImagePrefab);
				InitializeEventHandler(go, _bannerList[bannerIndex]);
				// The badge clone copies the template's local position and starts hidden.
				if (_bannerList[bannerIndex].NeedBadge)
				{
					GameObject gameObject = NGUITools.AddChild(go, _roomCampaignBadge);
					gameObject.transform.localPosition = _roomCampaignBadge.transform.localPosition;
					gameObject.SetActive(false);
				}
				_bannerList[bannerIndex].BannerGameObject = go;
			}
			RepositionBannerObject();
		}
	}

	private void RepositionBannerObject()
	{
		// Counts visible banners only. With three banners and the second hidden, the first sits at
		// y 0 and the third at y -73.
		int num = 0;
		foreach (BannerInfo banner in _bannerList)
		{
			GameObject bannerGameObject = banner.BannerGameObject;
			if (bannerGameObject.activeSelf)
			{
				Vector3 localPosition = Vector3.zero;
				localPosition += Vector3.down * num * 73f;
				bannerGameObject.transform.localPosition = localPosition;
				num++;
			}
		}
	}

	private void OnTextureMappingModify()
	{
		if (_bannerList == null)
		{
			return;
		}
		// The created flag is set only when the helper holds as many textures as there are
		// banners.
		if (NtBannerTextureHelper.instance.GetTextureAmount() == _bannerList.Count)
		{
			_isCreate = true;
		}
		if (!(_bannerRoot != null))
		{
			return;
		}
		for (int i = 0; i < _bannerRoot.transform.childCount; i++)
		{
			Transform child = _bannerRoot.transform.GetChild(i);
			// Child names must be integers that index _bannerList, or int.Parse throws. Writing
			// the parsed value back turns "03" into "3".
			int num = int.Parse(child.name);
			child.name = num.ToString();
			UITexture component = child.gameObject.GetComponent<UITexture>();
			// Only children still without a texture are filled.
			if (!(component.mainTexture == null) || i >= _bannerList.Count)
			{
				continue;
			}
			string imageName = _bannerList[num].ImageName;
			// Textures are keyed by the text after the last slash: "a/b/c.png" gives "c.png". With
			// no slash, LastIndexOf returns -1 and the whole name is used.
			string text = imageName.Substring(imageName.LastIndexOf("/") + 1);
			Texture2D image = NtBannerTextureHelper.instance.GetImage(text);
			component.mainTexture = image;
		}
	}
}
