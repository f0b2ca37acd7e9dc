using System;
using System.Collections.Generic;
using Wizard;

/// <summary>Opens the share dialog for a share.</summary>
public class NgShareDialogMgr
{
	private static NgShareDialogMgr s_Instance;

	/// <summary>The share the open dialog is for.</summary>
	public NgShareParams CurrentParams { get; private set; }

	public static NgShareDialogMgr getInstance()
	{
		if (s_Instance == null) {
			s_Instance = new NgShareDialogMgr();
		}
		return s_Instance;
	}

	/// <summary>The share channels, each offered while NgShareDataMgr holds its type open.</summary>
	private static readonly NgShareDataMgr.ChannelType[] s_ChannelTypes = {
		NgShareDataMgr.ChannelType.WeiBo,
		NgShareDataMgr.ChannelType.WeChat_Friend,
		NgShareDataMgr.ChannelType.WeChat_Circle,
	};
	private static readonly ShareConst.ShareChannel[] s_Channels = {
		ShareConst.ShareChannel.NT_SHARE_TYPE_WEIBO,
		ShareConst.ShareChannel.NT_SHARE_TYPE_WECHAT_FRIEND,
		ShareConst.ShareChannel.NT_SHARE_TYPE_WECHAT_CIRCLE,
	};

	/// <summary>A button for each open channel, then the friend button when the params ask for it; a click shares to its channel.</summary>
	public void ShowShareDialog(NgShareParams shareParams)
	{
		CurrentParams = shareParams;
		var channels = new List<ShareConst.ShareChannel>();
		for (int i = 0; i < s_Channels.Length; i++) {
			if (NgShareDataMgr.GetInstance().GetState(s_ChannelTypes[i]) == NgShareDataMgr.ChannelState.OPEN) {
				channels.Add(s_Channels[i]);
			}
		}
		if (shareParams.isNeedToFriendBtn) {
			channels.Add(ShareConst.ShareChannel.NT_SHARE_TYPE_TOFRIEND);
		}
		DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
		dialog.SetButtonLayout(DialogBase.ButtonLayout.NONE);
		var delegates = new Action[channels.Count];
		for (int i = 0; i < channels.Count; i++) {
			ShareConst.ShareChannel channel = channels[i];
			dialog.AddButton(DialogBase.ButtonType.Blue, true, channel.ToString());
			delegates[i] = () => Share(channel, shareParams);
		}
		dialog.SetButtonDelegate(delegates);
		dialog.OnClose = () => CurrentParams = null;
	}

	/// <summary>The caller's own share for the channel, or else the share of the params alone.</summary>
	private void Share(ShareConst.ShareChannel channel, NgShareParams shareParams)
	{
		if (shareParams.mOnManualShareing != null) {
			shareParams.mOnManualShareing(channel);
		}
		else {
			NgShareMgr.getInstance().ShareReplaceBgObj(channel, null, shareParams);
		}
	}
}
