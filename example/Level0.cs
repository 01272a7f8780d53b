using System.Reflection;
using UnityEngine;

// Level 0, the menu scene, as its scene file would hold it.
public static class Level0
{
	// Material assets the UI sprites of both scenes share; LoadUITextures gives them their textures on the first start.
	public static readonly Material UIMain = new Material { name = "uimain" }, UIGame = new Material { name = "uigame" };
	// The texts' font material (AdjustText swaps it for the small font on small screens).
	static readonly Material font = new Material { name = "calteno_font", mainTexture = new Texture2D(1024, 1024) { name = "calteno_font" } };

	public static void Build()
	{
		Scene.Make<Camera>("UI Camera", null).orthographic = true;
		Scene.Make("Shade", Scene.Make("Overlay", null).transform, typeof(AutoSprite));
		Scene.Make("CheckingDeviceRotation", null, typeof(CheckingDeviceRotation));
		AudioManagers();

		// Textures by device class, first start only (its Awake must come before LoadingScene's).
		Transform textures = Scene.Make("LoadUITextures", null, typeof(LoadUITextures)).transform;
		LoadMaterial uiMain = Scene.Make<LoadMaterial>("uimain", textures);
		uiMain.material = UIMain;
		uiMain.textureName = "uimain";
		LoadMaterial uiGame = Scene.Make<LoadMaterial>("uigame", textures);
		uiGame.material = UIGame;
		uiGame.textureName = "uigame";

		// The UI root: the menu manager and its panels in PANEL order, the background behind them.
		GameObject root = Scene.Make("UI Control", null, typeof(UIMainManager));
		UIMainManager ui = root.GetComponent<UIMainManager>();
		ui.openFeint = Host.MakePrefab(new GameObject("OpenFeint"));
		ui.gameCenter = Host.MakePrefab(Scene.Make("GameCenter", null, typeof(GameCenterManager)));
		string[] names = { "MAIN", "MODE", "INFO", "HELP", "ACHIEVEMENT", "LOADING" };
		GameObject[] panels = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++) panels[i] = Scene.Make(names[i], root.transform);
		root.GetComponent<UIPanelManager>().panels = panels;
		root.GetComponent<UIPanelManager>().initialPanel = panels[5];
		Transform main = panels[0].transform, mode = panels[1].transform, info = panels[2].transform, help = panels[3].transform;
		Scene.Make("Background", root.transform, typeof(AutoMovingBackground));

		Scene.Button("Btn_play", main, ui, "ClickPlay", "Play");
		Scene.Button("Btn_info", main, ui, "ClickInfo", "Info");
		Scene.Button("Btn_help", main, ui, "ClickHelp", "Help");
		Scene.Button("Btn_achieve", main, ui, "ClickAchieve", "Achievements");
		Scene.Button("Btn_leader", main, ui, "ClickLeader", "Leaderboards");
		// The OpenFeint / Game Center choice: the ACHIEVEMENT panel that would hold it is never brought in.
		Scene.Button("Btn_OF", main, ui, "ClickOF", "OpenFeint");
		Scene.Button("Btn_GC", main, ui, "ClickGC", "Game Center");
		Transform audio = Scene.Button("Btn_audio", main, ui, "ClickAudio").transform;
		GameObject on = Label("Sound_on", audio, "Sound on").gameObject, off = Label("Sound_off", audio, "Sound off").gameObject;
		AudioButton sound = audio.gameObject.AddComponent<AudioButton>();
		sound.on = on;
		sound.off = off;

		UIModeSelect select = Scene.Make<UIModeSelect>("ModeSelect", mode);
		select.beginnerBtn = Scene.Button("Btn_beginner", select.transform, ui, "ClickBeginner", "Beginner");
		select.noviceBtn = Scene.Button("Btn_novice", select.transform, ui, "ClickNovice", "Novice");
		select.advancedBtn = Scene.Button("Btn_advanced", select.transform, ui, "ClickAdvanced", "Advanced");
		select.expertBtn = Scene.Button("Btn_expert", select.transform, ui, "ClickExpert", "Expert");
		select.masterBtn = Scene.Button("Btn_master", select.transform, ui, "ClickMaster", "Master");
		select.beginnerStars = Scene.Stars("Beginner", select.transform);
		select.noviceStars = Scene.Stars("Novice", select.transform);
		select.advancedStars = Scene.Stars("Advanced", select.transform);
		select.expertStars = Scene.Stars("Expert", select.transform);
		select.masterStars = Scene.Stars("Master", select.transform);
		select.unlockText = Label("UnlockText", select.transform);
		Scene.Button("Btn_back", mode, ui, "ClickMain", "Back");

		Scene.Button("Btn_replay", info, ui, "ClickReplayVideo", "Replay intro");
		Scene.Button("Btn_calteno", info, ui, "ClickCalteno", "calteno.com");
		Scene.Button("Btn_facebook", info, ui, "ClickFacebook", "Facebook");
		Scene.Button("Btn_twitter", info, ui, "ClickTwitter", "Twitter");
		Scene.Button("Btn_youtube", info, ui, "ClickYoutube", "YouTube");
		Scene.Button("Btn_back", info, ui, "ClickMain", "Back");

		DotControl dots = Scene.Make<DotControl>("Dots", help);
		dots.dotOn = Host.MakePrefab(Scene.Make("Dot_on", null, typeof(UIButton)));
		dots.dotOff = Host.MakePrefab(Scene.Make("Dot_off", null, typeof(Dot)));
		dots.helpScroll = Scene.Make<UIScrollList>("HelpList", help);
		dots.helpScroll.itemCount = dots.pageCount;
		Scene.Button("Btn_back", help, ui, "ClickMain", "Back");

		// The loading screen: its texts, the continue button, a citrus fact; LoadingScene is added last
		// so the first-start checks above (LoadUITextures, AdjustText) wake before it marks the data loaded.
		Transform loading = Scene.Make("Loading", panels[5].transform).transform;
		SpriteText error = Label("ErrorText", loading);
		error.renderer.enabled = false;
		SpriteText wait = Label("LoadingText", loading, "Loading...");
		UIButton next = Scene.Button("Btn_continue", loading, ui, "ClickLoadOut", "Continue");
		CitrusFact fact = Scene.Make<CitrusFact>("CitrusFact", loading);
		fact.image = Scene.Make("FactImage", fact.transform);
		fact.factText = Label("FactText", fact.transform);
		LoadingScene scene = loading.gameObject.AddComponent<LoadingScene>();
		scene.errorText = error;
		scene.loadingText = wait;
		scene.continueButton = next;

		// The sprites draw from the menu atlas.
		Scene.Atlas(root.transform, UIMain);
	}

	// "AudioManager" with the music, sound and car sound managers, each clip named after its field.
	public static void AudioManagers()
	{
		Transform audio = Scene.Make("AudioManager", null, typeof(AudioManager)).transform;
		foreach (Component manager in new Component[] { Scene.Make<MusicManager>("MusicManager", audio), Scene.Make<SoundManager>("SoundManager", audio), Scene.Make<CarSoundManager>("CarSoundManager", audio) })
			foreach (FieldInfo field in manager.GetType().GetFields())
				if (field.FieldType == typeof(AudioClip)) field.SetValue(manager, Scene.Clip(field.Name));
	}

	// A text in the scene's font.
	static SpriteText Label(string name, Transform parent, string text = "")
	{
		SpriteText label = Scene.Text(name, parent, text);
		label.renderer.sharedMaterial = font;
		label.gameObject.AddComponent<AdjustText>();
		return label;
	}
}
