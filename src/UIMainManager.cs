/*
 * Controls the main menu: it switches panels through the required UIPanelManager, keeps the
 * background moving, logs page views, plays click sounds and starts game loading when a difficulty
 * is picked. Loading has three entries: first startup, animated load-in and immediate load-out.
 * First startup goes through StartMain, which shows the main panel at once on later visits and
 * otherwise runs WaitForInit to set up the achievement service before showing it. Static flags in
 * Constants (already started, first start, help scene, current mode) carry state across scenes and
 * guard the one-time setup.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UIPanelManager))]
public class UIMainManager : MonoBehaviour
{
    /// <summary>
    /// Each value is cast to int and passed to UIPanelManager as a panel index, so the order must
    /// match the panel manager's setup.
    /// </summary>
    private enum PANEL
    {
        MAIN,
        MODE,
        INFO,
        HELP,
        ACHIEVEMENT,
        LOADING
    }

    /// <summary>
    /// Instantiated at most once, guarded by Constants.b_isFirstStart.
    /// </summary>
    public GameObject openFeint;
    public GameObject gameCenter;

    private PANEL currentPanel;
    private UIPanelManager panelMrg;
    private DotControl dotControl;
    private LoadingScene loadScene;
    private UIModeSelect uiModeSelect;
    private GameObject overlay;
    private CitrusFact uiFact;

    /// <summary>
    /// Saved by Loading so ClickLoadOut can replay the same page with the out transition.
    /// </summary>
    private Constants.LOAD_PAGE currentLoadPage;
    private AudioButton audioButton;

    private AutoMovingBackground movingBackground;

    private void Awake()
    {
        // Found by name; Start hides it, and WaitForInit shows it only while setup runs.
        overlay = GameObject.Find("Overlay");
        // May be null, which ClickAudio checks before use.
        audioButton = FindObjectOfType(typeof(AudioButton)) as AudioButton;

        loadScene = GetComponentInChildren<LoadingScene>();
        uiModeSelect = GetComponentInChildren<UIModeSelect>();
        panelMrg = GetComponent<UIPanelManager>();
        dotControl = GetComponentInChildren<DotControl>();
        movingBackground = GetComponentInChildren<AutoMovingBackground>();
        uiFact = GetComponentInChildren<CitrusFact>();
    }

    private void Start()
    {
        // The overlay starts hidden, and each menu start stores the default achievement type.
        ActivateOverlay(false);

        //init
        GameData.SaveAchType("OPEN_FEINT");
    }

    /// <summary>
    /// The overlay and each of its direct children are switched; deeper descendants are left as
    /// they are.
    /// </summary>
    private void ActivateOverlay(bool isActive)
    {
        overlay.active = isActive;
        foreach (Transform child in overlay.transform)
        {
            child.gameObject.active = isActive;
        }
    }

    /// <summary>
    /// With isFirstLoad, the loading panel snaps in and out and StartMain follows. With isLoadOut,
    /// the loading panel only snaps in. Otherwise music stops, the loading button hides, the panel
    /// animates in and the load-in starts.
    /// </summary>
    public void Loading(Constants.LOAD_PAGE page, bool isLoadOut, bool isFirstLoad)
    {
        currentLoadPage = page;
        currentPanel = PANEL.LOADING;

        Constants.IS_HELP_SCENE = false;

        //start moving background
        if (!movingBackground.isMoving)
            movingBackground.StartMoving();

        if (!isFirstLoad)
        {
            if (isLoadOut)
                panelMrg.BringInImmediate((int)currentPanel);
            else
            {
                AudioManager.Music.Stop();
                loadScene.HideButton();
                panelMrg.BringIn((int)currentPanel);
                loadScene.ShowLoadedIn(currentLoadPage, isLoadOut);
            }
        }
        else
        {
            panelMrg.BringInImmediate((int)currentPanel);
            panelMrg.DismissImmediate();
            //first time startup
            StartMain();
        }
    }

    /// <summary>
    /// Brings in the same loading panel as a load-in, then WaitCallBack goes straight to scene 1
    /// instead of the menu.
    /// </summary>
    public void CallBackFromFacebook()
    {
        uiModeSelect.Init();
        if (!movingBackground.isMoving)
            movingBackground.StartMoving();

        currentPanel = PANEL.LOADING;

        loadScene.HideButton();
        panelMrg.BringIn((int)currentPanel);

        StartCoroutine(WaitCallBack());
    }

    private IEnumerator WaitCallBack()
    {
        // A zero wait still moves the rest to a later frame, after the panel has begun coming in.
        yield return new WaitForSeconds(0.0f);

        //call load game scene
        Constants.b_isOpenFeint = true;
        // Service setup runs once per session; WaitForInit checks the same flag, so whichever runs
        // first does it.
        if (!Constants.b_isFirstStart)
        {
            Constants.b_isFirstStart = true;
            Instantiate(openFeint);
            OpenFeint.Init("Calteno Speedway",
                            "YOUR_OPENFEINT_PRODUCT_KEY",
                            "YOUR_OPENFEINT_PRODUCT_SECRET",
                            "YOUR_OPENFEINT_APP_ID",
                            OpenFeint.eCloudRegion.AUTO_SELECT);
        }

        // In streamed builds scene 1 may not be ready yet; CheckLevelLoaded then polls once per
        // frame until it is.
        if (Application.CanStreamedLevelBeLoaded(1))
            Application.LoadLevel(1);
        else
            StartCoroutine(CheckLevelLoaded(1));
    }

    IEnumerator CheckLevelLoaded(int level)
    {
        while (!Application.CanStreamedLevelBeLoaded(level))
            yield return 0;

        Application.LoadLevel(level);
    }

    public void StartMain()
    {
        uiModeSelect.Init();
        if (!movingBackground.isMoving)
            movingBackground.StartMoving();

        // The first visit takes WaitForInit's delayed setup; later visits show the main panel and
        // menu music at once.
        if (Constants.b_isAlreadyStarted)
        {
            ShowPanel(PANEL.MAIN);
            AudioManager.Music.Menu();

            return;
        }
        else
        {
            Constants.b_isAlreadyStarted = true;
            StartCoroutine(WaitForInit());
        }
    }

    public void StartMode()
    {
        uiModeSelect.Init();
        if (!movingBackground.isMoving)
            movingBackground.StartMoving();
        ShowPanel(PANEL.MODE);
        AudioManager.Music.Menu();
    }

    /// <summary>
    /// Every panel switch goes through here so that IS_HELP_SCENE matches the panel; the help page
    /// also resets the dot control.
    /// </summary>
    private void ShowPanel(PANEL type)
    {
        currentPanel = type;

        //use custom dot control
        if (currentPanel == PANEL.HELP)
        {
            Constants.IS_HELP_SCENE = true;
            dotControl.SetDefault();
        }
        else
        {
            Constants.IS_HELP_SCENE = false;
        }

        panelMrg.BringIn((int)currentPanel);
    }

    #region -------Buttons-----
    public void ClickLoadOut()
    {
        AudioManager.Sound.Click();

        // Reuses the page saved by the last Loading call, with the out flag set.
        loadScene.ShowLoadedIn(currentLoadPage, true);
    }

    public void ClickOF()
    {
        Google.analytics.logPageView("/CALTENO_SPEEDWAY_AN-CHOOSE_OPENFEINT");
        AudioManager.Sound.Click();

        // The choice is stored, the panel animates away, and WaitForInit shows the main panel
        // after about 2.5 seconds, that is 1.0 plus 1.5.
        GameData.SaveAchType("OPEN_FEINT");

        panelMrg.Dismiss();
        StartCoroutine(WaitForInit());
    }

    public void ClickGC()
    {
        Google.analytics.logPageView("/CALTENO_SPEEDWAY_AN-CHOOSE_GAMECENTER");
        AudioManager.Sound.Click();

        GameData.SaveAchType("GAME_CENTER");

        panelMrg.Dismiss();
        StartCoroutine(WaitForInit());
    }    

    private IEnumerator WaitForInit()
    {
        // The overlay covers the screen for the whole wait and is hidden at the end.
        ActivateOverlay(true);
        //wait for achievement init
        yield return new WaitForSeconds(1.0f);

        //call load openfeint
        Constants.b_isOpenFeint = true;
        if (!Constants.b_isFirstStart)
        {
            Constants.b_isFirstStart = true;
            Instantiate(openFeint);
            OpenFeint.Init("Calteno Speedway",
                            "YOUR_OPENFEINT_PRODUCT_KEY",
                            "YOUR_OPENFEINT_PRODUCT_SECRET",
                            "YOUR_OPENFEINT_APP_ID",
                            OpenFeint.eCloudRegion.AUTO_SELECT);
        }

        yield return new WaitForSeconds(1.5f);

        ShowPanel(PANEL.MAIN);
        AudioManager.Music.Menu();
        ActivateOverlay(false);
    }

    public void ClickMain()
    {
        AudioManager.Sound.Click();
        ShowPanel(PANEL.MAIN);
    }

    public void ClickPlay()
    {
        Google.analytics.logPageView("/CALTENO_SPEEDWAY_AN-SELECTION_PAGE");
        AudioManager.Sound.Click();
        ShowPanel(PANEL.MODE);
    }

    public void ClickInfo()
    {
        Google.analytics.logPageView("/CALTENO_SPEEDWAY_AN-INFO_PAGE");
        AudioManager.Sound.Click();
        ShowPanel(PANEL.INFO);
    }

    public void ClickHelp()
    {
        Google.analytics.logPageView("/CALTENO_SPEEDWAY_AN-HELP_PAGE");
        AudioManager.Sound.Click();
        ShowPanel(PANEL.HELP);

        //unlock need help achievement
        Achievement.NeedHelp();
    }

    public void ClickAudio()
    {
        AudioManager.Sound.Click();
        if (audioButton != null)
            audioButton.ClickAudio();
    }

    public void ClickAchieve()
    {
        Google.analytics.logPageView("/CALTENO_SPEEDWAY_AN-ACHIEVEMENT_PAGE");
        AudioManager.Sound.Click();

        // Nothing opens until WaitForInit or WaitCallBack has set the service flag. The first
        // launch opens the default dashboard and saves that it happened; later launches go to the
        // achievements page.
        if (Constants.b_isOpenFeint)
        {
            if (GameData.b_isFirstLaunchOF)
            {
                OpenFeint.LaunchDashboard(OpenFeint.eDashboardPage.ACHIEVEMENTS);
            }
            else
            {
                GameData.b_isFirstLaunchOF = true;
                GameData.SaveLaunchOF();
                OpenFeint.LaunchDashboard();
            }

        }
    }

    public void ClickLeader()
    {
        Google.analytics.logPageView("/CALTENO_SPEEDWAY_AN-LEADER_PAGE");
        AudioManager.Sound.Click();

        // Same first-launch rule as ClickAchieve, but later launches open the leaderboards.
        if (Constants.b_isOpenFeint)
        {
            if (GameData.b_isFirstLaunchOF)
            {
                OpenFeint.LaunchDashboard(OpenFeint.eDashboardPage.LEADERBOARDS);
            }
            else
            {
                GameData.b_isFirstLaunchOF = true;
                GameData.SaveLaunchOF();
                OpenFeint.LaunchDashboard();
            }
        }
    }

    public void ClickReplayVideo()
    {
        AudioManager.Sound.Click();
        // Plays a bundled movie full screen on a black background; any input cancels it.
        Handheld.PlayFullScreenMovie("Calteno.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
    }

    public void ClickCalteno()
    {
        Application.OpenURL("http://www.calteno.com");
    }

    public void ClickFacebook()
    {
        Application.OpenURL("http://www.facebook.com/Calteno");
    }

    public void ClickTwitter()
    {
        Application.OpenURL("http://twitter.com/calteno");
    }

    public void ClickYoutube()
    {
        Application.OpenURL("http://www.youtube.com/calteno");
    }

    /// <summary>
    /// Each difficulty button stores its mode as a string in Constants, sets up the fruit slices
    /// and loads the game scene through the animated load-in path.
    /// </summary>
    public void ClickBeginner()
    {
        Google.analytics.logPageView("/CALTENO_SPEEDWAY_AN-PLAY_BEGINNER");
        AudioManager.Sound.Click();
        Constants.s_currentMode = "BEGINNER";
        uiFact.SetupSlice(true);
        Loading(Constants.LOAD_PAGE.GAME, false, false);
    }

    public void ClickNovice()
    {
        Google.analytics.logPageView("/CALTENO_SPEEDWAY_AN-PLAY_NOVICE");
        AudioManager.Sound.Click();
        Constants.s_currentMode = "NOVICE";
        uiFact.SetupSlice(true);
        Loading(Constants.LOAD_PAGE.GAME, false, false);
    }

    public void ClickAdvanced()
    {
        Google.analytics.logPageView("/CALTENO_SPEEDWAY_AN-PLAY_ADVANCED");
        AudioManager.Sound.Click();
        Constants.s_currentMode = "ADVANCED";
        uiFact.SetupSlice(true);
        Loading(Constants.LOAD_PAGE.GAME, false, false);
    }

    public void ClickExpert()
    {
        Google.analytics.logPageView("/CALTENO_SPEEDWAY_AN-PLAY_EXPERT");
        AudioManager.Sound.Click();
        Constants.s_currentMode = "EXPERT";
        uiFact.SetupSlice(true);
        Loading(Constants.LOAD_PAGE.GAME, false, false);
    }

    /// <summary>
    /// Same flow as the other difficulty buttons, storing the MASTER name.
    /// </summary>
    public void ClickMaster()
    {
        Google.analytics.logPageView("/CALTENO_SPEEDWAY_AN-PLAY_MASTER");
        AudioManager.Sound.Click();
        Constants.s_currentMode = "MASTER";
        uiFact.SetupSlice(true);
        Loading(Constants.LOAD_PAGE.GAME, false, false);
    }

    #endregion ---Buttons---
}
