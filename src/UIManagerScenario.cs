using UnityEngine;

/// <summary>The scenario view's part of the UI manager: the view change lock it holds while its music fades.</summary>
public partial class UIManager
{
	/// <summary>While above 0 a view is still closing after a view change.</summary>
	public int LockCountChangeView { get; private set; }

	public void Force_Increment_LockCountChangeView()
	{
		LockCountChangeView++;
	}

	public void Force_Decrement_LockCountChangeView()
	{
		LockCountChangeView--;
	}

	/// <summary>Releases the asset bundles kept for the view left; assets are local here.</summary>
	public void AssetBundleLeaveRemove(ViewScene scene)
	{
	}

	/// <summary>Whether the asset bundle download of the tutorial's end has finished.</summary>
	public bool IsAssetBundleEnd { get; private set; }

	public void setAssetBundleEnd(bool isEnd)
	{
		IsAssetBundleEnd = isEnd;
	}
}
