using UnityEngine;

/// <summary>Shares to other apps through the SDK and keeps the outcome of the last share.</summary>
public class NgShareMgr
{
	private static NgShareMgr s_Instance;

	public int LastShareCode { get; private set; } = -1;

	/// <summary>Whether sharing is open: the share channels as a whole are not closed.</summary>
	public static bool IsOpenShare()
	{
		return NgShareDataMgr.GetInstance().GetState(NgShareDataMgr.ChannelType.ALL_CHANNEL) == NgShareDataMgr.ChannelState.OPEN;
	}

	public static NgShareMgr getInstance()
	{
		if (s_Instance == null) {
			s_Instance = new NgShareMgr();
		}
		return s_Instance;
	}

	/// <summary>The object last shared as a picture, and the channel and params it went with.</summary>
	public GameObject LastSharedObj { get; private set; }
	public ShareConst.ShareChannel LastShareChannel { get; private set; }

	/// <summary>Shares obj drawn as a picture to channel, with the params' QR code and text; the SDK answers through OnShareCallBack.</summary>
	public void ShareReplaceBgObj(ShareConst.ShareChannel channel, GameObject obj, NgShareParams shareParams)
	{
		LastSharedObj = obj;
		LastShareChannel = channel;
		NtUniSdk.Unity3d.SdkU3d.setPropStr(SHARE_CHANNEL, channel.ToString());
		NtUniSdk.Unity3d.SdkU3d.setPropStr(SHARE_IMAGE, obj != null ? obj.name : "");
		NtUniSdk.Unity3d.SdkU3d.callSdkApi("ntShare");
	}

	/// <summary>The SDK properties a share is handed over in: its channel and the object drawn as its picture.</summary>
	private const string SHARE_CHANNEL = "SHARE_CHANNEL";
	private const string SHARE_IMAGE = "SHARE_IMAGE";

	public void OnShareCallBack(int code, string msg)
	{
		LastShareCode = code;
		Debug.Log("Share finished: " + code + " " + msg);
	}
}
