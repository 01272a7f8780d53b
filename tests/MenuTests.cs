/*
 * Drives the game from launch through menu taps, swipes and device turns with the GameTest
 * helpers, then checks the current panel, the game's statics, the lines the device printed and
 * what the OpenFeint and analytics objects recorded. Each test starts with Launch, which resets
 * statics but keeps its own prefs file, so Restart shows what was saved: the sound switch, the
 * dashboard page and the order of facts. The two theories vary the screen size to pick the device
 * class, textures, font and damage-bar place.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Menu pages, sound switch, OpenFeint, citrus facts, orientation, device assets, analytics.
public class MenuTests : GameTest
{
	// The place of the lit dot among the help dots, left to right.
	static int LitDot()
	{
		// Sorting by world x puts the dots left to right; the lit one is the only button without a
		// Dot component, and FindIndex gives -1 if every button has one.
		return Live("Dots").GetComponentsInChildren<UIButton>().OrderBy(b => b.transform.position.x).ToList().FindIndex(b => b.GetComponent<Dot>() == null);
	}

	[Fact]
	public void MainMenuPagesHelpDotsAndLinks()
	{
		Launch();
		Run("wait 3", "tap Btn_info");
		Assert.Equal("INFO", Panel());
		// All five taps print into one capture, so each expected text only has to appear somewhere
		// in it, in any order.
		string heard = Said("tap Btn_replay", "tap Btn_calteno", "tap Btn_facebook", "tap Btn_twitter", "tap Btn_youtube");
		foreach (string shown in new[] { "[movie] Calteno.mp4", "www.calteno.com", "facebook.com/Calteno", "twitter.com/calteno", "youtube.com/calteno" })
			Assert.Contains(shown, heard);
		Run("tap Btn_back");
		Assert.Equal("MAIN", Panel());

		Run("tap Btn_help", "swipe 2");
		Assert.Equal("HELP", Panel());
		// Opening help and swiping to page 2 is what must have unlocked this achievement.
		Assert.Contains("1460302", OpenFeint.UnlockedAchievements);
		Assert.Equal(2, LitDot());
		Run("swipe 0", "swipe 3");
		Assert.Equal(3, LitDot());
		// Leaving and reopening help starts at the first page again: dot 0 lit and the scroll list
		// snapped to item 0.
		Run("tap Btn_back", "tap Btn_help");
		Assert.Equal(0, LitDot());
		Assert.Equal(0, Live("HelpList").GetComponent<UIScrollList>().SnappedItem);
	}

	[Fact]
	public void SoundSwitchSilencesEverythingAndSurvivesARestart()
	{
		Launch();
		Run("wait 3");
		AudioSource music = AudioManager.Music.GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Run("tap Btn_audio");
		Assert.False(music.isPlaying);
		Assert.Null(Live("Sound_on"));
		Assert.NotNull(Live("Sound_off"));
		// With the switch off, going to a page and back prints no sound line at all.
		Assert.DoesNotContain("[sound]", Said("tap Btn_info", "tap Btn_back"));

		Restart();
		Run("wait 3");
		// Looked up again because Restart resets the statics and launches anew; the music stays
		// off from the saved setting.
		Assert.False(AudioManager.Music.GetComponent<AudioSource>().isPlaying);
		Assert.NotNull(Live("Sound_off"));
		// Switching back on plays the click and restarts the main music in the same tap.
		string heard = Said("tap Btn_audio");
		Assert.Contains("[sound] buttonClick", heard);
		Assert.Contains("[sound] mainMusic", heard);
		Assert.NotNull(Live("Sound_on"));
	}

	[Fact]
	public void OpenFeintChoiceAndDashboardPages()
	{
		Launch();
		Run("wait 3", "tap Btn_GC");
		Assert.Equal("GAME_CENTER", GameData.GetAchType());
		// While the overlay shows after choosing Game Center, no panel is current; 2.5 seconds
		// later the main panel is back and the overlay gone.
		Assert.Null(Panel());
		Assert.NotNull(Live("Overlay"));
		Run("wait 2.5");
		Assert.Equal("MAIN", Panel());
		Assert.Null(Live("Overlay"));

		// The first opening, whichever button, shows the default page; later ones their own page.
		Run("tap Btn_leader");
		Assert.Equal("DEFAULT", OpenFeint.DashboardPage);
		Run("tap Btn_leader");
		Assert.Equal("LEADERBOARDS", OpenFeint.DashboardPage);
		// The default page is shown once across restarts: after Restart the very first tap already
		// opens its own page.
		Restart();
		Run("wait 3", "tap Btn_achieve");
		Assert.Equal("ACHIEVEMENTS", OpenFeint.DashboardPage);
	}

	[Fact]
	public void CitrusFactsOfTheModeWithoutRepeatsAcrossARestart()
	{
		Launch();
		Run("wait 3", "tap Btn_play", "tap Btn_beginner");
		Assert.Equal("BEGINNER", Constants.fact.mode);
		Assert.Equal(Constants.fact.textInfo, Live("FactText").GetComponent<SpriteText>().Text);
		string first = Constants.fact.textInfo;

		Restart();
		Run("wait 3");
		// The two facts left come next; then the mode's facts are all there again.
		var shown = new[] { first, Constants.loadTip.GetFactData("BEGINNER").textInfo, Constants.loadTip.GetFactData("BEGINNER").textInfo };
		Assert.Equal(3, shown.Distinct().Count());
		Assert.Equal(3, GameData.tipBeginner.Split(',').Length);
		Assert.Equal("BEGINNER", Constants.loadTip.GetFactData("BEGINNER").mode);

		// MASTER goes through every fact once before any comes again.
		var master = Enumerable.Range(0, Constants.loadTip.factLength).Select(i => Constants.loadTip.GetFactData("MASTER").index).ToList();
		// Sorting the factLength drawn indices and matching them with 0 to factLength-1 proves
		// each index came up exactly once.
		Assert.Equal(Enumerable.Range(0, Constants.loadTip.factLength), master.OrderBy(i => i));
	}

	[Fact]
	public void OnlyTheLandscapeSidesTurnTheScreen()
	{
		Launch();
		Run("wait 3", "turn LandscapeRight");
		Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
		Assert.Equal(CheckingDeviceRotation.RIGHT, CheckingDeviceRotation.s_orientation);
		// Portrait is ignored: the screen keeps the last landscape side.
		Run("turn Portrait");
		Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
		// One rotation checker lives on through the race scene.
		Run("tap Btn_play", "tap Btn_beginner", "wait 2", "turn LandscapeLeft");
		Assert.Equal(1, Host.LoadedLevel);
		// Assert.Single means exactly one scene object carries the checker after level 1 loaded,
		// not one per scene.
		Assert.Single(Host.SceneObjects(), g => g.GetComponent<CheckingDeviceRotation>() != null);
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		Assert.Equal(CheckingDeviceRotation.LEFT, CheckingDeviceRotation.s_orientation);
	}

	// Device classes by screen size: under 480 on a side is 3G, up to 960 on a side 4G, above that iPad.
	[Theory]
	[InlineData(479, 640, DeviceInfo.GEN_3G, "uimain", true)]
	[InlineData(1024, 960, DeviceInfo.GEN_4G, "uimain-hd", false)]
	[InlineData(961, 961, DeviceInfo.GEN_IPAD, "uimain-hd", false)]
	public void FirstStartTexturesAndFontsByDeviceClass(int width, int height, int gen, string texture, bool smallFont)
	{
		// By these rows 1024 by 960 is still 4G while 961 by 961 is iPad, so one side above 960
		// alone does not make an iPad.
		Launch(width, height);
		Assert.Equal(gen, DeviceInfo.GEN);
		Assert.Equal(texture, Level0.UIMain.mainTexture.name);
		// The game atlas name is the main one with main replaced: uimain-hd gives uigame-hd.
		Assert.Equal(texture.Replace("main", "game"), Level0.UIGame.mainTexture.name);
		SpriteText label = Live("LoadingText").GetComponent<SpriteText>();
		// Only the 3G row gets the calteno_font_txt font definition; the label's texture is
		// calteno_font on every device.
		Assert.Equal(smallFont, label.font != null && label.font.fontDef.name == "calteno_font_txt");
		Assert.Equal("calteno_font", label.renderer.material.mainTexture.name);
	}

	[Theory]
	[InlineData(480, 320, "uigame", null, 280f)]
	[InlineData(960, 640, "uigame_damagebar-hd", "uigame_damagebar_warnglow-hd", 270f)]
	public void DamageBarTexturesAndPlaceByDevice(int width, int height, string texture, string glow, float y)
	{
		// At 480 by 320 the bar uses the uigame atlas, no glow and stands at y 280; at 960 by 640
		// it has its own hd texture, a glow texture and stands at 270.
		Launch(width, height);
		Run("wait 3", "tap Btn_play", "tap Btn_beginner", "wait 3.5", "tap Btn_continue", "tap Btn_startRace");
		GameObject bar = Live("Damage");
		Assert.Equal(y, bar.transform.localPosition.y);
		Assert.Equal(texture, bar.renderer.material.mainTexture.name);
		// The null-conditional gives null when the material has no _BlendTex texture, matching the
		// null in the first row.
		Assert.Equal(glow, bar.renderer.material.GetTexture("_BlendTex")?.name);
	}

	[Fact]
	public void AnalyticsRecordsThePageViews()
	{
		Launch();
		Run("wait 3", "tap Btn_info", "tap Btn_back", "tap Btn_help", "tap Btn_back", "tap Btn_play");
		// Each recorded view is cut after its "AN-" marker; a view without one would give IndexOf
		// -1 and be cut from index 2.
		Assert.Equal(new[] { "START_GAME", "INFO_PAGE", "HELP_PAGE", "SELECTION_PAGE" }, Google.analytics.PageViews.Select(p => p.Substring(p.IndexOf("AN-") + 3)));
	}
}
