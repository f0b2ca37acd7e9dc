/*
 * Static entry points that DCToolManager calls for every report: setCallbackModule, the nt*
 * setters, ntResetDocument and ntStart. Every body is empty, so calls return at once, keep no
 * state and send nothing, and the reset, setters, ntStart order that DCToolManager follows has no
 * effect here. The class derives from MonoBehaviour, but all its members are static.
 */
using UnityEngine;

namespace UniSDK.Dctool
{
	public class DCToolSdkU3d : MonoBehaviour
	{
        /// <summary>
        /// Receives the name DCToolManager gives its own GameObject; the value is not kept.
        /// </summary>
        public static void setCallbackModule(string module)
        {
        }


		public static void ntStart ()
		{
		}

		public static void ntSetLogOpen (bool v)
		{
		}

		public static void ntSetSaURL (string URL)
		{
		}

		public static void ntSetGroupId (string gid)
		{
		}



		public static void ntSetRegionURL (string URL)
		{
		}

		public static void ntSetUploadURL (string URL)
		{
		}

		public static void ntSetRegion (int region)
		{
		}

		public static void ntSetProduct (string result)
		{
		}

		public static void ntSetOs (string result)
		{
		}

		public static void ntSetOsVersion (string result)
		{
		}

		public static void ntSetMobileType (string result)
		{
		}

		public static void ntSetNetworkType (string result)
		{
		}

		public static void ntSetStartType (string result)
		{
		}

		public static void ntSetUserName (string result)
		{
		}

		public static void ntSetChannelName (string result)
		{
		}

		public static void ntSetChannelSDKInitial (bool result)
		{
		}

		public static void ntSetChannelSDKSignIn (bool result)
		{
		}

		public static void ntSetChannelSDKPayment (bool result)
		{
		}

		/// <summary>
		/// Receives DCToolConstant scene IDs, such as 37 for a successful init.
		/// </summary>
		public static void ntSetScene (int scene)
		{
		}

		public static void ntSetServerName (string host)
		{
		}

		public static void ntSetServerIP (string host)
		{
		}

		public static void ntSetServerPort (int port)
		{
		}

		public static void ntSetServerListURL (string host)
		{
		}

		public static void ntSetPatchURL (string host)
		{
		}

		public static void ntSetPatchListURL (string host)
		{
		}

		public static void ntResetDocument ()
		{
		}

		/// <summary>
		/// Takes key/value strings such as "error_log" or "http_code" from DCToolManager and
		/// returns without storing them.
		/// </summary>
		public static void ntSetProp (string key, string value)
		{
		}

        private static void log(string msg){
		}
	}
}
