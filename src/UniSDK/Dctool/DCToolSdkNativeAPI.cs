/*
 * Static calls matching each nt* method of DCToolSdkU3d by name and signature, plus
 * ntSetUploadResult, which takes a ReceiveDeviceMessageDelegate. Every method body is empty, so
 * calls return at once with no effect and store nothing. MonoPInvokeCallbackAttribute keeps the
 * Type handed to its constructor.
 */
using UnityEngine;
using System;

namespace UniSDK.Dctool
{
	public class MonoPInvokeCallbackAttribute : System.Attribute
	{
		private Type type;
		public MonoPInvokeCallbackAttribute(Type t) { type = t; }
	}

	public class DCToolSdkNativeAPI
	{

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
		/// The callback is neither stored nor invoked, so nothing is ever called back through it.
		/// </summary>
		public static void ntSetUploadResult (ReceiveDeviceMessageDelegate callback)
		{

		}

        /// <summary>
        /// Same key/value shape as the DCToolSdkU3d.ntSetProp that DCToolManager uses; the call
        /// returns without keeping either value.
        /// </summary>
        public static void ntSetProp(string key, string value)
        {
        }
    }
}
