/// <summary>What a share shows: the QR code's kind and its URL's parameters, and the share text's config.</summary>
public class NgShareParams
{
	public Zenvalor.QRCodeMgr.QRType mQrType;
	public object[] qrCodeUrlParams;
	public NgShareConfigTextId ShareConfigId;
}
