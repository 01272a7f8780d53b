using System.Linq;
using UnityEngine;
using Xunit;

// The game-over panel, what it saves and sends, and the buttons after the race.
public class GameOverTests : GameTest
{
	// Into the race again once Retry or Next race has loaded the level anew.
	void RaceAgain()
	{
		Run("wait 3.2", "tap Btn_continue", "tap Btn_startRace", "wait 5");
	}

	static UIInGameManager Ui() { return Object.FindObjectOfType(typeof(UIInGameManager)) as UIInGameManager; }

	// Sets the score through the HUD, crashes the car out and waits for the panel.
	static UIInGameManager Crash(int score)
	{
		UIInGameManager ui = Ui();
		ui.uiScorePage.AddScore(score - Constants.in_currentScore);
		ui.uiDamageBar.ApplyDamage(100);
		Run("wait 2.2");
		Assert.Equal("GAMEOVER", Panel());
		return ui;
	}

	// A race just loaded starts with nothing left on from the last one.
	static void Fresh()
	{
		Assert.False(Constants.b_isDoublePoint || Constants.b_isSlipping || Constants.b_isNoDamage);
		Assert.Equal(0, Constants.in_currentScore);
		Assert.Equal(1, Constants.in_currentLap);
	}

	static int Stars(string parent) { return Live(parent).GetComponentsInChildren<StarGroup>().Count(s => s.on.renderer.enabled); }

	[Fact]
	public void ResultsAreShownSavedAndSent()
	{
		Launch();
		ToRace();
		Crash(1500);
		Assert.Equal("1", Live("TotalLap").GetComponent<SpriteText>().Text);
		Assert.Equal("1,500", Live("TotalScore").GetComponent<SpriteText>().Text);
		Assert.Equal(1, Stars("Result_stars"));
		Assert.True(Shown("BestScoreText") && Shown("UnlockText") && Shown("Btn_nextRace"));
		Assert.Equal(1500L, OpenFeint.BestScores["1042127"]);
		Assert.Contains("1460152", OpenFeint.UnlockedAchievements);
		Assert.DoesNotContain("1460252", OpenFeint.UnlockedAchievements);	// 10,000 points not reached
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Run("wait 60");
		Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);

		Restart();
		Run("wait 3", "tap Btn_play");
		Assert.True(Live("Btn_novice").GetComponent<UIButton>().controlIsEnabled);
		Assert.Equal(1, Stars("Beginner_stars"));
	}

	[Fact]
	public void BestScoreBannerOnlyWhenBeatenAndStarsAtExactlyATarget()
	{
		Launch();
		GameData.SetBestScore(2500, "BEGINNER");
		ToRace();
		Crash(2500);
		Assert.False(Shown("BestScoreText"));
		Assert.Equal(2, Stars("Result_stars"));
		Run("tap Btn_retry");
		RaceAgain();
		Crash(2501);
		Assert.True(Shown("BestScoreText"));
		Assert.Equal(2501, GameData.GetBestScore("BEGINNER"));
	}

	[Fact]
	public void UnlockOnlyFromTheNewestUnlockedMode()
	{
		Launch();
		GameData.currentUnlockMode = "NOVICE";
		ToRace();
		Crash(4000);
		Assert.False(Shown("UnlockText") || Shown("Btn_nextRace"));
		Assert.True(Shown("Btn_retry"));
		Assert.Equal(-40f, Live("Btn_retry").transform.localPosition.y);
		Assert.Equal("NOVICE", GameData.currentUnlockMode);
	}

	[Fact]
	public void LeavingThePanelCancelsTheScreenSleep()
	{
		Launch();
		ToRace();
		UIInGameManager ui = Crash(100);
		Run("tap Btn_help");
		Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
		Assert.False(ui.IsInvoking("MakeScreenSleep"));
	}

	// Next race and Retry start afresh: what the last race had on (double points, the shield, a slip) stays behind.
	[Fact]
	public void ButtonsAfterTheRace()
	{
		Launch();
		ToRace();
		Run("touch down", "wait 3.5");
		Ui().car.NoDamage();
		Ui().uiLapCount.UpdateLap();
		Crash(1500);
		Run("touch up", "tap Btn_help");
		Assert.Equal("HELP", Panel());
		Run("tap Btn_back");
		Assert.Equal("GAMEOVER", Panel());
		Run("tap Btn_nextRace", "wait 3.2");
		Fresh();
		Run("tap Btn_continue");
		Assert.Equal("STARTRACE", Panel());
		Assert.Equal("NOVICE", Constants.s_currentMode);
		Run("tap Btn_startRace", "wait 5");
		Crash(100).car.Slipping();
		Run("tap Btn_retry", "wait 3.2");
		Fresh();
		Run("tap Btn_continue", "tap Btn_startRace", "wait 5");
		Assert.Equal("NOVICE", Constants.s_currentMode);
		Crash(100);
		Run("tap Btn_mode", "wait 3.2", "tap Btn_continue");
		Assert.Equal("MODE", Panel());
		Run("tap Btn_novice", "wait 3.5", "tap Btn_continue", "tap Btn_startRace", "wait 5");
		Crash(100);
		Run("tap Btn_home", "wait 3.2", "tap Btn_continue");
		Assert.Equal("MAIN", Panel());
	}
}
