/*
 * Fills a shop banner for one goods entry. Init wires the buy button to the given callback and the
 * web button to a web view, then picks a background texture and description from the goods'
 * crystal count. The texture loads asynchronously into bg, and OnDestroy releases the asset group
 * that Init built.
 */
using UnityEngine;
using System.Collections.Generic;
using Cute;
using static Cute.Toolbox;
using Wizard;
using System;
using NtShopNetwork;
using NtUniSdk.Unity3d;
using Toolbox = Cute.Toolbox;

public class NtShopNs : MonoBehaviour {
	private List<string> texNameList = new List<string> {
		"tokkuten_crystal08",
		"tokkuten_crystal10"
	};
	private List<string> txtDesList = new List<string> {
		"Nt_Shop_101",
		"Nt_Shop_104"
	};

	List<string> texList;
	public UILabel txtTip;
	public UILabel txtDescription;
	public GameObject btnBuy;
	public GameObject btnWeb;
	public UITexture bg;

	public void Init (PurchaseRewardTask.PurchaseDetail.goods_info goodsInfo,Action BuyNs)
	{
		UIEventListener.Get (btnBuy).onClick = delegate(GameObject g) {
			BuyNs.Invoke();
		};
		UIEventListener.Get (btnWeb).onClick = delegate(GameObject g) {
			UIManager.GetInstance().WebViewHelper.OpenWebViewZenvalor(SystemText.Get("Nt_Shop_106"), SystemText.Get("Nt_Shop_093"));
		};

		string texName = "";
		string txtDes = "";
		texList = new List<string> ();
		// The threshold is parsed from a text entry. A crystal_num equal to or below it takes the
		// first texture and description, and anything above takes the second. int.Parse throws if
		// that text is not a number.
		if (goodsInfo.crystal_num <= int.Parse (SystemText.Get ("Nt_Shop_107"))) {
			texName = texNameList [0];
			txtDes = txtDesList [0];
		} else {
			texName = texNameList [1];
			txtDes = txtDesList [1];
		}
		texList.Add (Toolbox.ResourcesManager.GetAssetTypePath (texName, Cute.ResourcesManager.AssetLoadPathType.NtActivity, false));
		Toolbox.ResourcesManager.StartCoroutine_LoadAssetGroupAsync(texList, () => {
			bg.mainTexture = Toolbox.ResourcesManager.LoadObject(Toolbox.ResourcesManager.GetAssetTypePath(texName, Cute.ResourcesManager.AssetLoadPathType.NtActivity), true) as Texture;
		});

		txtDescription.text = SystemText.Get (txtDes);
		txtTip.text = SystemText.Get ("Nt_Shop_094");
	}

	void OnDestroy(){
		Toolbox.ResourcesManager.RemoveAssetGroup (texList);
	}
}
