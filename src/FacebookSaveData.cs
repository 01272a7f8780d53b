/*
 * Keeps one saved run in PlayerPrefs (lap, score, mode and two unlock flags) and exposes it
 * through read-only static properties. LoadData copies the stored values into the static fields,
 * SaveData writes only to PlayerPrefs, and ClearData wipes both. Because SaveData leaves the
 * fields alone, the properties show new values only after LoadData runs again.
 */
using UnityEngine;

public static class FacebookSaveData {
	
	private static bool b_isFacebookSave;
	private static int in_lastScore;
	private static int in_lastLap;
	private static int in_unlockScore;
	private static int in_unlockMode;
	private static string s_mode = "BEGINNER";
	
	public static bool isSave {
		get { return b_isFacebookSave; }
	}
	public static int score {
		get { return in_lastScore; }
	}
	
	public static int lap {
		get { return in_lastLap; }
	}
	
	/// <summary>
	/// The unlock flags are stored as ints, and only a stored 1 reads as true.
	/// </summary>
	public static bool unlockScore {
		get { return in_unlockScore == 1; }
	}
	
	public static bool unlockMode {
		get { return in_unlockMode == 1; }
	}
	
	public static string currentMode {
		get { return s_mode; }
	}
	
	public static void LoadData() {
		if (PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANFACEBOOK_SAVE")) {
			b_isFacebookSave = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFACEBOOK_SAVE", 0) == 1;
		}
		else {
			b_isFacebookSave = false;
		}
		
		// Without the save flag the fields keep whatever they already held; a missing mode key
		// loads as an empty string.
		if (b_isFacebookSave) {
			in_lastLap = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFACEBOOK_LAP", 0);
			in_lastScore = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFACEBOOK_SCORE", 0);
			in_unlockScore = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFACEBOOK_UNLOCKSCORE", 0);
			in_unlockMode = PlayerPrefs.GetInt("CALTENO_SPEEDWAY_ANFACEBOOK_UNLOCKMODE", 0);
			s_mode = PlayerPrefs.GetString("CALTENO_SPEEDWAY_ANFACEBOOK_MODE");
		}
	}
	
	public static void ClearData() {
		b_isFacebookSave = false;
		in_lastScore = 0;
		in_lastLap = 0;
		in_unlockScore = 0;
		in_unlockMode = 0;
		s_mode = "BEGINNER";
		
		// Unlike SaveData, no PlayerPrefs.Save call follows these deletions.
		PlayerPrefs.DeleteKey("CALTENO_SPEEDWAY_ANFACEBOOK_MODE");
		PlayerPrefs.DeleteKey("CALTENO_SPEEDWAY_ANFACEBOOK_SAVE");
		PlayerPrefs.DeleteKey("CALTENO_SPEEDWAY_ANFACEBOOK_LAP");
		PlayerPrefs.DeleteKey("CALTENO_SPEEDWAY_ANFACEBOOK_UNLOCKSCORE");
		PlayerPrefs.DeleteKey("CALTENO_SPEEDWAY_ANFACEBOOK_UNLOCKMODE");
		PlayerPrefs.DeleteKey("CALTENO_SPEEDWAY_ANFACEBOOK_SCORE");
	}
	
	public static void SaveData(int lastLap, int lastScore, string currentMode, bool unlockScore, bool unlockMode) {
		int iUnlockScoreLocal = 0;
		int iUnlockModeLocal = 0;
		
		if (unlockScore)
			iUnlockScoreLocal = 1;
		
		if (unlockMode)
			iUnlockModeLocal = 1;
		
		// The save flag is set to 1 so that LoadData reads the other keys back.
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFACEBOOK_SAVE", 1);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFACEBOOK_LAP", lastLap);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFACEBOOK_SCORE", lastScore);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFACEBOOK_UNLOCKSCORE", iUnlockScoreLocal);
		PlayerPrefs.SetInt("CALTENO_SPEEDWAY_ANFACEBOOK_UNLOCKMODE", iUnlockModeLocal);
		PlayerPrefs.SetString("CALTENO_SPEEDWAY_ANFACEBOOK_MODE", currentMode);
		PlayerPrefs.Save();
	}
}
