using LitJson;

/// <summary>The data-transfer settings that NtDataInfoTask reads; each field has the name of its key.</summary>
public class NtDataTranslateInfo
{
	public string buttonTitle;

	public static NtDataTranslateInfo FromJsonData(JsonData json)
	{
		return JsonMapper.ToObject<NtDataTranslateInfo>(json.ToJson());
	}
}
