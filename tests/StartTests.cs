/*
 * Boots the game and follows it from launch through the menu, the mode select and the loading
 * screen to a running race and back to the menu. The tests advance game time with "wait" commands
 * and check the panel, the texts and the button states at each step. LaunchOnData runs a launch on
 * an edited temporary copy of the resources. This covers a missing config file and number parsing
 * under a culture that writes a decimal comma. Saved progress is written and read back across a
 * Restart to check which modes unlock.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// From launch through the menu, the mode select and the loading screens to a running race.
public class StartTests : GameTest
{
	/// <summary>
	/// Returns the first scene object of type T, cast to T.
	/// </summary>
	static T Find<T>() where T : Component { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }
	static string Text(string name) { return Live(name).GetComponent<SpriteText>().Text; }

	// Which mode buttons, BEGINNER to MASTER, can be tapped.
	static bool[] Enabled() { return new[] { "beginner", "novice", "advanced", "expert", "master" }.Select(m => Live("Btn_" + m).GetComponent<UIButton>().controlIsEnabled).ToArray(); }

	[Fact]
	public void BootLoadsTheDataPlaysTheIntroAndShowsTheMainMenu()
	{
		Assert.Contains("[movie] Calteno.mp4", Said(() => Launch()));
		// The parsed data holds five entries, and the tips hold fifteen facts.
		Assert.Equal(5, XmlParser.GetObjects().Length);
		Assert.True(Constants.loadSubText.subTextLength > 0 && Constants.loadTip.subTextLength > 0);
		Assert.Equal(15, Constants.loadTip.factLength);
		Assert.False(Shown("ErrorText"));
		// At one second the overlay is still live and no panel is up. By three seconds the overlay
		// is gone and MAIN shows.
		Run("wait 1");
		Assert.True(Host.IsLive(Live("Overlay")));
		Assert.Null(Panel());
		Run("wait 2");
		Assert.Null(Live("Overlay"));
		Assert.Equal("MAIN", Panel());
	}

	// Launches the game on a copy of the data that the change has edited.
	void LaunchOnData(Action<string> change)
	{
		// The GUID keeps each copy in its own folder, so the edits never touch the real resources.
		string was = Host.ResourcesPath, copy = Path.Combine(Path.GetTempPath(), "res-" + Guid.NewGuid());
		try
		{
			foreach (string file in Directory.GetFiles(was, "*", SearchOption.AllDirectories))
			{
				// The relative path keeps subfolders such as XML in the copy.
				string to = Path.Combine(copy, Path.GetRelativePath(was, file));
				Directory.CreateDirectory(Path.GetDirectoryName(to));
				File.Copy(file, to);
			}
			// The path is switched before the edit runs, so the edit and the launch both use the
			// copy.
			Host.ResourcesPath = copy;
			change(copy);
			Launch();
		}
		finally
		{
			// Runs even when the launch throws, so later tests get the real path back and the copy
			// is removed with all its subfolders.
			Host.ResourcesPath = was;
			Directory.Delete(copy, true);
		}
	}

	[Fact]
	public void AMissingConfigShowsItsErrorAndStopsTheBoot()
	{
		// Deletes config.xml from the copy and waits past the point where the intro would normally
		// start.
		string said = Said(() => { LaunchOnData(copy => File.Delete(Path.Combine(copy, "config.xml"))); Run("wait 3"); });
		Assert.DoesNotContain("[movie]", said);
		Assert.True(Shown("ErrorText"));
		Assert.Contains("Exception", Text("ErrorText"));
		// The boot stops on LOADING before the tips load, so loadTip stays null.
		Assert.Equal("LOADING", Panel());
		Assert.Null(Constants.loadTip);
	}

	[Fact]
	public void APhoneThatWritesADecimalCommaReadsTheDataAsWritten()
	{
		// This culture reads "3.5" with the comma as the decimal mark. The data only parses to 3.5
		// if the loader ignores the current culture.
		CultureInfo was = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		CultureInfo.CurrentCulture = comma;
		try
		{
			LaunchOnData(copy =>
			{
				// Writes fractional values into both files, so both the config and the texture
				// data are parsed with a decimal point.
				foreach (string file in new[] { "config.xml", "XML/calteno_fruitslicesXML-hd.xml" })
					File.WriteAllText(Path.Combine(copy, file), File.ReadAllText(Path.Combine(copy, file)).Replace("START_SPEED=\"3\"", "START_SPEED=\"3.5\"").Replace("x=\"0\" y=\"0\"", "x=\"0.5\" y=\"0\""));
			});
		}
		finally { CultureInfo.CurrentCulture = was; }
		Assert.Equal(3.5f, XmlParser.GetObjectsByMode("BEGINNER").startSpeed);
		// The stored x is the written value divided by 512, so 0.5 becomes 0.5 / 512, about
		// 0.000977.
		Assert.Equal(0.5f / 512f, Constants.loadSubText.Subtextures[0].x);
	}

	[Fact]
	public void ModeSelectOnANewSaveLeadsThroughTheLoadingScreenToTheRace()
	{
		Launch();
		Run("wait 3", "tap Btn_play");
		Assert.Equal("MODE", Panel());
		// A new save enables only BEGINNER.
		Assert.Equal(new[] { true, false, false, false, false }, Enabled());
		UIModeSelect select = Find<UIModeSelect>();
		// BEGINNER shows only its empty stars, and the stars of the locked NOVICE mode are hidden.
		Assert.All(select.beginnerStars.GetComponentsInChildren<StarGroup>(), s => Assert.True(s.off.renderer.enabled && !s.on.renderer.enabled));
		Assert.All(select.noviceStars.GetComponentsInChildren<StarGroup>(), s => Assert.False(s.off.renderer.enabled || s.on.renderer.enabled));
		Assert.Equal("Score 1,500 points in Beginner to unlock Novice.", Text("UnlockText"));
		Run("tap Btn_beginner");
		Assert.Equal("LOADING", Panel());
		// The fact on the loading screen is chosen for the mode that was tapped.
		Assert.Equal("BEGINNER", Constants.fact.mode);
		Assert.Equal(Constants.fact.textInfo, Text("FactText"));
		Run("wait 1.6");
		Assert.Equal(1, Host.LoadedLevel);
	}

	[Fact]
	public void SavedProgressEnablesTheUnlockedModesAndCarriesTheChoiceToTheStartPage()
	{
		Launch();
		// Saves NOVICE as unlocked with a BEGINNER best of 2600, which lights two of the BEGINNER
		// stars.
		GameData.currentUnlockMode = "NOVICE";
		GameData.SetBestScore(2600, "BEGINNER");
		GameData.SaveGameData();
		Restart();
		Run("wait 3", "tap Btn_play");
		Assert.Equal(new[] { true, true, false, false, false }, Enabled());
		Assert.Equal(2, Find<UIModeSelect>().beginnerStars.GetComponentsInChildren<StarGroup>().Count(s => s.on.renderer.enabled));
		Assert.Equal("Score 3,000 points in Novice to unlock Advanced.", Text("UnlockText"));
		Run("tap Btn_novice");
		StepUntilLevel(1);
		Assert.Equal("NOVICE", Constants.s_currentMode);
		Run("wait 1.6", "tap Btn_continue");
		Assert.StartsWith("On this level you'll be collecting Calteno® Oranges.", Text("InfoText"));
		// Only the start page of the chosen mode is active.
		Assert.True(Host.IsLive(Live("PageNOVICE")) && !Host.IsLive(Live("PageBEGINNER")));
	}

	[Fact]
	public void LoadingScreenShowsContinueAfterOneAndAHalfSecondsThenTheStartPage()
	{
		Launch();
		ToLevel1("Btn_beginner");
		// Continue is still hidden at 1.4 seconds and shows by 1.6 seconds, when the loading text
		// goes away.
		Run("wait 1.4");
		Assert.Equal("LOADING", Panel());
		Assert.False(Shown("Btn_continue"));
		Assert.True(Shown("LoadingText"));
		Assert.Equal(Constants.fact.textInfo, Text("FactText"));
		Run("wait 0.2");
		Assert.True(Shown("Btn_continue") && !Shown("LoadingText"));
		Run("tap Btn_continue");
		Assert.Equal("STARTRACE", Panel());
		Assert.StartsWith("On this level you'll be collecting Calteno® Lemons & Limes.", Text("InfoText"));
	}

	[Fact]
	public void RaceStartsAfterTheCountdownWithItsSoundsASecondApart()
	{
		Launch();
		ToLevel1("Btn_beginner");
		Run("wait 1.6", "tap Btn_continue", "tap Btn_startRace", "wait 0.5");
		Assert.Equal("GAME", Panel());
		string[] sounds = { "startlights_321", "startlights_321", "startlights_321", "startlights_go", "gameMusic" };
		// Each one-second wait begins with the next sound. Steps 0 to 2 play 321 and show 3, 2 and
		// 1. Step 3 plays go and shows Go. Step 4 starts the music and enables pause.
		for (int i = 0; i < sounds.Length; i++)
		{
			Assert.StartsWith("[sound] " + sounds[i] + Environment.NewLine, Said(() => Run("wait 1")));
			if (i < 3) Assert.Equal((3 - i).ToString(), Text("Count321"));
			Assert.Equal(i == 3, Live("Go") != null);
			Assert.Equal(i == 4, Live("Btn_pause").GetComponent<UIButton>().controlIsEnabled);
		}
		Transform car = Live("Car").transform;
		Vector3 start = car.position;
		Run("wait 2");
		// Within two seconds the car has moved over 5 units and stays 140 to 160 units from the
		// centre in the horizontal plane.
		Assert.True(Vector3.Distance(start, car.position) > 5f);
		Assert.InRange(new Vector3(car.position.x, 0f, car.position.z).magnitude, 140f, 160f);
		Assert.True(Live("Slice1").renderer.material.color.a < 1f);
		// The spawner draws at random each tick, and a tick may place nothing: wait for the next.
		Func<bool> ahead = () => Host.SceneObjects().Where(Host.IsLive).Select(g => g.GetComponent<Objects>())
			.Any(o => o != null && o.transform.position.y > -100f && Vector3.Dot(o.transform.position - car.position, car.forward) > 0f);
		// Waits up to 50 ticks of 0.1 seconds, five seconds in all.
		for (int i = 0; i < 50 && !ahead(); i++) Run("wait 0.1");
		Assert.True(ahead());
		Assert.True(Constants.in_currentScore > 0);
		Run("tap Btn_pause");
		Assert.Equal("PAUSE", Panel());
	}

	[Fact]
	public void ALaterLoadOfTheMenuDoesNotBootAgain()
	{
		Launch();
		// Keeps the tips from the boot, so the test can show later that the menu reuses the same
		// object instead of loading them again.
		LoadTips tips = Constants.loadTip;
		ToLevel1("Btn_beginner");
		Run("wait 1.6");
		// Leaves the race for the menu from the manager, without going through the pause panel.
		Find<UIInGameManager>().ClickMode();
		string said = Said(() => { StepUntilLevel(0); Run("wait 1.6", "tap Btn_continue"); });
		Assert.DoesNotContain("[movie]", said);
		Assert.Same(tips, Constants.loadTip);
		Assert.Equal("MODE", Panel());
	}
}
