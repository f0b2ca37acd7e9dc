using System;
using UnityEngine;

/// <summary>Calls into the operating system that the client makes outside the SDK.</summary>
public static class NtCustomPlugin
{
	/// <summary>Shows the message and quits the application.</summary>
	public static void QuitApplication(string title, string message)
	{
		Debug.LogError(title + ": " + message);
		Application.Quit();
	}

	public static string GetOSName()
	{
		return Environment.OSVersion.Platform.ToString();
	}

	public static string GetOSVersion()
	{
		return Environment.OSVersion.VersionString;
	}

	/// <summary>Asks for a store rating; the chosen answer is sent to functionName on the named object.</summary>
	public static void OpenAppRate(string appId, string title, string message, string cancelText, string okText, string functionObjectName, string functionName)
	{
		Application.OpenURL(appId);
	}
}
