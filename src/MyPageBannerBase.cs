using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the home screen's banner areas: the banners of the home screen's data, their images
/// from NtBannerTextureHelper, and a press on one.
/// </summary>
public abstract class MyPageBannerBase : MonoBehaviour
{
	/// <summary>One banner: its image, where a press leads, and the object showing it.</summary>
	public class BannerInfo
	{
		public string ImageName;
		public string Click;
		public bool NeedBadge;
		public GameObject BannerGameObject;
	}

	[SerializeField]
	protected GameObject _bannerImagePrefab;

	protected List<BannerInfo> _bannerList;

	/// <summary>True once every banner's image has come.</summary>
	protected bool _isCreate;

	/// <summary>The Click of the banner pressed last.</summary>
	public string LastClick { get; private set; }

	/// <summary>Builds the banners of the home screen's data.</summary>
	public void CreateBanner()
	{
		_isCreate = false;
		StartCoroutine(CreateBannerImage());
	}

	protected abstract IEnumerator CreateBannerImage();

	/// <summary>Starts getting the images of the banners; NtBannerTextureHelper.OnDownloadTextureDone tells when they came.</summary>
	protected IEnumerator LoadBannerImage()
	{
		List<string> names = new List<string>();
		foreach (BannerInfo banner in _bannerList) {
			names.Add(banner.ImageName);
		}
		StartCoroutine(NtBannerTextureHelper.instance.DownloadTextures(names));
		yield break;
	}

	/// <summary>Names go after the banner's index in the list and makes a press on it lead to the banner's Click.</summary>
	protected void InitializeEventHandler(GameObject go, BannerInfo info)
	{
		go.name = _bannerList.IndexOf(info).ToString();
		UIEventListener.Get(go).onClick = _ => OnClickBanner(info);
	}

	/// <summary>A web address opens in the browser.</summary>
	protected virtual void OnClickBanner(BannerInfo info)
	{
		LastClick = info.Click;
		if (info.Click.StartsWith("http")) {
			Application.OpenURL(info.Click);
		}
	}
}
