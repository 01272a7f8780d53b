/*
 * Runs the in-race user interface. Awake caches the child UI components, and panels are switched
 * through UIPanelManager by passing PANEL values as integer indices. Public handlers drive the
 * start, pause, resume, game-over, retry and loading transitions, and share state with other
 * scripts through static Constants flags such as IS_GAME_START, IS_GAME_PAUSE and IS_HELP_SCENE.
 * Facebook and Twitter sharing goes through native alerts and plugin events subscribed in
 * OnEnable. The b_isClick flags stay set while a share is under way and are cleared by whichever
 * callback ends it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// UI in game manager. Control in game UI.
/// </summary>
public class UIInGameManager : MonoBehaviour {

	// *** Panel list (Order important) *** //
	private enum PANEL
	{
		/// <summary>
		/// Each value is cast to int and passed to UIPanelManager.BringIn or BringInImmediate, so
		/// it is that panel's index there; inserting or renumbering a value brings in a different
		/// panel.
		/// </summary>
		GAME 	= 0,
		PAUSE 	= 1,
		GAMEOVER	= 2,
		HELP		= 3,
		LOADING		= 4,
		STARTRACE	= 5
	}

	/// <summary>
	/// Placeholders replaced at share time: the score, run through Conversion.AddCommas, goes in
	/// for TXT_SCORE, and the upper-cased mode goes in for TXT_MODE, in both the Facebook and tweet
	/// templates.
	/// </summary>
	private const string TXT_SCORE		= "[SCORE]";	
	private const string TXT_MODE		= "[MODE]";	
	
	/// <summary>
	/// The link sharing facebook.
	/// </summary>
	private string s_link			 	= "http://www.citrusracer.example/speedway";
	
	/// <summary>
	/// The picture sharing facebook.
	/// </summary>
	private string s_picture 			= "http://www.citrusracer.example/images/speedway-icon.png";
	
	/// <summary>
	/// The name sharing facebook (show bold).
	/// </summary>
	private string s_name				= "CALTENO&reg;";
	private string s_caption 			= "Calteno Speedway";
	/// <summary>
	/// Template for the Facebook "description" entry; both placeholders must appear verbatim or
	/// Replace leaves the text unchanged.
	/// </summary>
	private string s_description		= "My citrus powered race car won me [SCORE] points on [MODE] Calteno Speedway racing game for iPhone and iPad. Try and catch up with me at:  www.citrusracer.example/speedway";
	/// <summary>
	/// Passed as the dialog method name to FacebookAndroid.showDialog on every Facebook share path.
	/// </summary>
	private string s_method				= "stream.publish";	
	
	/// <summary>
	/// Tweet template filled by TwitterDescription and shown in the confirmation alert before
	/// posting.
	/// </summary>
	private string s_tDescription 		= "I just scored [SCORE] on the [MODE] @Calteno Speedway track! Come rally with me at www.citrusracer.example/speedway";

	/// <summary>
	/// Inspector fields: the IDs and keys reach the plugins only in Start on the first load, and
	/// car only gets DisabledParticle at game over.
	/// </summary>
	public Camera uiCamera;
	public string facebookID;
	public string twitterKey;
	public string twitterSecret;
	public CarController car;
	

	// Background 
	private GameObject background;

	// Show/Hide Panel
	private PANEL currentPanel;
	/// <summary>
	/// Panel shown before the current one, recorded by ShowPanel; ClickBack returns only when it is
	/// GAMEOVER or PAUSE.
	/// </summary>
	private PANEL oldPanel;

	private UIPanelManager uiPanelMrg;
	private DotControl dotControl;
	private FloatingText floatingText;
	private LoadingScene loadScene;
	private UIButton btnPause;
	
	private ObjectManager objManager;


	// In game UI.
	private CountDown countDown;
	private UIBoostControl uiBoostControl;
	private UIGameOver uiGameOver;
	private UIFruitBar uiFruit;
	private UIDamage uiDamage;
	private UILapCount uiLap;
	private UIScore uiScore;
	private CitrusFact uiFact;

	/// <summary>
	/// Awake does not look this component up, so this setter is its only assignment here; it must
	/// be set before WaitForStart finishes, or before ClickPause or ClickResume runs.
	/// </summary>
	public UIFruitBar uiFruitBar { get { return uiFruit; } set { uiFruit=value; } }
	public UIDamage uiDamageBar { get  { return uiDamage; } }
	public UILapCount uiLapCount { get { return uiLap; } }
	public UIScore uiScorePage { get { return uiScore; } }

	public CountDown count { get { return countDown; } }
	public UIGameOver gameover { get { return uiGameOver; } }

	public UIBoostControl uiBoost { get { return uiBoostControl; } }
	public FloatingText fText { get { return floatingText; } }

	public ObjectManager objectMrg { get { return objManager; } }

	public Camera UICamera { get { return uiCamera; } }


	/// <summary>
	/// Set while a share is in progress so repeated taps do not open more dialogs; every plugin
	/// result and alert callback clears it.
	/// </summary>
	private bool b_isClickFacebook;
	private bool b_isClickTwitter;

	/// <summary>
	/// Page chosen in the last Loading call, reused by ClickLoadOut to finish the same transition.
	/// </summary>
	private Constants.LOAD_PAGE currentLoadPage;
	

	/// <summary>
	/// Component of the Background object cached in Awake, because the object is deactivated right
	/// after lookup.
	/// </summary>
	private AutoMovingBackground movingBackground;		// Cache
	private static Dictionary<string, int> av;


	/// <summary>
	/// Register listener.
	/// </summary>
	void OnEnable()
	{	
		// The plugin events are accessed through their classes, so they outlive this object;
		// OnDisable removes the same handlers so a disabled or destroyed manager is not called.
		TwitterAndroidManager.loginDidSucceedEvent += twitterLogin;
		TwitterAndroidManager.loginDidFailEvent += twitterLoginFailed;
		TwitterAndroidManager.requestSucceededEvent += twitterPost;
		TwitterAndroidManager.requestFailedEvent += twitterPostFailed;


		// Alert callbacks carry no context of their own; the handlers route them by Alert.type.
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
		EtceteraAndroidManager.alertCancelledEvent += alertCancelledEvent;

		FacebookManager.loginSucceededEvent += facebookLogin;
		FacebookManager.loginFailedEvent += facebookLoginFailed;
		FacebookManager.dialogCompletedEvent += facebokDialogCompleted;
		FacebookManager.dialogCompletedWithUrlEvent += facebookDialogCompletedWithUrl;
		FacebookManager.dialogDidNotCompleteEvent += facebookDialogDidntComplete;
		FacebookManager.dialogFailedEvent += facebookDialogFailed;
		FacebookManager.sessionInvalidatedEvent += facebookSessionInvalidatedEvent;
	}


	/// <summary>
	/// Remove listener.
	/// </summary>
	void OnDisable()
	{
		// Each removal must name the same method as the matching addition in OnEnable, or that
		// handler stays subscribed.
		TwitterAndroidManager.loginDidSucceedEvent -= twitterLogin;
		TwitterAndroidManager.loginDidFailEvent -= twitterLoginFailed;
		TwitterAndroidManager.requestSucceededEvent -= twitterPost;
		TwitterAndroidManager.requestFailedEvent -= twitterPostFailed;

		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
		EtceteraAndroidManager.alertCancelledEvent -= alertCancelledEvent;

		FacebookManager.loginSucceededEvent -= facebookLogin;
		FacebookManager.loginFailedEvent -= facebookLoginFailed;
		FacebookManager.dialogCompletedEvent -= facebokDialogCompleted;
		FacebookManager.dialogCompletedWithUrlEvent -= facebookDialogCompletedWithUrl;
		FacebookManager.dialogDidNotCompleteEvent -= facebookDialogDidntComplete;
		FacebookManager.dialogFailedEvent -= facebookDialogFailed;
		FacebookManager.sessionInvalidatedEvent -= facebookSessionInvalidatedEvent;
	}


	/// <summary>
	/// Init class
	/// </summary>
	void Awake()
	{
		// GameObject.Find only sees active objects, so "ObjectsManager", "Btn_pause" and
		// "Background" must be active when Awake runs, or the GetComponent call after each Find
		// throws.
		dotControl = GetComponentInChildren<DotControl>();
		objManager = GameObject.Find("ObjectsManager").GetComponent<ObjectManager>();
		loadScene = GetComponentInChildren<LoadingScene>();
		uiPanelMrg = GetComponent<UIPanelManager>();
		
		countDown = GetComponentInChildren<CountDown>();
		uiDamage = GetComponentInChildren<UIDamage>();
		uiLap = GetComponentInChildren<UILapCount>();
		uiGameOver = GetComponentInChildren<UIGameOver>();
		floatingText = GetComponentInChildren<FloatingText>();
		uiScore = GetComponentInChildren<UIScore>();
		btnPause = GameObject.Find("Btn_pause").GetComponent<UIButton>();
		// Pausing stays off until WaitForStart sees the race begin.
		btnPause.controlIsEnabled = false;

		background = GameObject.Find("Background");
		movingBackground = background.GetComponent<AutoMovingBackground>();
		// Hidden only after its component is cached; a later Find would not see it once inactive.
		background.active = false;
		
		uiBoostControl = GetComponentInChildren<UIBoostControl>();
		uiFact = GetComponentInChildren<CitrusFact>();
	}


	/// <summary>
	/// Init facebook & twitter plugins.
	/// </summary>
	void Start()
	{
		// The static flag keeps plugin initialisation to once per run, even though each scene load
		// creates a new manager.
		if(!Constants.IS_LOADED_GAME)
		{
			Constants.IS_LOADED_GAME = true;
			
			FacebookAndroid.init(facebookID);
			TwitterAndroid.init(twitterKey, twitterSecret);
		}
	}


	/// <summary>
	/// Loading between scenes
	/// </summary>
	public void Loading(Constants.LOAD_PAGE page, bool isLoadOut)
	{
		// Loading screens reuse the moving background, starting it only if it is not already
		// moving.
		background.active = true;

		if(!movingBackground.isMoving)
		{
			movingBackground.StartMoving();
		}
		
		// Save current page
		currentLoadPage = page;
		currentPanel = PANEL.LOADING;

		// Loading never counts as the help scene, so the flag is cleared before the panel changes.
		Constants.IS_HELP_SCENE = false;
		
		// Load-out brings the panel in without animation; load-in hides the button, animates the
		// panel and lets LoadingScene show the page.
		if(isLoadOut)
		{
			uiPanelMrg.BringInImmediate((int)currentPanel);
		}
		else
		{
			loadScene.HideButton();
			uiPanelMrg.BringIn((int)currentPanel);
			loadScene.ShowLoadedIn(currentLoadPage, isLoadOut);
		}
		
	}


	/// <summary>
	/// Starting the game.
	/// </summary>
	public void StartGame()
	{
		// Both current and previous panel become STARTRACE, so ClickBack does nothing until
		// another panel is shown.
		currentPanel = PANEL.STARTRACE;
		oldPanel = currentPanel;
		
		if(currentPanel == PANEL.HELP)
		{
			Constants.IS_HELP_SCENE = true;
			dotControl.SetDefault();
		}
		else
		{
			Constants.IS_HELP_SCENE = false;
		}
		
		uiPanelMrg.BringIn((int)currentPanel);
	}


	/// <summary>
	/// Click start race.
	/// </summary>
	public void ClickStartRace()
	{
		// NeverSleep keeps the screen on during the race. Other handlers test for it to see whether
		// the race left the screen held awake.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// The menu music stops and GAME is shown at once, while the countdown waits in the
		// coroutine below.
		AudioManager.Sound.Click();
		AudioManager.Music.Stop();

		ShowPanel(PANEL.GAME);
		StartCoroutine(WaitForStart());
	}


	/// <summary>
	/// Waits one second, starts the countdown, then polls once per frame until IS_GAME_START is
	/// true; only then do the fruit bar, objects and pause button start. If the flag never turns
	/// true, the loop keeps polling while the object stays active.
	/// </summary>
	private IEnumerator WaitForStart()
	{
		yield return new WaitForSeconds(1.0f);
		countDown.Init();
		
		while(!Constants.IS_GAME_START)
		{
			yield return null;
		}
		
		uiFruit.Init();
		objManager.Init();
		btnPause.controlIsEnabled = true;
	}


	/// <summary>
	/// Every panel change except StartGame and Loading goes through here, which keeps oldPanel and
	/// IS_HELP_SCENE in step with the shown panel.
	/// </summary>
	private void ShowPanel(PANEL type)
	{
		oldPanel = currentPanel;
		currentPanel = type;
		
		if(currentPanel == PANEL.HELP)
		{
			Constants.IS_HELP_SCENE = true;
			dotControl.SetDefault();
		}
		else
		{
			Constants.IS_HELP_SCENE = false;
		}
		
		uiPanelMrg.BringIn((int)currentPanel);
	}


	/// <summary>
	/// Used to leave help: only GAMEOVER and PAUSE have cases, so any other previous panel leaves
	/// the screen unchanged.
	/// </summary>
	public void ClickBack()
	{
		AudioManager.Sound.Click();
		
		switch(oldPanel)
		{
			case PANEL.GAMEOVER:
				ShowPanel(PANEL.GAMEOVER);
				break;
				
			case PANEL.PAUSE:
				ShowPanel(PANEL.PAUSE);
				break;
		}
	}


	public void DisabledPauseBtn()
	{
		btnPause.controlIsEnabled = false;	
	}


	/// <summary>
	/// Pause is disabled and the engine stopped at once, but the results panel appears one second
	/// later through WaitForEndGame.
	/// </summary>
	public void GameOver()
	{
		car.DisabledParticle();
		btnPause.controlIsEnabled = false;
		AudioManager.CarSound.CarEngineStop();
		StartCoroutine(WaitForEndGame(1.0f));

		// Analytics
		if(Google.analytics != null)
		{
			Google.analytics.logPageView("/CALTENO_SPEEDWAY_AN-GAMEOVER_PAGE");
		}


		// The screen stays awake for 60 seconds on the results; menu handlers that still find
		// NeverSleep restore the setting early and cancel this call.
		Invoke("MakeScreenSleep", 60);	
	}
	
	/// <summary>
	/// Called by name through Invoke and CancelInvoke, so renaming it breaks those strings without
	/// a compile error.
	/// </summary>
	private void MakeScreenSleep()
	{
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}


	/// <summary>
	/// Rebuilds the game-over panel from the values FacebookSaveData keeps and passes its unlock
	/// flags. Unlike WaitForEndGame it does not save game data or check achievements, and it opens
	/// the Facebook dialog 1.4 seconds later.
	/// </summary>
	public void CallGameOverDirectly()
	{
		background.active = true;
		if(!movingBackground.isMoving)
		{
			movingBackground.StartMoving();
		}

		Constants.in_currentLap 		= FacebookSaveData.lap;
		Constants.in_currentScore 	= FacebookSaveData.score;
		Constants.s_currentMode 	= FacebookSaveData.currentMode;
		
		uiGameOver.AddLap(Constants.in_currentLap, FacebookSaveData.unlockMode);
		uiGameOver.AddScore(Constants.in_currentScore, FacebookSaveData.unlockScore);
		
		// Audio
		AudioManager.Music.Gameover();
		if(uiGameOver.IsUnlock) { AudioManager.Sound.GameUnlock(); }
		
		ShowPanel(PANEL.GAMEOVER);
		StartCoroutine(PostToFacebook());
	}


	/// <summary>
	/// The lap and score are added before IsUnlock is read, and the game data is saved only after
	/// the panel is shown.
	/// </summary>
	private IEnumerator WaitForEndGame(float time)
	{
		yield return new WaitForSeconds(time);
		background.active = true;
		if(!movingBackground.isMoving)
		{
			movingBackground.StartMoving();
		}
		
		uiGameOver.AddLap(Constants.in_currentLap);
		uiGameOver.AddScore(Constants.in_currentScore);

		// Audio
		AudioManager.Music.Gameover();
		ShowPanel(PANEL.GAMEOVER);
		if(uiGameOver.IsUnlock) { AudioManager.Sound.GameUnlock(); }

		GameData.SaveGameData();
		Achievement.HiScoreUpdate(); 
		Achievement.CheckAchievement();
	}


	/// <summary>
	/// Click load out (Only in loading page).
	/// </summary>
	public void ClickLoadOut()
	{
		// Finishes the load with isLoadOut true, then stops and hides the background that Loading
		// showed.
		AudioManager.Sound.Click();
		
		loadScene.ShowLoadedIn(currentLoadPage, true);
		movingBackground.StopMoving();
		
		background.active = false;
	}


	public void ClickRetry()
	{
		// NeverSleep here means the race or the 60-second game-over delay is still holding the
		// screen awake; restoring it and cancelling the delayed call stops that call changing the
		// setting later.
		if(Screen.sleepTimeout == SleepTimeout.NeverSleep)
		{
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			CancelInvoke("MakeScreenSleep");
		}

		// Analytics
		if(Google.analytics != null)
		{
			Google.analytics.logPageView("/CALTENO_SPEEDWAY_AN-PLAYAGAIN_" + Constants.s_currentMode);
		}
		
		AudioManager.Sound.Click();
		// The current panel is dismissed before Loading brings in the loading panel.
		uiPanelMrg.Dismiss();

		//Setup fact slice
		uiFact.SetupSlice(true);
		
		Loading(Constants.LOAD_PAGE.GAME, false);
	}


	public void ClickNextRace()
	{
		if(Screen.sleepTimeout == SleepTimeout.NeverSleep)
		{
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			CancelInvoke("MakeScreenSleep");
		}

		movingBackground.StopMoving();

		uiPanelMrg.Dismiss();
		
		// Advances one difficulty step, for example "NOVICE" becomes "ADVANCED"; "MASTER" and any
		// unknown value stay at or become "MASTER". The analytics page name below uses the new
		// mode.
		switch(Constants.s_currentMode)
		{
			case "BEGINNER":
				Constants.s_currentMode = "NOVICE";
				break;
				
			case "NOVICE":
				Constants.s_currentMode = "ADVANCED";
				break;
				
			case "ADVANCED":
				Constants.s_currentMode = "EXPERT";
				break;
				
			case "EXPERT":
				Constants.s_currentMode = "MASTER";
				break;
				
			default:
				Constants.s_currentMode = "MASTER";
				break;
		}

		// Analytics
		if(Google.analytics != null)
		{
			Google.analytics.logPageView("/CALTENO_SPEEDWAY_AN-PLAY_" + Constants.s_currentMode);
		}

		//Setup fact slice
		uiFact.SetupSlice(true);
		
		Loading(Constants.LOAD_PAGE.GAME, false);
	}
	
	
	/// <summary>
	/// The sleep check restores the system setting, and NeverSleep is set again at the end once
	/// play resumes. Fruit bar and objects are re-initialised rather than unpaused.
	/// </summary>
	public void ClickResume()
	{
		if(Screen.sleepTimeout == SleepTimeout.NeverSleep)
		{
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			CancelInvoke("MakeScreenSleep");
		}

		// Analytics
		if(Google.analytics != null)
		{
			Google.analytics.logPageView("/CALTENO_SPEEDWAY_AN-RESUME_PAGE");
		}

		movingBackground.StopMoving();
		background.active = false;

		AudioManager.Sound.Click();
		
		ShowPanel(PANEL.GAME);
		uiFruit.Init();
		objManager.Init();

		btnPause.controlIsEnabled = true;
		// IS_GAME_PAUSE is cleared only after the game panel and systems are running again.
		Constants.IS_GAME_PAUSE = false;

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}


	/// <summary>
	/// Sets IS_GAME_PAUSE before pausing the fruit bar and objects, then shows PAUSE, which records
	/// GAME as the previous panel.
	/// </summary>
	public void ClickPause()
	{
		Screen.sleepTimeout = SleepTimeout.SystemSetting;

		// Analytics
		if(Google.analytics != null)
		{
			Google.analytics.logPageView("/CALTENO_SPEEDWAY_AN-PAUSE_PAGE");
		}

		background.active = true;
		if(!movingBackground.isMoving)
		{
			movingBackground.StartMoving();
		}

		AudioManager.CarSound.CarEngineStop();
		AudioManager.Sound.Click();
		
		Constants.IS_GAME_PAUSE = true;
		btnPause.controlIsEnabled = false;
		
		uiFruit.Pause();
		objManager.Pause();
		
		ShowPanel(PANEL.PAUSE);
	}


	public void ClickHome()
	{
		if(Screen.sleepTimeout == SleepTimeout.NeverSleep)
		{
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			CancelInvoke("MakeScreenSleep");
		}

		AudioManager.Sound.Click();
		uiPanelMrg.Dismiss();

		//Setup fact slice
		uiFact.SetupSlice(true);
		// Leaves the race through the loading screen to the home page, the same way ClickRetry and
		// ClickMode go to their pages.
		Loading(Constants.LOAD_PAGE.HOME, false);
	}


	public void ClickHelp()
	{
		if(Screen.sleepTimeout == SleepTimeout.NeverSleep)
		{
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			CancelInvoke("MakeScreenSleep");
		}

		// Analytics
		if(Google.analytics != null)
		{
			Google.analytics.logPageView("/CALTENO_SPEEDWAY_AN-HELP_PAGE");
		}

		AudioManager.Sound.Click();
		
		// ShowPanel sets IS_HELP_SCENE and resets the dots, and records the panel help was opened
		// from so ClickBack can return to it.
		ShowPanel(PANEL.HELP);

		Achievement.NeedHelp();

	}


	public void ClickMode()
	{
		if(Screen.sleepTimeout == SleepTimeout.NeverSleep)
		{
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			CancelInvoke("MakeScreenSleep");
		}

		// Analytics
		if(Google.analytics != null)
		{
			Google.analytics.logPageView("/CALTENO_SPEEDWAY_AN-SELECTION_PAGE");
		}

		AudioManager.Sound.Click();
		uiPanelMrg.Dismiss();

		//Setup fact slice
		uiFact.SetupSlice(true);
		// Goes to the mode selection page through the loading screen.
		Loading(Constants.LOAD_PAGE.MODE, false);
	}

	
	
	public void ClickFacebook()
	{
		if(Screen.sleepTimeout == SleepTimeout.NeverSleep)
		{
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			CancelInvoke("MakeScreenSleep");
		}

		// A tap while the flag is set only clears it without sharing, so a second tap releases a
		// share that never reported back.
		if(!b_isClickFacebook)
		{
			b_isClickFacebook = true;
			AudioManager.Sound.Click();
			Achievement.Share();

			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
				Alert.NoInternet(true);
			}
			else
			{
				// Analytics
				if(Google.analytics != null)
				{
					Google.analytics.logPageView("/CALTENO_SPEEDWAY_AN-SHARE_FACEBOOK");
				}

				if(FacebookAndroid.isSessionValid())
				{
					// With a valid session the dialog opens at once; otherwise the result is
					// stored in FacebookSaveData and a login alert asks first.
					FacebookAndroid.showDialog(s_method, FacebookDescription());
				}
				else
				{
					FacebookSaveData.SaveData(Constants.in_currentLap, Constants.in_currentScore, Constants.s_currentMode, uiGameOver.IsUnlockScore, uiGameOver.IsUnlockMode);
					Alert.Facebook();
				}
			}
		}
		else { b_isClickFacebook = false; }
	}


	public void ClickTwitter()
	{
		if(Screen.sleepTimeout == SleepTimeout.NeverSleep)
		{
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			CancelInvoke("MakeScreenSleep");
		}

		// Same guard as Facebook: a tap while the flag is set only clears it.
		if(!b_isClickTwitter)
		{
			b_isClickTwitter = true;
			AudioManager.Sound.Click();
			Achievement.Share();

			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
				Alert.NoInternet(false);
			}
			else
			{
				// Analytics
				if(Google.analytics != null)
				{
					Google.analytics.logPageView("/CALTENO_SPEEDWAY_AN-SHARE_TWITTER");
				}


				// A logged-in user gets a confirmation alert holding the tweet; otherwise the
				// login dialog opens and twitterLogin shows that alert after success.
				if(TwitterAndroid.isLoggedIn())
				{
					Alert.Twitter(TwitterDescription());
				}
				else
				{
					TwitterAndroid.showLoginDialog();
				}
			}
		}
		else { b_isClickTwitter = false; }
	}	
	
	
	/// <summary>
	/// Builds the dialog fields from the current Constants; for example, mode "novice" appears as
	/// "NOVICE". A new dictionary per call keeps the Add calls from meeting duplicate keys.
	/// </summary>
	private Dictionary<string, string> FacebookDescription()
	{	
		string description = s_description.Replace(TXT_SCORE, Conversion.AddCommas( Constants.in_currentScore) );
		description = description.Replace(TXT_MODE, Constants.s_currentMode.ToUpper() );
		
		
		Dictionary<string, string> dialog = new Dictionary<string, string>();
		dialog.Add("link", s_link);							// Full link website
		dialog.Add("picture", s_picture);						// Icon 
		dialog.Add("name", s_name);							// Main title 
		dialog.Add("caption", s_caption);						// Sub title
		dialog.Add("description", description);				// Description
		
		return dialog;
	}
	
	
	private string TwitterDescription()
	{
		string tweet = s_tDescription.Replace(TXT_SCORE, Conversion.AddCommas( Constants.in_currentScore) );
		tweet = tweet.Replace(TXT_MODE, Constants.s_currentMode.ToUpper() );
		return tweet;
	}


	/// <summary>
	/// "1" means the alert's log-in button; login success reaches facebookLogin, which opens the
	/// dialog. Any other value ends the share and drops the saved result.
	/// </summary>
	public void FacebookLogIn(string data)
	{
		if(data == "1")
		{
			FacebookAndroid.login();
		}
		else
		{
			b_isClickFacebook = false;
			FacebookSaveData.ClearData();
		}
	}
	
	/// <summary>
	/// "1" posts the tweet, and the post result events clear the flag; any other value clears it at
	/// once.
	/// </summary>
	public void Twitter(string data)
	{
		if(data == "1")
		{
			TwitterAndroid.postUpdate(TwitterDescription());
		}
		else
		{
			b_isClickTwitter = false;
		}		
	}
	
	
	/// <summary>
	/// Strings other than "Facebook" and "Twitter" are ignored.
	/// </summary>
	public void NoInternetCallback(string data)
	{
		if(data == "Facebook") { b_isClickFacebook = false; }
		else if(data == "Twitter") {b_isClickTwitter = false; }
	}
	
	
	
	/// <summary>
	/// The delay lets the game-over panel appear before the dialog; the dialog uses the Constants
	/// values CallGameOverDirectly restored, then the saved copy is cleared.
	/// </summary>
	private IEnumerator PostToFacebook()
	{
		yield return new WaitForSeconds(1.4f);
		FacebookAndroid.showDialog(s_method, FacebookDescription());
		FacebookSaveData.ClearData();
	}

	/// <summary>
	/// The button text is compared with Alert.LOG_IN or Alert.SEND; any other button counts as
	/// declining.
	/// </summary>
	private void alertButtonClickedEvent(string positiveButton)
	{
		switch(Alert.type)
		{
			case Alert.CALL_TYPE.NO_INTERNET:
				if(Alert.b_isFacebook) { NoInternetCallback("Facebook"); }
				else { NoInternetCallback("Twitter"); }
				break;

			case Alert.CALL_TYPE.FACEBOOK:
				if(positiveButton == Alert.LOG_IN) { FacebookLogIn("1"); }
				else { FacebookLogIn("0"); }
				break;

			case Alert.CALL_TYPE.TWITTER:
				if(positiveButton == Alert.SEND) { Twitter("1"); }
				else { Twitter("0"); }
				break;
		}
	}

	/// <summary>
	/// Cancelling always counts as declining, which clears the matching flag.
	/// </summary>
	private void alertCancelledEvent()
	{
		switch(Alert.type)
		{
			case Alert.CALL_TYPE.NO_INTERNET:
				if(Alert.b_isFacebook) { NoInternetCallback("Facebook"); }
				else { NoInternetCallback("Twitter"); }
				break;
				
			case Alert.CALL_TYPE.FACEBOOK:
				FacebookLogIn("0");
				break;
				
			case Alert.CALL_TYPE.TWITTER:
				Twitter("0");
				break;
		}
	}

	// Twitter

	private void twitterLogin( string username )
	{
		// The flag stays set through this alert; the alert handlers or the post result events
		// clear it.
		Alert.Twitter(TwitterDescription());

	}

	
	private void twitterLoginFailed( string error )
	{
		b_isClickTwitter = false;
	}

	/// <summary>
	/// Success and failure both end the share, so the button works again either way.
	/// </summary>
	private void twitterPost( object response )
	{
		b_isClickTwitter = false;
	}

	private void twitterPostFailed( string error )
	{
		b_isClickTwitter = false;
	}

	// Facebook

	private void facebookLogin()
	{
		// Login reached from the login alert continues straight into the share dialog, and the
		// saved result is no longer needed.
		FacebookAndroid.showDialog(s_method, FacebookDescription());
		FacebookSaveData.ClearData();
	}

	private void facebookLoginFailed( string error )
	{
		b_isClickFacebook = false;
	}

	/// <summary>
	/// Each dialog outcome and a lost session end the Facebook share and clear the flag.
	/// </summary>
	private void facebokDialogCompleted()
	{
		b_isClickFacebook = false;
	}

	private void facebookDialogCompletedWithUrl( string url )
	{
		b_isClickFacebook = false;
	}

	private void facebookDialogDidntComplete()
	{
		b_isClickFacebook = false;
	}

	private void facebookDialogFailed( string error )
	{
		b_isClickFacebook = false;
	}

	private void facebookSessionInvalidatedEvent()
	{
		b_isClickFacebook = false;
	}
}
