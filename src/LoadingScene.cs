using UnityEngine;
using System.Collections;

[RequireComponent(typeof(DeviceInfo))]
public class LoadingScene : MonoBehaviour {
	
	public SpriteText errorText;
	public SpriteText loadingText;
	public UIButton continueButton;
	
	private UIMainManager uiManager;
	private UIInGameManager uiGameManager;
	
	private bool b_main;
	
	private bool b_isError;
	
	public float waitTime = 1.5f;
	
	/// <summary>
	/// On the first run this loads saved data and config. Any failure shows the error text and
	/// returns with b_isError true, so Start goes no further.
	/// </summary>
	private void Awake () 
	{
		// screen sleep follows system setting
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		
		// check current scene
		uiManager = (UIMainManager)FindObjectOfType(typeof(UIMainManager));
		uiGameManager = (UIInGameManager)FindObjectOfType(typeof(UIInGameManager));
		
		// button not avaliable
		HideButton();

		// get device gen
		DeviceInfo.GetDeviceGen();
		
		// IS_LOADED is set before the config files are parsed, so a failed parse is not tried
		// again on later scene loads.
		if(!Constants.IS_LOADED)
		{
			// load record
			GameData.LoadGameData();
			
			// load facebook saved data
			FacebookSaveData.LoadData();
			
			// is loaded
			Constants.IS_LOADED = true;
			
			// text invisible
			errorText.gameObject.renderer.enabled = false;
			
			// is main
			b_main = true;
			
			
			// load config.xml
			string configError = XmlParser.LoadFromAsset("config");
			// Each loader returns null on success and the error text on failure.
			if(configError != null)
			{
				b_isError = true;
				errorText.Text = configError;
				errorText.gameObject.renderer.enabled = true;
				return;
			}
			
			// load config-hd.xml
			string path = string.Empty;
			bool isHD = false;
			// Only GEN_IPAD and GEN_3G get the non-HD atlas here. Every other generation gets the -hd
			// one.
			if(DeviceInfo.GEN == DeviceInfo.GEN_IPAD || DeviceInfo.GEN == DeviceInfo.GEN_3G)
			{
				path = "calteno_fruitslicesXML";
				isHD = false;
			}
			else
			{
				path = "calteno_fruitslicesXML-hd";
				isHD = true;
			}
			Constants.loadSubText = new LoadSubTexture();
			string subTextError = Constants.loadSubText.LoadFromAsset("XML/" + path, 512, isHD);
			if(subTextError != null)
			{
				b_isError = true;
				errorText.Text = subTextError;
				errorText.gameObject.renderer.enabled = true;
				return;
			}
			
			// load xml for tip
			Constants.loadTip = new LoadTips();
			string tipError = Constants.loadTip.LoadTipsData("XML/fruit_tips");
			if(tipError != null)
			{
				b_isError = true;
				errorText.Text = tipError;
				errorText.gameObject.renderer.enabled = true;
				return;
			}
			string tipFactFruit = string.Empty;
			bool tipHD = false;
			if(DeviceInfo.GEN == DeviceInfo.GEN_IPAD || DeviceInfo.GEN == DeviceInfo.GEN_3G)
			{
				tipFactFruit = "calteno_tipfactfruitXML";
				tipHD = false;
			}
			else
			{
				tipFactFruit = "calteno_tipfactfruitXML-hd";
				tipHD = true;
			}
			string tipAtlasError = Constants.loadTip.LoadFromAsset("XML/" + tipFactFruit, 1024, tipHD);
			if(tipAtlasError != null)
			{
				b_isError = true;
				errorText.Text = tipAtlasError;
				errorText.gameObject.renderer.enabled = true;
				return;
			}
			
			// no any error
			b_isError = false;
			
			// init array of similar
			Constants.loadTip.Init();
		}
		else
		{
			b_isError = false;
			b_main = false;
		}
	}
	
