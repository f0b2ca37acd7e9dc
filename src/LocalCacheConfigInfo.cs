using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 支援：補助イベント告知用resource再設定情報クラス
/// </summary>
public class LocalCacheConfigInfo
{
	/// <summary>
	/// フィールド：メインコンテンツテキスト
	/// </summary>
	public const string MAINCONTENT = "maincontent";
		
	/// <summary>
	/// フィールド：全リソースタイトル
	/// </summary>
	public const string ALLRESOURCETITLE = "allresoucesTitle";
	
	/// <summary>
	/// フィールド：全resource容量
	/// </summary>
	public const string ALLRESOURCESPACE = "allresourceSpace";

	/// <summary>
	/// フィールド：resource配列
	/// </summary>
	public const string SORTRESOURCE = "sortresource";

	/// <summary>
	/// フィールド：ログイン前告知文
	/// </summary>
	public const string LOGINTIP = "loginTip";

	/// <summary>
	/// jsonデータからLocalCacheConfigInfoオブジェクト取得
	/// </summary>
	/// <param name="json">Json.</param>
	public static LocalCacheConfigInfo FromJsonData(JsonData json)
	{
		// The three text keys and sortresource are required, and a missing one makes the LitJson
		// indexer throw. loginTip alone falls back to "".
		LocalCacheConfigInfo result = new LocalCacheConfigInfo ();
		result.mainContent		= json [MAINCONTENT].ToString ();
		result.allResourceTitle = json [ALLRESOURCETITLE].ToString ();
		result.allResourceSpace = json [ALLRESOURCESPACE].ToString ();
		result.loginTip       = GetKey (json, LOGINTIP);

		// Each element is converted in order by LocalCacheData.FromJsonData. An empty array leaves
		// configList empty.
		JsonData configListItem = json [SORTRESOURCE]; 

		for (int i = 0; i < configListItem.Count; i++) 
		{
			result.configList.Add(LocalCacheData.FromJsonData (configListItem[i]));
		}

		return result;
	}

	/// <summary>
	/// キーチェック
	/// </summary>
	/// <param name="json">Json.</param>
	/// <param name="key">Key.</param>
	public static bool ContainsKey(JsonData json,string key)
	{
		// json must be a JSON object. Key matching is exact and case-sensitive.
		if (((IDictionary)json).Contains (key)) 
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// キー値取得
	/// </summary>
	/// <param name="json">Json.</param>
	/// <param name="key">Key.</param>
	public static string GetKey(JsonData json,string key)
	{
		// An absent key yields "". A present key must hold a JSON string, or the cast fails.
		if (ContainsKey (json, key))
			return (string)json[key];
		return "";
	}

	/// <summary>
	/// JsonDataインスタンス化
	/// </summary>
	public JsonData toJsonData()
	{
		// Writes the same keys that FromJsonData reads, so the result parses back into an object
		// with the same values.
		JsonData jsonData = new JsonData();

		jsonData [MAINCONTENT]		= mainContent;
		jsonData [ALLRESOURCETITLE] = allResourceTitle; 
		jsonData [ALLRESOURCESPACE]	= allResourceSpace; 
		jsonData [LOGINTIP] 		= loginTip;

		JsonData CacheConfigJson = new JsonData ();

		for (int i = 0; i < configList.Count; i++) 
		{
			JsonData data = configList[i].toJsonData ();

			// Add turns CacheConfigJson into a JSON array with one object per configList entry, in
			// list order.
			CacheConfigJson.Add (data);  
		}

		jsonData [SORTRESOURCE] = CacheConfigJson;

		return jsonData;
	}

	/// <summary>
	/// フィールド：全キャッシュ情報
	/// </summary>
	public List<LocalCacheData> configList = new List<LocalCacheData>();

	/// <summary>
	/// フィールド：メインコンテンツテキスト
	/// </summary>
	public string mainContent = "";
		
	/// <summary>
	/// フィールド：全リソースタイトル
	/// </summary>
	public string allResourceTitle = "";
	
	/// <summary>
	/// フィールド：全resource容量
	/// </summary>
	public string allResourceSpace = "";

	/// <summary>
	/// フィールド：ログイン前告知文
	/// </summary>
	public string loginTip = "";
}
