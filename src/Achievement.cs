/*
 * Reports achievement unlocks and per-mode leaderboard scores to OpenFeint, and every call to the
 * service is wrapped in a check of Constants.b_isOpenFeint, so nothing is sent while that flag is
 * off. CheckAchievement runs the unlock helpers one after another. Some helpers first test the
 * finished run's values in Constants and GameData (lap, score, hit flag, collected fruits,
 * unlocked mode), so those values must already be set before it is called. Share, NeedHelp and
 * HiScoreUpdate are called on their own, and the id strings are passed through as given.
 */
using UnityEngine;

public static class Achievement
{
	/// <summary>
	/// Updates. (Apply on GameOver)
	/// </summary>
	public static void CheckAchievement()
	{
		// 1
		GettingStart();
		// 2
		SuperCitrus();
		// 3
		PerfectDriver();
		// 4
		ExpertDrive();
		// 5
		AllModes();
		// 6
		LongHaul();
		// 7 8 9
		GoodScore();
		// The score thresholds are tested independently: a final score of 25,000 passes GoodScore
		// and GreatScore but fails AwesomeScore, so two unlock requests go out.
		GreatScore();
		AwesomeScore();
		// 10
		ReckLess();
		// 11
		CitrusDeficient();
		// 12 : Lemon
		Lemon();
		// 13 : Grapefruit
		Grapefruit();
		// 14 : Lime
		Lime();
		// 15 : Orange
		Orange();
		// 16 : Pummelo
		Pummelo();
		// 17 : Blood Orange
		BOrange();
		// 18 : Cara Cara
		Cara();
		// 19
		CitrusCollector();
		// 20
		SCitrusCollector();
		// 21
		ACitrusCollector();
	}
	
	#region Special
	public static void Share()
	{
		// Returning early here has the same effect as the wrapped check used by the other methods.
		if(!Constants.b_isOpenFeint)
			return;
		
		OpenFeint.UnlockAchievement("1460232");
	}
	
	public static void NeedHelp()
	{
		if(!Constants.b_isOpenFeint)
			return;
		
		OpenFeint.UnlockAchievement("1460302");
	}
	
	/// <summary>
	/// Sends Constants.in_currentScore, widened to long, to the leaderboard matching the current
	/// mode. The switch is case-sensitive, and a mode string outside the five cases submits
	/// nothing.
	/// </summary>
	public static void HiScoreUpdate()
	{
		switch(Constants.s_currentMode)
		{
		case "BEGINNER":
			if(Constants.b_isOpenFeint)
				OpenFeint.SubmitHighScore( (long)Constants.in_currentScore, "1042127" );
			break;
		case "NOVICE":
			if(Constants.b_isOpenFeint)
				OpenFeint.SubmitHighScore( (long)Constants.in_currentScore, "1042137" );
			break;
		case "ADVANCED":
			if(Constants.b_isOpenFeint)
				OpenFeint.SubmitHighScore( (long)Constants.in_currentScore, "1042147" );
			break;
		case "EXPERT":
			if(Constants.b_isOpenFeint)
				OpenFeint.SubmitHighScore( (long)Constants.in_currentScore, "1042157" );
			break;
		case "MASTER":
			if(Constants.b_isOpenFeint)
				OpenFeint.SubmitHighScore( (long)Constants.in_currentScore, "1042167" );
			break;
		}
	}
	#endregion

	#region Updates
	/// <summary>
	/// 1 : GettingStart.
	/// </summary>
	private static void GettingStart()
	{
		if(Constants.b_isOpenFeint)
			OpenFeint.UnlockAchievement("1460152");
	}

	/// <summary>
	/// 12 : Lemon.
	/// </summary>
	private static void Lemon()
	{
		if(Constants.b_isOpenFeint)
			OpenFeint.UnlockAchievement("1460312");
	}

	/// <summary>
	/// 13 : Grapefruit.
	/// </summary>
	private static void Grapefruit()
	{
		if(Constants.b_isOpenFeint)
			OpenFeint.UnlockAchievement("1460322");
	}

	/// <summary>
	/// 14 : Lime.
	/// </summary>
	private static void Lime()
	{
		if(Constants.b_isOpenFeint)
			OpenFeint.UnlockAchievement("1460332");
	}
	
	/// <summary>
	/// 15 : Orange.
	/// </summary>
	private static void Orange()
	{
		if(Constants.b_isOpenFeint)
			OpenFeint.UnlockAchievement("1460342");
	}
	