	/// <summary>
	/// Saved Facebook data takes priority, then the first-run movie, then the normal menu load.
	/// </summary>
	private void Start()
	{
		// wait
		waitTime = 1.5f;
		
		// set button text
		if(uiManager != null)
		{
			if(FacebookSaveData.isSave)
			{
				uiManager.CallBackFromFacebook();
			}
			else if(b_main && !b_isError)
			{
				// load main
				Handheld.PlayFullScreenMovie("Calteno.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
				// This runs one frame after the movie call returns.
				StartCoroutine(WaitForVideo());
				
				// track ga
				Google.analytics.logPageView("/CALTENO_SPEEDWAY_AN-START_GAME");
			}
			else if(!b_isError)
			{
				// go to menu
				uiManager.Loading(Constants.START_PAGE, true, false);
				StartCoroutine(WaitForLoadOut());
			}
		}
		else
		{
			if(!b_isError)
			{
				if(FacebookSaveData.isSave)
				{
					// go to game over
					uiGameManager.Loading(Constants.LOAD_PAGE.GAMEOVER, true);
					Constants.START_PAGE = Constants.LOAD_PAGE.GAMEOVER;
					StartCoroutine(WaitForLoadOut());
				}
				else if(uiGameManager != null)
				{
					// go to game start
					uiGameManager.Loading(Constants.LOAD_PAGE.GAME, true);
					StartCoroutine(WaitForLoadOut());
				}
			}
		}
	}
	
	public IEnumerator WaitForVideo()
	{
		// wait a second for loading scene
		yield return null;
		
		// main menu
		uiManager.Loading(Constants.LOAD_PAGE.HOME, true, true);
	}
	
	// wait a second and loaded out!
	public IEnumerator WaitForLoadOut()
	{
		// waitTime is set to 1.5 before each wait, so any other value given to the field is
		// overwritten.
		waitTime = 1.5f;
		yield return new WaitForSeconds(waitTime);
		
		// play music menu
		AudioManager.Music.Menu();
		
		// if is save data from facebook then call callback directly
		if(FacebookSaveData.isSave)
		{
			FinishLoadedOut();
		}
		else
		{
			ShowButton();
		}
	}
	
	// wait a second and loaded in!
	public IEnumerator WaitForLoadIn()
	{
		waitTime = 1.5f;
		yield return new WaitForSeconds(waitTime);
		FinishLoadedIn();
	}
	
	public void HideButton()
	{
		// disable
		continueButton.controlIsEnabled = false;
		continueButton.gameObject.renderer.enabled = false;
		loadingText.gameObject.renderer.enabled = true;
	}
	
	public void ShowButton()
	{
		// enable
		continueButton.controlIsEnabled = true;
		continueButton.gameObject.renderer.enabled = true;
		loadingText.gameObject.renderer.enabled = false;
	}
	
	/// <summary>
	/// When isLoadOut is true it finishes at once. Otherwise it waits 1.5 s, then loads the level
	/// for the page.
	/// </summary>
	public void ShowLoadedIn(Constants.LOAD_PAGE page, bool isLoadOut)
	{
		// assign start page is
		Constants.START_PAGE = page;
		
		// ready
		if(isLoadOut)
		{
			// direct loaded out
			FinishLoadedOut();
		}
		else
		{
			// call wait for load in
			StartCoroutine(WaitForLoadIn());
		}
	}
	
	/// <summary>
	/// In the menu, only HOME and MODE start anything. In game, every page except GAMEOVER starts
	/// the game.
	/// </summary>
	public void FinishLoadedOut()
	{
		// is Main menu?
		if(uiManager != null)
		{
			// check current screen is
			switch(Constants.START_PAGE)
			{
				case Constants.LOAD_PAGE.HOME:
					uiManager.StartMain();
					break;
				case Constants.LOAD_PAGE.MODE:
					uiManager.StartMode();
					break;
			}
		}
		else
		{
			// is InGame?
			if(uiGameManager != null)
			{
				// check current screen is
				switch(Constants.START_PAGE)
				{
					// if the user came from facebook then call directly game over page
					case Constants.LOAD_PAGE.GAMEOVER:
						uiGameManager.CallGameOverDirectly();
						break;
						
					default:
						uiGameManager.StartGame();
						break;
				}
			}
		}
	}
	
	/// <summary>
	/// HOME and MODE load level 0 and GAME loads level 1. Other pages load nothing.
	/// </summary>
	public void FinishLoadedIn()
	{
		// load level
		switch(Constants.START_PAGE)
		{
			case Constants.LOAD_PAGE.HOME:
			case Constants.LOAD_PAGE.MODE:
				if(Application.CanStreamedLevelBeLoaded(0))
				{
					Application.LoadLevel(0);
				}
				else
				{
					StartCoroutine(CheckLevelLoaded(0));
				}
				break;
			case Constants.LOAD_PAGE.GAME:
				if(Application.CanStreamedLevelBeLoaded(1))
				{
					Application.LoadLevel(1);
				}
				else
				{
					StartCoroutine(CheckLevelLoaded(1));
				}
				break;
		}
	}
	
	/// <summary>
	/// Polls once per frame until the streamed level can be loaded.
	/// </summary>
	private IEnumerator CheckLevelLoaded(int level)
	{
		while(!Application.CanStreamedLevelBeLoaded(level))
		{
			yield return 0;
		}
		Application.LoadLevel(level);
	}
	
}
