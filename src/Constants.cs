/// <summary>
/// Game state shared by every script; statics outlive scene loads.
/// </summary>
public static class Constants {
	
	public enum LOAD_PAGE { HOME, MODE, GAME, GAMEOVER };
	
	// -------------------------------------------------
	// Session
	// -------------------------------------------------
	public static LOAD_PAGE START_PAGE = LOAD_PAGE.HOME;
	public static bool IS_LOADED = false;
	public static bool IS_LOADED_GAME = false;
	public static bool IS_HELP_SCENE = false;
	public static bool b_isOpenFeint = false;
	public static bool b_isFirstStart = false;
	public static bool b_isAlreadyStarted = false;
	
	public static string s_currentMode = "BEGINNER";
	
	// atlases and tips, loaded once by LoadingScene
	public static LoadSubTexture loadSubText;
	public static LoadTips loadTip;
	public static FruitFacts fact;
	public static bool b_loadedFact = false;
	
	// distance between two score ticks
	public static float f_distancePoint = 10.0f;
	// background scroll carried from scene to scene
	public static float f_lastMovement = 0.0f;
	
	// collectable types of the current mode (ObjectManager)
	public static int[] a_inFruitsType = new int[0];
	
	// -------------------------------------------------
	// Race
	// -------------------------------------------------
	public static bool IS_GAME_START = false;
	public static bool IS_GAME_OVER = false;
	public static bool IS_GAME_PAUSE = false;
	
	public static int in_currentScore = 0;
	public static int in_currentLap = 1;
	
	public static bool b_isDoublePoint = false;
	public static bool b_isSlipping = false;
	public static bool b_isNoDamage = false;
	public static bool b_isHitObstacles = false;
	
	public static int in_logoCount = 0;
	public static int in_wrenchCount = 0;
	public static int in_countFruit = 0;
	public static int in_fruitType = -1;
	
	// fruit collected this race
	public static int in_grapeFruit = 0;
	public static int in_lemon = 0;
	public static int in_lime = 0;
	public static int in_orange = 0;
	public static int in_pummelo = 0;
	public static int in_bOrange = 0;
	public static int in_cara = 0;
	
	/// <summary>
	/// Puts the race values back to their start state; called at each race start.
	/// </summary>
	public static void ResetValue()
	{
		in_currentScore = 0;
		in_currentLap = 1;
		
		b_isDoublePoint = false;
		b_isSlipping = false;
		b_isNoDamage = false;
		b_isHitObstacles = false;
		
		in_logoCount = 0;
		in_wrenchCount = 0;
		in_countFruit = 0;
		in_fruitType = -1;
		
		in_grapeFruit = 0;
		in_lemon = 0;
		in_lime = 0;
		in_orange = 0;
		in_pummelo = 0;
		in_bOrange = 0;
		in_cara = 0;
	}
}
