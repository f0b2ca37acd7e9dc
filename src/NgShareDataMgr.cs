/*
 * Keeps an open or closed share flag for each share channel, plus the share content URL, on one
 * shared instance. GetInfo creates a channel's entry on its first lookup and starts it OPEN. So
 * GetState on a channel that was never set returns OPEN, and SetState needs no earlier entry.
 */
using UnityEngine;
using System.Collections.Generic;
public class NgShareDataMgr : TemplateSingleton<NgShareDataMgr> {


	public enum ChannelType{
		ALL_CHANNEL = 0,
		WeiBo,
		WeChat_Friend,
		WeChat_Circle,
	}
	
	public enum ChannelState{
		CLOSE = 0,
		OPEN ,
	}

	class ChannelInfo{
		public ChannelType m_curTtype;
		public ChannelState m_curState;
	}
	/// <summary>
	/// Keyed by channel; entries are added only through GetInfo.
	/// </summary>
	Dictionary<ChannelType,ChannelInfo> m_curDic = new Dictionary<ChannelType, ChannelInfo>();
	
	ChannelInfo GetInfo(ChannelType type)
	{
		if (!m_curDic.ContainsKey (type)) {
			ChannelInfo info = new ChannelInfo ();
			info.m_curTtype = type;
			info.m_curState = ChannelState.OPEN;
			m_curDic[type] = info;
		}
		return m_curDic [type];
	}

	string m_shareContentURL = "http://203.0.113.10/sdk/get_share_content.php";
	public string m_ServerURL = "";
	public string m_ServerText = "";

	public void SetURL(string url)
	{
		LogHelper.Log ("Share Content URL:" + url);
		m_shareContentURL = url;
	}

	public string GetURL()
	{
		return m_shareContentURL;
	}

	public void SetState(ChannelType type,ChannelState state)
	{
		LogHelper.Log ("Share Content type:" + type.ToString () + ",state：" + state.ToString ());
		GetInfo (type).m_curState = state;
	}
	
	public ChannelState GetState(ChannelType type)
	{
		return GetInfo (type).m_curState;
	}

}
