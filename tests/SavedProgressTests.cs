using UnityEngine;
using Xunit;

public class SavedProgressTests : GameTest
{
	[Fact]
	public void SavedProgressSurvivesARestart()
	{
		Launch();
		Assert.True(GameData.IsBestScore(1500, "BEGINNER"));
		GameData.SetBestScore(900, "MASTER");
		GameData.currentUnlockMode = "NOVICE";
		GameData.totalLap = 7;
		GameData.crashTotal = 3;
		GameData.noFuelTotal = 2;
		GameData.in_orange = 4;
		GameData.in_persianLime = 1;
		GameData.SaveGameData();
		GameData.UpdateCitrusCollector();

		ResetStatics();
		Host.SetPrefsFile(prefsFile);
		GameData.LoadGameData();

		Assert.Equal(1500, GameData.GetBestScore("BEGINNER"));
		Assert.Equal(900, GameData.GetBestScore("MASTER"));
		Assert.Equal("NOVICE", GameData.currentUnlockMode);
		Assert.Equal(7, GameData.totalLap);
		Assert.Equal(3, GameData.crashTotal);
		Assert.Equal(2, GameData.noFuelTotal);
		Assert.Equal(4, GameData.in_orange);
		Assert.Equal(1, GameData.in_persianLime);
		Assert.Equal(1, GameData.GetCitrusCollector());
	}
}
