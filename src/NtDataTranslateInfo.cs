using LitJson;

/// <summary>The data-transfer settings that NtDataInfoTask reads; each field has the name of its key.</summary>
public class NtDataTranslateInfo
{
	public string buttonTitle;

	/// <summary>Whether the transfer is offered at all.</summary>
	public bool isOpen;
	public string statement = "";
	/// <summary>Format of the bound-address text; {0} is the address.</summary>
	public string rebindText = "";
	public string ERROR_TITLE = "";
	public string emailAddress1 = "";
	public string emailAddress2 = "";
	/// <summary>Shown when the two addresses differ.</summary>
	public string emailAddressTip1 = "";
	/// <summary>Shown when the address is empty or not an address.</summary>
	public string emailAddressTip2 = "";

	public static NtDataTranslateInfo FromJsonData(JsonData json)
	{
		return JsonMapper.ToObject<NtDataTranslateInfo>(json.ToJson());
	}
}
