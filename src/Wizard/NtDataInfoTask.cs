/*
 * Network task that downloads a JSON configuration, installs it as TranslateInfo on
 * NtDataTranslateManager and then reports success through the task's callback.
 */
namespace Wizard
{
	using System;
	using UnityEngine;
	using UnityEngine.Networking;
	using Cute;
	using LitJson;

	public class NtDataInfoTask : NetworkTask
	{
		//URL
		private const string OTP_RELEASE_URL = "http://203.0.113.10/client/trunk/DataTranslateConfig";

		public NtDataInfoTask()
		{
			CallbackOnUnityWebRequestDone = ParseJson;
		}

		public override string Url
		{
			// Only the path part of the constant is used: it is stripped of its leading slash and
			// appended to the configured application server URL, so the constant's host is not
			// used.
			get {
				// The path of the release address, on the server the settings name.
				return CustomPreference.GetApplicationServerURL() + new Uri(OTP_RELEASE_URL).AbsolutePath.TrimStart('/');
			}
		}

		public void ParseJson(UnityWebRequest www)
		{
			string json = www.downloadHandler.text;

			try
			{
				// If parsing or conversion throws, the exception is caught, TranslateInfo keeps
				// its previous value and CallbackOnSuccess is not invoked.
				JsonData jsonData = JsonMapper.ToObject(json);
				NtDataTranslateManager.GetInstance().TranslateInfo = NtDataTranslateInfo.FromJsonData(jsonData);
				CallbackOnSuccess.Call(ResultCode.Success);
			}
			catch (Exception)
			{
			}
		}
	}
}
