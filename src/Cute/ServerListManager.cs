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

			/// <summary>1 or more when the server is in grey test; 2 also before the name is set.</summary>
			public int IsGrey;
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
