/*
 * Holds the game's saved progress in static fields and moves it to and from Unity's PlayerPrefs
 * under keys that all start with CALTENO_SPEEDWAY_AN. LoadGameData should run before the getters
 * and mode checks, because until then every field keeps its initializer value. Gameplay code
 * changes the public counters and calls IsBestScore, SetBestScore or IsUnlock, which alter memory
 * only. Those changes reach storage when SaveGameData, SaveTipData or SaveLaunchOF writes them and
 * calls PlayerPrefs.Save, while the fruit total and achievement type are saved at once by their
 * own update methods. Modes progress in the order BEGINNER, NOVICE, ADVANCED, EXPERT, MASTER.
 */
using UnityEngine;


/**
 * GameData - this class provides access to the game states and fruits.
 */
public static class GameData
{

	/// <summary>
	/// LoadGameData sets this to a fixed value instead of reading it back from PlayerPrefs;
	/// SaveAchType replaces it and writes it under the ACHIEVEMENT key.
	/// </summary>
	private static string currentAchievement = string.Empty;
	
	//Prefs data
	public static string currentUnlockMode = "BEGINNER";
	/// <summary>
	/// Per-mode tip strings, read by LoadGameData and written together by SaveTipData; a missing
	/// key loads as an empty string.
	/// </summary>
	public static string tipBeginner = string.Empty;
	public static string tipNovice = string.Empty;
	public static string tipAdvanced = string.Empty;
	public static string tipExpert = string.Empty;
	public static string tipMaster = string.Empty;
	
	/// <summary>
	/// Changed only by UpdateCitrusCollector, which saves it under its own key; SaveGameData does
	/// not write it.
	/// </summary>
	private static int totalFruits;
	/// <summary>
	/// Best score per mode, reached by mode name through GetBestScore, SetBestScore and
	/// IsBestScore; only SaveGameData persists them.
	/// </summary>
	private static int bestScoreBeginner;
	private static int bestScoreNovice;
	private static int bestScoreAdvanced;
	private static int bestScoreExpert;
	private static int bestScoreMaster;
	
	//FRUITS 
	public static int in_grapeFruit = 0;
	/// <summary>
	/// Fruit counts; IsAllFruits treats a count of 1 or more as collected. Three are stored under
	/// keys that differ from the field name: in_bOrange as FRUIT_BLOOD, in_orange as FRUIT_VALENCIA
	/// and in_persianLime as FRUIT_PLIME.
	/// </summary>
	public static int in_lemon = 0;
	public static int in_lime = 0;
	public static int in_pummelo = 0;
	public static int in_orange = 0;
	public static int in_cara = 0;
	public static int in_bOrange = 0;
	public static int in_persianLime = 0;
	public static int in_navel = 0;
	public static int in_rioStar = 0;
	public static int in_meloGold = 0;
	public static int in_sweetie = 0;
	public static int in_orlando = 0;
	public static int in_minneloa = 0;
	public static int in_fairchild = 0;	
	public static int in_dancy = 0;
	public static int in_satsuma = 0;
	public static int in_royal = 0;
	public static int in_honey = 0;
	public static int in_pixie = 0;
	public static int in_nugget = 0;
	public static int in_shatsa = 0;
	public static int in_murcott = 0;
	
	//MATCH STATISTICS
	public static int currentLap = 0;
	public static int totalLap = 0; //total lap player has played (regardless of score)
	/// <summary>
	/// Nothing in this class changes these two counters; SaveGameData persists them and
	/// LoadGameData restores them.
	/// </summary>
	public static int crashTotal = 0;
	public static int noFuelTotal = 0;
	/// <summary>
	/// Stored as the int 1 or 0 because PlayerPrefs has no bool type; on load, any other stored
	/// number reads as false.
	/// </summary>
	public static bool b_isFirstLaunchOF = false;


