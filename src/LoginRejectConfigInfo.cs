using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// サーバメンテナンス情報クラス
/// </summary>
public class LoginRejectConfigInfo  
{
	/// <summary>
	/// フィールド：ログイン前告知文
	/// </summary>
	public const string LOGINTIP = "loginTip";

	/// <summary>
	/// フィールド：キャラアイコン
	/// </summary>
	public const string ICONURL = "iconUrl";

	/// <summary>
	/// フィールド：QRコード
	/// </summary>
	public const string QRCODEURL = "qrCodeUrl";

	/// <summary>
	/// フィールド：QQグループ番号通知文
	/// </summary>
	public const string QQNUMTIP = "qqNumTip";

	/// <summary>
	/// フィールド：アポイントメントURL
	/// </summary>
	public const string URLAPPOINTMENT = "urlAppointment";

	/// <summary>
	/// フィールド：新着情報URL
	/// </summary>
	public const string URLNEWS = "urlNews";

	/// <summary>
	/// フィールド：ログイン前告知文
	/// </summary>
	public string loginTip = "";

	/// <summary>
	/// フィールド：キャラアイコン
	/// </summary>
	public string iconUrl = "";

	/// <summary>
	/// フィールド：QRコード
	/// </summary>
	public string qrCodeUrl = "";

	/// <summary>
	/// フィールド：QQグループ番号通知文
	/// </summary>
	public string qqNumTip= "";

	/// <summary>
	/// フィールド：アポイントメントURL
	/// </summary>
	public string urlAppointment= "";

	/// <summary>
	/// フィールド：新着情報URL
	/// </summary>
	public string urlNews= "";

	/// <summary>
	/// jsonデータからLoginRejectConfigInfoオブジェクト取得
	/// </summary>
	/// <param name="json">Json.</param>
	public static LoginRejectConfigInfo FromJsonData(JsonData json)  
	{
		// Every key is optional here. A key missing from the JSON leaves its field as "", so a
		// partial config still parses.
		return new LoginRejectConfigInfo ()
        {
			loginTip = GetKey (json, LOGINTIP),
			iconUrl = GetKey (json, ICONURL),
			qrCodeUrl = GetKey (json, QRCODEURL),
			qqNumTip = GetKey (json, QQNUMTIP),
			urlAppointment = GetKey (json, URLAPPOINTMENT),
			urlNews = GetKey (json, URLNEWS)
        };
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
		// A present key must hold a JSON string, or the cast fails. An absent key gives "".
		if (ContainsKey (json, key))
			return (string)json[key];
		return "";
	}

	/// <summary>
	/// JsonDataインスタンス化
	/// </summary>
	public JsonData toJsonData()
	{
		// All six keys are always written, empty ones included, so FromJsonData reads the same
		// values back.
		return new JsonData () 
		{
			[LOGINTIP]		 = loginTip, 
			[ICONURL]		 = iconUrl, 
			[QRCODEURL]		 = qrCodeUrl,
			[QQNUMTIP]		 = qqNumTip, 
			[URLAPPOINTMENT] = urlAppointment,
			[URLNEWS]		 = urlNews
		};
    }
}
