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

	public static string TraceLogPath
	{
		get { return Path.Combine(Application.persistentDataPath, "trace.log"); }
	}

	public static void AccumulateTraceLog(string msg)
	{
		File.AppendAllText(TraceLogPath, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " " + msg + "\n");
	}

	public static void ClearLastLogKey()
	{
		PlayerPrefs.DeleteKey(LAST_LOG_KEY);
	}
}
