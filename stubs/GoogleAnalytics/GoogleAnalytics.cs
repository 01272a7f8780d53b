// Stand-in for the Google Analytics plug-in (Google, GoogleAnalytics, IGALogger), written from the game's calls.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tracker the game logs to; the host sets it before the first scene.
/// </summary>
public static class Google
{
	public static GoogleAnalytics analytics;
}

/// <summary>
/// Sends one tracking request per page view and reports it to its logger; a request made without
/// internet fails.
/// </summary>
public class GoogleAnalytics
{
	public readonly List<string> PageViews = new List<string>();
	private IGALogger logger;

	public GoogleAnalytics(IGALogger logger)
	{
		this.logger = logger;
	}

	public void logPageView(string page)
	{
		PageViews.Add(page);
		Debug.Log("[analytics] " + page);
		string url = "http://www.google-analytics.com/__utm.gif?utmp=" + Uri.EscapeDataString(page);
		logger.logStartRequest(url);
		if (Application.internetReachability == NetworkReachability.NotReachable)
			logger.logFailedRequest(url, "not reachable");
		else
			logger.logSuccessfulRequest(url);
	}
}

public interface IGALogger
{
	void log(string data);
	void logStartRequest(string url);
	void logSuccessfulRequest(string url);
	void logFailedRequest(string url, string error);
}
