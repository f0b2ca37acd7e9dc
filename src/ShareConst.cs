/// <summary>Share settings: the watermark on a shared picture and the channels a share goes to.</summary>
public class ShareConst
{
	public enum ShareWaterPrint
	{
		None,
	}

	public enum ShareChannel
	{
		NT_SHARE_TYPE_TOFRIEND,
	}
}