	/// <summary>
	/// Reads every saved key, falling back per key to BEGINNER, an empty string or 0 when the key
	/// is absent, so a first run with no save starts from a clean state. Each key string here must
	/// match the one used by the matching save method, or a value would be written but never read
	/// back.
	/// </summary>
	public static void LoadGameData()
	{	
		// The ACHIEVEMENT key written by SaveAchType is not read here, so each load starts
		// GetAchType from this fixed value.
		currentAchievement = "OPEN_FEINT";
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANFIRST_LAUNCH_OF")){
			b_isFirstLaunchOF = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFIRST_LAUNCH_OF")==1;
		}
		else{
			b_isFirstLaunchOF = false;			
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANCURRENT_MODE")){
			// A stored empty mode is treated like a missing one, so currentUnlockMode never loads
			// as empty; any other stored string is accepted as is, even one outside the five mode
			// names.
			if(PlayerPrefs.GetString("CALTENO_SPEEDWAY_ANCURRENT_MODE") == string.Empty){
				currentUnlockMode = "BEGINNER";
			}
			else{
				currentUnlockMode = PlayerPrefs.GetString("CALTENO_SPEEDWAY_ANCURRENT_MODE");
			}
		}
		else{
			currentUnlockMode = "BEGINNER";
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANTIPBEGINNER")){
			tipBeginner = PlayerPrefs.GetString("CALTENO_SPEEDWAY_ANTIPBEGINNER");
		}
		else{
			tipBeginner = string.Empty;			
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANTIPNOVICE")){
			tipNovice = PlayerPrefs.GetString("CALTENO_SPEEDWAY_ANTIPNOVICE");
		}
		else{
			tipNovice = string.Empty;			
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANTIPADVANCED")){
			tipAdvanced = PlayerPrefs.GetString("CALTENO_SPEEDWAY_ANTIPADVANCED");
		}
		else{
			tipAdvanced = string.Empty;			
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANTIPEXPERT")){
			tipExpert = PlayerPrefs.GetString("CALTENO_SPEEDWAY_ANTIPEXPERT");
		}
		else{
			tipExpert = string.Empty;			
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANTIPMASTER")){
			tipMaster = PlayerPrefs.GetString("CALTENO_SPEEDWAY_ANTIPMASTER");
		}
		else{
			tipMaster = string.Empty;			
		}
		
