using System;
using UnityEngine;

namespace Cute
{
	/// <summary>What the client reports about the device it runs on.</summary>
	public class DeviceManager
	{
		public string GetAppVersionName()
		{
			return Application.version;
		}

		public string GetModelName()
		{
			return SystemInfo.deviceModel;
		}

		public string GetDeviceName()
		{
			return Environment.MachineName;
		}

		/// <summary>An id made once and kept in PlayerPrefs.</summary>
		public string GetDeviceUniqueIdentifier()
		{
			string id = PlayerPrefs.GetString("DeviceManager_UniqueIdentifier", "");
			if (id == "") {
				id = Guid.NewGuid().ToString("N");
				PlayerPrefs.SetString("DeviceManager_UniqueIdentifier", id);
			}
			return id;
		}

		public string GetIsp()
		{
			return "";
		}

		public string GetNetworkState()
		{
			return Application.internetReachability.ToString();
		}

		/// <summary>Whether the device is rooted; a PC is not.</summary>
		public string GetRootMsg()
		{
			return "0";
		}
	}
}
