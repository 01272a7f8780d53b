// Stand-in for the Prime31 Twitter Android plug-in (TwitterAndroid, TwitterAndroidManager), written from the game's calls.
using System;
using UnityEngine;

/// <summary>
/// No Twitter server is reachable: the login dialog always logs in, a post is printed and succeeds.
/// </summary>
public static class TwitterAndroid
{
	/// <summary>
	/// Whether the player is logged in (set by the login dialog; the host may clear it).
	/// </summary>
	public static bool LoggedIn;

	// No server to set up.
	public static void init(string key, string secret) { }

	public static bool isLoggedIn()
	{
		return LoggedIn;
	}

	public static void showLoginDialog()
	{
		LoggedIn = true;
		Debug.Log("Twitter: logged in");
		TwitterAndroidManager.loginDidSucceed("player");
	}

	public static void postUpdate(string update)
	{
		Debug.Log("Twitter post: " + update);
		TwitterAndroidManager.requestSucceeded(update);
	}
}

public static class TwitterAndroidManager
{
	public static event Action<string> loginDidSucceedEvent;
	public static event Action<string> loginDidFailEvent;
	public static event Action<object> requestSucceededEvent;
	public static event Action<string> requestFailedEvent;

	internal static void loginDidSucceed(string username)
	{
		if (loginDidSucceedEvent != null)
			loginDidSucceedEvent(username);
	}

	internal static void requestSucceeded(object response)
	{
		if (requestSucceededEvent != null)
			requestSucceededEvent(response);
	}
}
