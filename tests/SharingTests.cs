/*
 * Drives a BEGINNER race to the game-over panel and checks what the Facebook and Twitter share
 * buttons do from there. Each test starts with RaceToGameOver, which returns the score text the
 * panel shows, so the share text can be matched against it. The share flags
 * FacebookAndroid.SessionValid and TwitterAndroid.LoggedIn are set only after game over and before
 * the tap. A Facebook tap without a session sets the Kept key in PlayerPrefs, and logging in,
 * cancelling or a later launch clears it again.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Sharing the result from the game-over panel on Facebook and Twitter.
public class SharingTests : GameTest
{
	/// <summary>
	/// The PlayerPrefs key that is set while a result waits for the Facebook login, and deleted
	/// once that result is posted or the login is cancelled.
	/// </summary>
	const string Kept = "CALTENO_SPEEDWAY_ANFACEBOOK_SAVE";

	// A BEGINNER race that scores `bonus` more and ends with full damage; gives the score the panel shows.
	string RaceToGameOver(int bonus, int laps = 0)
	{
		Launch();
		ToRace();
		// The in-game manager lets the test set the score, the laps and the damage directly
		// instead of driving the car.
		UIInGameManager ui = (UIInGameManager)UnityEngine.Object.FindObjectOfType(typeof(UIInGameManager));
		ui.uiScorePage.AddScore(bonus);
		for (int i = 0; i < laps; i++) ui.uiLapCount.UpdateLap();
		ui.uiDamageBar.ApplyDamage(100);
		// Gives the game time to put up the game-over panel before it is checked.
		Run("wait 2.2");
		Assert.Equal("GAMEOVER", Panel());
		// The text is formatted with group separators, so a 1234 bonus gives a score that contains
		// a comma.
		return Live("TotalScore").GetComponent<SpriteText>().Text;
	}

	[Fact]
	public void FacebookWithASessionPostsScoreAndMode()
	{
		string score = RaceToGameOver(1234);
		FacebookAndroid.SessionValid = true;
		// Confirms the post carries the formatted score and not the raw number.
		Assert.Contains(",", score);
		Assert.Contains("description=My citrus powered race car won me " + score + " points on BEGINNER", Said("tap Btn_facebook"));
		// No alert means the tap went straight to the dialog, with no login prompt.
		Assert.Null(EtceteraAndroid.AlertText);
		Assert.False(PlayerPrefs.HasKey(Kept));
	}

	[Fact]
	public void FacebookWithoutASessionKeepsTheResultForTheLogin()
	{
		string score = RaceToGameOver(1234);
		Assert.DoesNotContain("Facebook dialog", Said("tap Btn_facebook"));
		Assert.StartsWith("Login to Facebook", EtceteraAndroid.AlertText);
		// A second tap while the login prompt is open adds no output.
		Assert.Empty(Said("tap Btn_facebook"));
		Assert.Equal(1, PlayerPrefs.GetInt(Kept));
		// The kept score is the raw integer, so it can be posted again after a restart.
		Assert.Equal(Constants.in_currentScore, PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFACEBOOK_SCORE"));
		Assert.DoesNotContain("Facebook", Said("alert Cancel"));
		Assert.False(PlayerPrefs.HasKey(Kept));

		// Tapping again after the cancel keeps the result once more, and Log In then posts that
		// kept result.
		Run("tap Btn_facebook");
		Assert.True(PlayerPrefs.HasKey(Kept));
		string said = Said("alert Log In");
		Assert.Contains("Facebook: logged in", said);
		Assert.Contains("won me " + score + " points on BEGINNER", said);
		Assert.False(PlayerPrefs.HasKey(Kept));
	}

	[Fact]
	public void ClosedDuringTheLoginTheNextLaunchShowsTheKeptResultAndPostsIt()
	{
		// 1600 is above the 1,500 points that unlock Novice, so the unlock text must show on the
		// rebuilt panel. One UpdateLap gives a lap count of "2".
		string score = RaceToGameOver(1600, 1);
		Run("tap Btn_facebook");
		// Restarts while the login prompt is still open, so the kept result must survive the
		// relaunch.
		Restart();
		Run("wait 2");
		// With a kept result, the launch goes straight to level 1 and rebuilds the game-over panel
		// from it.
		Assert.Equal(1, Host.LoadedLevel);
		Assert.Equal("GAMEOVER", Panel());
		Assert.Equal("2", Live("TotalLap").GetComponent<SpriteText>().Text);
		Assert.Equal(score, Live("TotalScore").GetComponent<SpriteText>().Text);
		Assert.True(Live("BestScoreText").renderer.enabled);
		Assert.True(Live("UnlockText").renderer.enabled);
		Assert.True(Live("Btn_nextRace").GetComponent<UIButton>().controlIsEnabled);
		// The kept result is posted only after a further wait, and the key is gone after that.
		Assert.Contains("won me " + score + " points on BEGINNER", Said("wait 1.5"));
		Assert.False(PlayerPrefs.HasKey(Kept));
	}

	[Fact]
	public void TwitterLoggedInSendPostsAndCancelPostsNothing()
	{
		string score = RaceToGameOver(1234);
		TwitterAndroid.LoggedIn = true;
		string tweet = "I just scored " + score + " on the BEGINNER @Calteno Speedway track!";
		Assert.DoesNotContain("logged in", Said("tap Btn_twitter"));
		Assert.Contains(tweet, EtceteraAndroid.AlertText);
		Assert.Contains("Twitter post: " + tweet, Said("alert Send"));
		// Cancel and the back key must both close the tweet prompt without posting.
		foreach (string answer in new[] { "alert Cancel", "alert back" })
		{
			Run("tap Btn_twitter");
			Assert.Contains(tweet, EtceteraAndroid.AlertText);
			Assert.DoesNotContain("Twitter post", Said(answer));
		}
	}

	[Fact]
	public void TwitterNotLoggedInLogsInFirst()
	{
		RaceToGameOver(0);
		// Allows any whitespace between the login line and the post prompt.
		Assert.Matches(@"Twitter: logged in\s+Alert Post to Twitter", Said("tap Btn_twitter"));
	}

	[Fact]
	public void OfflineTheNoInternetAlertAndContinueFreesTheButton()
	{
		RaceToGameOver(0);
		// Both services count as signed in, so only the missing connection can block the taps.
		TwitterAndroid.LoggedIn = FacebookAndroid.SessionValid = true;
		Run("net off");
		// Each button is tapped twice, which shows that Continue frees the button for the next
		// tap.
		foreach (string button in new[] { "Btn_facebook", "Btn_twitter" })
			for (int i = 0; i < 2; i++)
			{
				Assert.DoesNotContain("Facebook dialog", Said("tap " + button));
				Assert.StartsWith("Unable to connect to the internet!", EtceteraAndroid.AlertText);
				Run("alert Continue");
			}
		// Once the connection is back, the same taps reach the dialogs.
		Run("net on");
		Assert.Contains("Facebook dialog", Said("tap Btn_facebook"));
		Assert.Contains("Post to Twitter", Said("tap Btn_twitter"));
	}
}
