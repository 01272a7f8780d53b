// Stand-in for the OpenFeint plug-in's OpenFeint class, written from the game's calls.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps what the service would hold: the unlocked achievements, the best score per leaderboard
/// and the dashboard page last opened.
/// </summary>
public static class OpenFeint
{
	public enum eCloudRegion { AUTO_SELECT }
	public enum eDashboardPage { ACHIEVEMENTS, LEADERBOARDS }

	public static HashSet<string> UnlockedAchievements = new HashSet<string>();
	public static Dictionary<string, long> BestScores = new Dictionary<string, long>();

	/// <summary>
	/// The page of the dashboard last opened ("DEFAULT" when opened without a page); null if never.
	/// </summary>
	public static string DashboardPage;

	public static void Init(string name, string productKey, string productSecret, string appId, eCloudRegion region)
	{
		Debug.Log("OpenFeint: " + name + " signed in");
	}

	public static void UnlockAchievement(string achievementId)
	{
		if (UnlockedAchievements.Add(achievementId))
			Debug.Log("OpenFeint: achievement unlocked " + achievementId);
	}

	public static void SubmitHighScore(long score, string leaderboardId)
	{
		long best;
		if (!BestScores.TryGetValue(leaderboardId, out best) || score > best)
			BestScores[leaderboardId] = score;
		Debug.Log("OpenFeint: score " + score + " submitted to leaderboard " + leaderboardId);
	}

	public static void LaunchDashboard()
	{
		DashboardPage = "DEFAULT";
		Debug.Log("OpenFeint: dashboard");
	}

	public static void LaunchDashboard(eDashboardPage page)
	{
		DashboardPage = page.ToString();
		Debug.Log("OpenFeint: dashboard " + page);
	}
}
