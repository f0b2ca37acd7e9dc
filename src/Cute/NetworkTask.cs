using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine.Networking;

namespace Cute
{
	/// <summary>
	/// One API request: Params are sent as JSON to Url, and the reply's data_headers.result_code
	/// decides between success and an error code. Subclasses read ResponseData in Parse.
	/// </summary>
	public abstract class NetworkTask
	{
		public enum ResultCode
		{
			Success,
			SUCCESS = Success,
			Failed,
			TimeOut,
		}

		public virtual string Url {
			get { return ""; }
		}

		public BaseParam Params { get; set; }

		public JsonData ResponseData { get; private set; }

		/// <summary>Called with the finished request instead of the JSON parse when set.</summary>
		public Action<UnityWebRequest> CallbackOnUnityWebRequestDone;

		public Action<ResultCode> CallbackOnSuccess;

		/// <summary>True once the server answered this task with Manager.Result.OK.</summary>
		public bool IsResultSuccess { get; set; }

		private readonly List<int> m_skipCuteCheckResultCodes = new List<int>();

		/// <summary>Exempts a result code from the shared error dialog; the caller handles it alone.</summary>
		public void AddSkipCuteCheckResultCode(int code)
		{
			m_skipCuteCheckResultCodes.Add(code);
		}

		public bool IsSkipCuteCheckResultCode(int code)
		{
			return m_skipCuteCheckResultCodes.Contains(code);
		}

		/// <summary>True when the caller shows its own message for error result codes.</summary>
		public bool IsSkipAllCuteResultCodeCheckErrorPopup { get; private set; }

		public void SkipAllCuteResultCodeCheckErrorPopup()
		{
			IsSkipAllCuteResultCodeCheckErrorPopup = true;
		}

		public virtual string GetRequestBody()
		{
			return Params == null ? "{}" : JsonMapper.ToJson(Params);
		}

		/// <summary>Reads the reply and returns its result code; Manager.Result.OK on success.</summary>
		public int ParseResponse(string text)
		{
			ResponseData = JsonMapper.ToObject(text);
			return Parse();
		}

		protected virtual int Parse()
		{
			return ResponseData["data_headers"]["result_code"].ToInt();
		}
	}
}
