using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Trace logs kept on the device for inquiries, and the stored account management key.
/// </summary>
public static class LocalLog
{
	private const string LAST_LOG_KEY = "LocalLog_LastLogKey";

	public static string TraceInquiryLogPath
	{
		get { return Path.Combine(Application.persistentDataPath, "trace_inquiry.log"); }
	}

	public static void AccumulateTraceInquiryLog(string msg)
	{
		File.AppendAllText(TraceInquiryLogPath, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " " + msg + "\n");
	}

	/// <summary>
	/// Sends the trace log kept for inquiries, if any, then calls back whatever the reply; the log
	/// is deleted once the server has it.
	/// </summary>
	public static void SendClientInfoTraceLog(Action onFinish)
	{
		if (!File.Exists(TraceInquiryLogPath)) {
			onFinish.Call();
			return;
		}
		var task = new Wizard.SendTraceLogTask();
		task.SetParameter(File.ReadAllText(TraceInquiryLogPath));
		Cute.Toolbox.NetworkManager.StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task,
			result => { File.Delete(TraceInquiryLogPath); onFinish.Call(); },
			result => onFinish.Call(), code => onFinish.Call(), true, false, false, false));
	}

	/// <summary>Deletes every log kept on the device.</summary>
	public static void ClearAllLog()
	{
		if (File.Exists(TraceInquiryLogPath)) {
			File.Delete(TraceInquiryLogPath);
		}
		ClearLastLogKey();
	}

	public static string TraceLogPath
	{
		get { return Path.Combine(Application.persistentDataPath, "trace.log"); }
	}

	public static void AccumulateTraceLog(string msg)
	{
		File.AppendAllText(TraceLogPath, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " " + msg + "\n");
	}

	/// <summary>Keeps msg as the last trace, for the next inquiry.</summary>
	public static void AccumulateLastTraceLog(string msg)
	{
		PlayerPrefs.SetString(LAST_LOG_KEY, msg);
	}

	/// <summary>Sends the last trace kept, if any, and forgets it.</summary>
	public static void SendLastTraceLog()
	{
		string msg = PlayerPrefs.GetString(LAST_LOG_KEY, "");
		if (string.IsNullOrEmpty(msg)) {
			return;
		}
		var task = new Wizard.SendTraceLogTask();
		task.SetParameter(msg);
		Cute.Toolbox.NetworkManager.StartCoroutine(Cute.Toolbox.NetworkManager.Connect(task, null, null, null, true, false, false, false));
		ClearLastLogKey();
	}

	public static void ClearLastLogKey()
	{
		PlayerPrefs.DeleteKey(LAST_LOG_KEY);
	}
}
