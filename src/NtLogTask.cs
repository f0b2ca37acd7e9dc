using Cute;

/// <summary>A log sent to the server under "zenvalor_log/"; each subclass names its ApiType and fills its values.</summary>
public class NtLogTask : NetworkTask
{
	private readonly ApiType.Type apiType;

	protected NtLogTask(ApiType.Type apiType)
	{
		this.apiType = apiType;
	}

	public override string Url {
		get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[apiType]; }
	}
}
