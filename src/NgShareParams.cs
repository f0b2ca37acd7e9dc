/// <summary>What a share shows: the QR code's kind and its URL's parameters, and the share text's config.</summary>
public class NgShareParams
{
	public Zenvalor.QRCodeMgr.QRType mQrType;
	public object[] qrCodeUrlParams;
	public NgShareConfigTextId ShareConfigId;
	/// <summary>Whether the share dialog offers sending to a friend.</summary>
	public bool isNeedToFriendBtn;
	public ShareConst.ShareWaterPrint mWaterPrint;
	/// <summary>Set when the caller builds what is shared itself, for the chosen channel.</summary>
	public System.Action<ShareConst.ShareChannel> mOnManualShareing;
}
