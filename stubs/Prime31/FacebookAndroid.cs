// Stand-in for the Prime31 Facebook Android plug-in (FacebookAndroid, FacebookManager), written from the game's calls.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// No Facebook server is reachable: login always succeeds, a dialog is printed and completes.
/// </summary>
public static class FacebookAndroid
{
	/// <summary>
	/// Whether a login session is held (set by login; the host may clear it).
	/// </summary>
	public static bool SessionValid;

	// No server to set up.
	public static void init(string facebookAppId) { }

	public static bool isSessionValid()
	{
		return SessionValid;
	}

	public static void login()
	{
		SessionValid = true;
		Debug.Log("Facebook: logged in");
		FacebookManager.loginSucceeded();
	}

	public static void showDialog(string dialogType, Dictionary<string, string> parameters)
	{
		List<string> fields = new List<string>();
		foreach (KeyValuePair<string, string> p in parameters)
			fields.Add(p.Key + "=" + p.Value);
		Debug.Log("Facebook dialog " + dialogType + ": " + string.Join(", ", fields));
		FacebookManager.dialogCompleted();
	}
}

public static class FacebookManager
{
	public static event Action loginSucceededEvent;
	public static event Action<string> loginFailedEvent;
	public static event Action dialogCompletedEvent;
	public static event Action<string> dialogCompletedWithUrlEvent;
	public static event Action dialogDidNotCompleteEvent;
	public static event Action<string> dialogFailedEvent;
	public static event Action sessionInvalidatedEvent;

	internal static void loginSucceeded()
	{
		if (loginSucceededEvent != null)
			loginSucceededEvent();
	}

	internal static void dialogCompleted()
	{
		if (dialogCompletedEvent != null)
			dialogCompletedEvent();
	}
}
