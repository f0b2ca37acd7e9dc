using LitJson;

/// <summary>
/// 支援：resource配列の一件。サーバが送ったままのキーと値を持ち、そのまま書き戻す。
/// </summary>
public class LocalCacheData
{
	/// <summary>The entry's keys and values as the server sent them.</summary>
	public JsonData data = new JsonData();

	public static LocalCacheData FromJsonData(JsonData json)
	{
		return new LocalCacheData { data = json };
	}

	public JsonData toJsonData()
	{
		return data;
	}
}
