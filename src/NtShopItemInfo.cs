/*
 * Loads a CSV asset that maps product ids to sprite numbers into a static dictionary, which the
 * crystal shop reads to pick item icons. StartLoadNtShopItemInfo must run before any lookup. If
 * the asset is missing, the existing dictionary is kept. When ids repeat, the first row wins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 水晶商品图标配置
/// </summary>
public class NtShopItemInfo
{
	public string ProductID;
	public int SpriteID;

	public static void StartLoadNtShopItemInfo ()
	{
		TextAsset textAsset = Cute.Toolbox.ResourcesManager.LoadObject (fileName, true, false) as TextAsset;
		if (textAsset == null) {
			return;
		}
		NtShopItemInfoDic.Clear ();
		foreach (ArrayList row in Cute.Utility.ConvertCSV (textAsset.ToString (), true)) {
			NtShopItemInfo info = new NtShopItemInfo ((string[])row.ToArray (typeof(string)));
			string productId = info.ProductID;
			if (!NtShopItemInfoDic.ContainsKey (productId)) {
				NtShopItemInfoDic.Add (productId, info);
			}
		}
	}

	/// <summary>
	/// Column 0 is ProductID. Column 1 is parsed by int.Parse, which throws on a non-integer value.
	/// </summary>
	public NtShopItemInfo (string[] columns)
	{
		int index = 0;
		ProductID = columns [index++].ToString ();
		SpriteID = int.Parse (columns [index++]);
	}

	public static string configName = "nt_shop_crystal_item";
	/// <summary>
	/// Built once during static initialisation from configName.
	/// </summary>
	private static string fileName = Cute.Toolbox.ResourcesManager.GetAssetTypePath ("zenvalor/" + configName, Cute.ResourcesManager.AssetLoadPathType.Master, true);
	public static Dictionary<string, NtShopItemInfo> NtShopItemInfoDic = new Dictionary<string, NtShopItemInfo> ();
}
