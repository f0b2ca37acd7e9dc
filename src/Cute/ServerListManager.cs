using System.Collections.Generic;

namespace Cute
{
	/// <summary>The game servers the player can pick, and the one picked.</summary>
	public class ServerListManager
	{
		public class ServerInfo
		{
			public string ServerName;
			public string URLAddress;
			public string ResourceURL;
		}

		public List<ServerInfo> ServerList { get; private set; } = new List<ServerInfo>();

		public ServerInfo CurServerInfo { get; set; }

		public void ClearServerList()
		{
			ServerList.Clear();
			CurServerInfo = null;
		}
	}
}