		// Missing best scores default to 0, so any positive first score beats them in IsBestScore.
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANBEGINNERBEST_SCORE")){
			bestScoreBeginner = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANBEGINNERBEST_SCORE");
		}
		else{
			bestScoreBeginner = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANNOVICEBEST_SCORE")){
			bestScoreNovice = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANNOVICEBEST_SCORE");
		}
		else{
			bestScoreNovice = 0;			
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANADVANCEDBEST_SCORE")){
			bestScoreAdvanced = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANADVANCEDBEST_SCORE");
		}
		else{
			bestScoreAdvanced = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANEXPERTBEST_SCORE")){
			bestScoreExpert = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANEXPERTBEST_SCORE");
		}
		else{
			bestScoreExpert = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANMASTERBEST_SCORE")){
			bestScoreMaster = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANMASTERBEST_SCORE");
		}
		else{
			bestScoreMaster = 0;
		}
		
		// The lap count survives restarts through this key; IsUnlock resets it to 0 whenever it
		// promotes the mode.
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANCURRENT_LAP")){
			currentLap = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANCURRENT_LAP");
		}
		else{
			currentLap = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANLAP_TOTAL")){
			totalLap = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANLAP_TOTAL");
		}
		else{
			totalLap = 0;
		}
		
		// Restores the total that UpdateCitrusCollector saves on each increment.
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANTOTAL_FRUITS")){
			totalFruits = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANTOTAL_FRUITS");
		}
		else{
			totalFruits = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANTOTAL_CRASH")){
			crashTotal = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANTOTAL_CRASH");
		}
		else{
			crashTotal = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANTOTAL_NO_FUEL")){
			noFuelTotal = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANTOTAL_NO_FUEL");
		}
		else{
			noFuelTotal = 0;
		}
		
		// Fruit keys are read in alphabetical order of key name, not field order; the first one
		// fills in_bOrange from FRUIT_BLOOD.
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANFRUIT_BLOOD")){
			in_bOrange = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFRUIT_BLOOD");
		}
		else{
			in_bOrange = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANFRUIT_CARA")){
			in_cara = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFRUIT_CARA");
		}
		else{
			in_cara = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANFRUIT_DANCY")){
			in_dancy = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFRUIT_DANCY");
		}
		else{
			in_dancy = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANFRUIT_FAIRCHILD")){
			in_fairchild = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFRUIT_FAIRCHILD");
		}
		else{
			in_fairchild = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANFRUIT_GRAPEFRUIT")){
			in_grapeFruit = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFRUIT_GRAPEFRUIT");
		}
		else{
			in_grapeFruit = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANFRUIT_HONEY")){
			in_honey = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFRUIT_HONEY");
		}
		else{
			in_honey = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANFRUIT_LEMON")){
			in_lemon = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFRUIT_LEMON");
		}
		else{
			in_lemon = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANFRUIT_LIME")){
			in_lime = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFRUIT_LIME");
		}
		else{
			in_lime = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANFRUIT_MELOGOLD")){
			in_meloGold = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFRUIT_MELOGOLD");
		}
		else{
			in_meloGold = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANFRUIT_MINNELOA")){
			in_minneloa = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFRUIT_MINNELOA");
		}
		else{
			in_minneloa = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANFRUIT_MURCOTT")){
			in_murcott = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFRUIT_MURCOTT");
		}
		else{
			in_murcott = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANFRUIT_NAVEL")){
			in_navel = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFRUIT_NAVEL");
		}
		else{
			in_navel = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANFRUIT_NUGGET")){
			in_nugget = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFRUIT_NUGGET");
		}
		else{
			in_nugget = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANFRUIT_ORLANDO")){
			in_orlando = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFRUIT_ORLANDO");
		}
		else{
			in_orlando = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANFRUIT_PIXIE")){
			in_pixie = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFRUIT_PIXIE");
		}
		else{
			in_pixie = 0;
		}
		
		// in_persianLime uses the shortened key FRUIT_PLIME, the same one SaveGameData writes.
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANFRUIT_PLIME")){
			in_persianLime = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFRUIT_PLIME");
		}
		else{
			in_persianLime = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANFRUIT_PUMMELO")){
			in_pummelo = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFRUIT_PUMMELO");
		}
		else{
			in_pummelo = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANFRUIT_RIOSTAR")){
			in_rioStar = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFRUIT_RIOSTAR");
		}
		else{
			in_rioStar = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANFRUIT_ROYAL")){
			in_royal = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFRUIT_ROYAL");
		}
		else{
			in_royal = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANFRUIT_SATSUMA")){
			in_satsuma = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFRUIT_SATSUMA");
		}
		else{
			in_satsuma = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANFRUIT_SHATSA")){
			in_shatsa = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFRUIT_SHATSA");
		}
		else{
			in_shatsa = 0;
		}
		
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANFRUIT_SWEETIE")){
			in_sweetie = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFRUIT_SWEETIE");
		}
		else{
			in_sweetie = 0;
		}
		
		// in_orange is stored under FRUIT_VALENCIA in both load and save.
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANFRUIT_VALENCIA")){
			in_orange = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFRUIT_VALENCIA");
		}
		else{
			in_orange = 0;
		}
	}
		
	
	/// <summary>
	/// True only when all 23 fruit counters are at least 1; a single zero, for example in_murcott,
	/// makes it false. It reads memory only, so unsaved counts already take part.
	/// </summary>
	public static bool IsAllFruits()
	{
		if(in_bOrange>=1 && in_cara>=1 && in_dancy>=1 && in_fairchild>=1 && in_grapeFruit>=1 && in_honey>=1 && in_lemon>=1 && in_lime>=1 && in_meloGold>=1 && in_minneloa>=1 && 
			in_murcott>=1 && in_navel>=1 && in_nugget>=1 && in_orange>=1 && in_orlando>=1 && in_persianLime>=1 && in_pixie>=1 && in_pummelo>=1 && in_rioStar>=1 && in_royal>=1 && in_satsuma>=1 && 
			in_shatsa>=1 && in_sweetie>=1)
		{
			return true;	
		}
		return false;
	}
	
	/// <summary>
	/// Adds one and saves at once, so the total persists even if SaveGameData is never called
	/// afterwards.
	/// </summary>
	public static void UpdateCitrusCollector()
	{
		totalFruits+=1;
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANTOTAL_FRUITS",totalFruits);
		PlayerPrefs.Save();	
	}
	
	/// <summary>
	/// Returns the in-memory total, which stays 0 until LoadGameData has read the saved value.
	/// </summary>
	public static int GetCitrusCollector()
	{
		return totalFruits;	
	}
	
	/// <summary>
	/// Keeps the type in memory for GetAchType and saves it immediately.
	/// </summary>
	public static void SaveAchType(string type)
	{
		currentAchievement = type;
		PlayerPrefs.SetString("CALTENO_SPEEDWAY_ANACHIEVEMENT", currentAchievement);
		PlayerPrefs.Save();
	}
	
	public static string GetAchType()
	{
		return currentAchievement;	
	}
		
	/// <summary>
	/// Writes whatever b_isFirstLaunchOF holds as 1 or 0, so the flag must be set before calling.
	/// </summary>
	public static void SaveLaunchOF()
	{
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFIRST_LAUNCH_OF", b_isFirstLaunchOF ? 1 : 0);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Writes all five tip strings together and flushes them with one Save.
	/// </summary>
	public static void SaveTipData()
	{
		PlayerPrefs.SetString("CALTENO_SPEEDWAY_ANTIPBEGINNER", tipBeginner);
		PlayerPrefs.SetString("CALTENO_SPEEDWAY_ANTIPNOVICE", tipNovice);
		PlayerPrefs.SetString("CALTENO_SPEEDWAY_ANTIPADVANCED", tipAdvanced);
		PlayerPrefs.SetString("CALTENO_SPEEDWAY_ANTIPEXPERT", tipExpert);
		PlayerPrefs.SetString("CALTENO_SPEEDWAY_ANTIPMASTER", tipMaster);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Writes mode, best scores, lap and failure counters and every fruit count, then one Save
	/// flushes them. totalFruits and the achievement type are left out because their own methods
	/// save them.
	/// </summary>
	public static void SaveGameData()
	{
		PlayerPrefs.SetString("CALTENO_SPEEDWAY_ANCURRENT_MODE",currentUnlockMode);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANBEGINNERBEST_SCORE",bestScoreBeginner);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANNOVICEBEST_SCORE",bestScoreNovice);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANADVANCEDBEST_SCORE",bestScoreAdvanced);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANEXPERTBEST_SCORE",bestScoreExpert);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANMASTERBEST_SCORE",bestScoreMaster);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANCURRENT_LAP",currentLap);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANLAP_TOTAL",totalLap);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANTOTAL_CRASH",crashTotal);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANTOTAL_NO_FUEL",noFuelTotal);
		
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFRUIT_BLOOD",in_bOrange);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFRUIT_CARA",in_cara);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFRUIT_DANCY",in_dancy);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFRUIT_FAIRCHILD",in_fairchild);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFRUIT_GRAPEFRUIT",in_grapeFruit);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFRUIT_HONEY",in_honey);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFRUIT_LEMON",in_lemon);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFRUIT_LIME",in_lime);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFRUIT_MELOGOLD",in_meloGold);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFRUIT_MINNELOA",in_minneloa);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFRUIT_MURCOTT",in_murcott);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFRUIT_NAVEL",in_navel);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFRUIT_NUGGET",in_nugget);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFRUIT_ORLANDO",in_orlando);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFRUIT_PIXIE",in_pixie);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFRUIT_PLIME",in_persianLime);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFRUIT_PUMMELO",in_pummelo);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFRUIT_RIOSTAR",in_rioStar);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFRUIT_ROYAL",in_royal);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFRUIT_SATSUMA",in_satsuma);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFRUIT_SHATSA",in_shatsa);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFRUIT_SWEETIE",in_sweetie);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFRUIT_VALENCIA",in_orange);	
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// The switch compares exact strings, so an unknown name or one in a different case returns 0.
	/// </summary>
	public static int GetBestScore(string mode)
	{
		switch(mode)
		{
			case "BEGINNER":
				return bestScoreBeginner;
			case "NOVICE":
				return bestScoreNovice;
			case "ADVANCED":
				return bestScoreAdvanced;
			case "EXPERT":
				return bestScoreExpert;
			case "MASTER":
				return bestScoreMaster;
			default:
				return 0;
		}	
	}
	
	/// <summary>
	/// Overwrites without comparing, so it can lower a best score; an unknown mode changes nothing.
	/// Nothing is saved until SaveGameData.
	/// </summary>
	public static void SetBestScore(int score, string mode)
	{
		switch(mode)
		{
			case "BEGINNER":
				bestScoreBeginner = score;
				break;
			case "NOVICE":
				bestScoreNovice = score;
				break;
			case "ADVANCED":
				bestScoreAdvanced = score;
				break;
			case "EXPERT":
				bestScoreExpert = score;
				break;
			case "MASTER":
				bestScoreMaster = score;
				break;
		}
	}
	
	/// <summary>
	/// Replaces the stored best only when score is strictly greater and reports whether it did, so
	/// a tie returns false. Example: best ADVANCED 120, score 150 sets it to 150 and returns true;
	/// a second call with 150 returns false. The new value stays in memory until SaveGameData.
	/// </summary>
	public static bool IsBestScore(int score, string mode)
	{
		bool isChange= false;
		switch(mode)
		{
			case "BEGINNER":
				if(score> bestScoreBeginner){
					bestScoreBeginner = score;
					isChange = true;
				}
				break;
			case "NOVICE":
				if(score> bestScoreNovice){
					bestScoreNovice = score;
					isChange = true;
				}
				break;
			case "ADVANCED":
				if(score > bestScoreAdvanced){
					bestScoreAdvanced = score;
					isChange = true;
				}
				break;
			case "EXPERT":
				if(score > bestScoreExpert){
					bestScoreExpert = score;
					isChange = true;
				}
				break;
			case "MASTER":
				if(score > bestScoreMaster){
					bestScoreMaster = score;
					isChange = true;
				}
				break;
		}
		
		return isChange;
	}

	//check if this mode has the access to the next mode
	public static bool IsUnlock(string mode)
	{
		// Promotes currentUnlockMode by one step only when the mode just played equals the current
		// unlock mode and Constants.in_currentScore reaches the unlock value
		// XmlParser.GetObjectsByMode gives for the next mode. Example: unlock mode BEGINNER,
		// NOVICE unlock 300, score 300 sets NOVICE, resets currentLap to 0 and returns true;
		// replaying BEGINNER later returns false because the unlock mode no longer matches.
		switch(mode)
		{
			case "BEGINNER":
				if(currentUnlockMode == "BEGINNER" && Constants.in_currentScore >= XmlParser.GetObjectsByMode("NOVICE").unlock)
			    {
					currentUnlockMode = "NOVICE";
					currentLap = 0;
					return true;	
				}
				break;
			case "NOVICE":
				if(currentUnlockMode == "NOVICE" && Constants.in_currentScore >= XmlParser.GetObjectsByMode("ADVANCED").unlock)
				{
					currentUnlockMode = "ADVANCED";
					currentLap = 0;
					return true;
				}
				break;
			case "ADVANCED":
				if(currentUnlockMode == "ADVANCED" && Constants.in_currentScore >= XmlParser.GetObjectsByMode("EXPERT").unlock)
				{	
					currentUnlockMode = "EXPERT";
					currentLap = 0;
					return true;
				}
				break;
			case "EXPERT":
				if(currentUnlockMode == "EXPERT" && Constants.in_currentScore >= XmlParser.GetObjectsByMode("MASTER").unlock)
				{
					currentUnlockMode = "MASTER";
					currentLap = 0;
					return true;
				}
				break;
			default:
				// Any other mode name, MASTER included, sets the unlock mode to MASTER and returns
				// false.
				currentUnlockMode = "MASTER";
				break;
		}
		return false;
	}
	
	//check if the next mode is ready
	public static bool IsNextModeReady(string mode)
	{
		// Returns true when currentUnlockMode is already past the given mode, by checking it is
		// neither that mode nor one before it. Example: with unlock mode ADVANCED, BEGINNER and
		// NOVICE give true and ADVANCED gives false. MASTER and unknown names give false, while a
		// currentUnlockMode outside the five names counts as past every mode.
		switch(mode)
		{
		case "BEGINNER":
			if(currentUnlockMode != "BEGINNER")
			{
				return true;
			}
			break;
		case "NOVICE":
			if(currentUnlockMode != "BEGINNER" && currentUnlockMode != "NOVICE")
			{
				return true;
			}
			break;
		case "ADVANCED":
			if(currentUnlockMode != "BEGINNER" && currentUnlockMode != "NOVICE" && currentUnlockMode != "ADVANCED")
			{
				return true;
			}
			break;
		case "EXPERT":
			if(currentUnlockMode != "BEGINNER" && currentUnlockMode != "NOVICE" 
				&& currentUnlockMode != "ADVANCED" && currentUnlockMode != "EXPERT")
			{
				return true;
			}
			break;
		default:
			break;	
		}
		return false;
	}
}
