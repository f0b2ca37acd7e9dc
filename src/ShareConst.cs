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
		NT_SHARE_TYPE_WEIBO,
		NT_SHARE_TYPE_WECHAT_FRIEND,
		NT_SHARE_TYPE_WECHAT_CIRCLE,
	}
}