	/// <summary>
	/// 16 : Pummelo.
	/// </summary>
	private static void Pummelo()
	{
		if(Constants.b_isOpenFeint)
			OpenFeint.UnlockAchievement("1460352");
	}
	
	/// <summary>
	/// 17 : Blood Orange.
	/// </summary>
	private static void BOrange()
	{
		if(Constants.b_isOpenFeint)
			OpenFeint.UnlockAchievement("1460362");
	}
	
	/// <summary>
	/// 18 : Cara Cara.
	/// </summary>
	private static void Cara()
	{
		if(Constants.b_isOpenFeint)
			OpenFeint.UnlockAchievement("1460372");
	}
	
	/// <summary>
	/// 2 : Collect all fruits.
	/// </summary>
	private static void SuperCitrus()
	{
		// The unlock is requested only when GameData.IsAllFruits returns true.
		if(GameData.IsAllFruits())
		{
			if(Constants.b_isOpenFeint)
				OpenFeint.UnlockAchievement("1460142");
		}
	}
	
	/// <summary>
	/// 3 : Reach lap 5 without hitting obstacles.
	/// </summary>
	private static void PerfectDriver()
	{
		// Both conditions must hold at call time. For example, lap 7 with the hit flag set unlocks
		// nothing, and lap 4 with no hits also fails.
		if(!Constants.b_isHitObstacles && Constants.in_currentLap >= 5)
		{
			if(Constants.b_isOpenFeint)
				OpenFeint.UnlockAchievement("1460162");
		}
	}
	
	/// <summary>
	/// 4 // Drive 25 laps
	/// </summary>
	private static void ExpertDrive()
	{
		// UILapCount caps the lap at 999, so a capped run still meets this threshold.
		if(Constants.in_currentLap >= 25)
		{
			if(Constants.b_isOpenFeint)
				OpenFeint.UnlockAchievement("1460212");
		}
	}
	
	/// <summary>
	/// 6 : LongHaul.
	/// </summary>
	private static void LongHaul()
	{
		if(Constants.b_isOpenFeint)
			OpenFeint.UnlockAchievement("1460242");
	}

	/// <summary>
	/// 19 : CitrusCollector.
	/// </summary>
	private static void CitrusCollector()
	{
		if(Constants.b_isOpenFeint)
			OpenFeint.UnlockAchievement("1460172");
	}

	/// <summary>
	/// 20 : SCitrusCollector.
	/// </summary>
	private static void SCitrusCollector()
	{
		if(Constants.b_isOpenFeint)
			OpenFeint.UnlockAchievement("1460182");
	}

	/// <summary>
	/// 21 : ACitrusCollector.
	/// </summary>
	private static void ACitrusCollector()
	{
		if(Constants.b_isOpenFeint)
			OpenFeint.UnlockAchievement("1460192");
	}

	/// <summary>
	/// 5 : Complete all modes.
	/// </summary>
	private static void AllModes()
	{
		// Only the highest unlocked mode is checked, so this follows from unlocking the last mode,
		// whatever mode was just played.
		if(GameData.currentUnlockMode == "MASTER")
		{
			if(Constants.b_isOpenFeint)
				OpenFeint.UnlockAchievement("1460222");
		}
	}
	
	/// <summary>
	/// 7 : 10,000 points.
	/// </summary>
	private static void GoodScore()
	{
		// The score compared here is the one UIScore stores, which is capped at 9,999,999.
		if(Constants.in_currentScore >= 10000)
		{
			if(Constants.b_isOpenFeint)
				OpenFeint.UnlockAchievement("1460252");
		}
	}
	
	/// <summary>
	/// 8 : 20,000 points.
	/// </summary>
	private static void GreatScore()
	{
		if(Constants.in_currentScore >= 20000)
		{
			if(Constants.b_isOpenFeint)
				OpenFeint.UnlockAchievement("1460262");
		}
	}
	
	/// <summary>
	/// 9 : 30,000 points.
	/// </summary>
	private static void AwesomeScore()
	{
		if(Constants.in_currentScore >= 30000)
		{
			if(Constants.b_isOpenFeint)
				OpenFeint.UnlockAchievement("1460272");
		}
	}
	
	/// <summary>
	/// 10 : ReckLess.
	/// </summary>
	private static void ReckLess()
	{
		if(Constants.b_isOpenFeint)
			OpenFeint.UnlockAchievement("1460282");
	}
	
	/// <summary>
	/// 11 : CitrusDeficient.
	/// </summary>
	private static void CitrusDeficient()
	{
		if(Constants.b_isOpenFeint)
			OpenFeint.UnlockAchievement("1460292");
	}
	#endregion

}
