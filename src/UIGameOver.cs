using UnityEngine;

/// <summary>
/// Game-over results panel: lap and score texts, a best-score banner, an unlock banner and the next
/// or replay buttons.
/// </summary>
public class UIGameOver : MonoBehaviour 
{
	
	// --------------------------------------------------------------
	// Text
	// --------------------------------------------------------------
	public SpriteText totalLap;
	public SpriteText textScore;
	
	// --------------------------------------------------------------
	// Public Object
	// --------------------------------------------------------------
	public Transform bestScore;
	public Transform unlock;
	
	public UIButton nextRaceButton;
	public UIButton playAgainButton;
	
	// --------------------------------------------------------------
	// Private Object
	// --------------------------------------------------------------
	private Stars starContainer;
	
	// --------------------------------------------------------------
	// Data
	// --------------------------------------------------------------
	private bool b_isUnlock = false;
	
	/// <summary>
	/// These are set on their own, but b_isUnlock is overwritten by whichever of AddScore or AddLap
	/// runs last.
	/// </summary>
	private bool b_isUnlockScore = false;	// Unlock from adding score
	private bool b_isUnlockMode = false;	// Unlock from playing lap
	
	/// <summary>
	/// Starts with every banner and button hidden; AddScore and AddLap decide what to show.
	/// </summary>
	void Awake()
	{
		// Stars
		starContainer = GetComponentInChildren<Stars>();
		
		
		// Hide all windows
		foreach(Transform window in bestScore)
		{
			window.renderer.enabled = false;
		}

		// Hide all windows
		foreach(Transform window in unlock)
		{
			window.renderer.enabled = false;
		}

		// Disable the nextRaceButton
		nextRaceButton.gameObject.renderer.enabled = false;
		nextRaceButton.controlIsEnabled = false;

		// Disable the playAgainButton
		playAgainButton.gameObject.renderer.enabled = false;
		playAgainButton.controlIsEnabled = false;
		playAgainButton.transform.localPosition = new Vector3(0, 0,0);
		
		b_isUnlock = false;
	}
	
	public bool IsUnlock
	{
		get{ return b_isUnlock; }
	}
	
	public bool IsUnlockScore
	{
		get{ return b_isUnlockScore; }
	}

	public bool IsUnlockMode
	{
		get{ return b_isUnlockMode; }
	}

	/// <summary>
	/// Adds the score.
	/// </summary>
	/// <param name="score">Score.</param>
	public void AddScore(int score)
	{
		// The text and the stars are updated before the best-score check.
		textScore.Text = Conversion.AddCommas(score);
		
		// Check star mechanism.
		starContainer.CheckGameover(score, Constants.s_currentMode);
		
		// Check Best Score
		if(GameData.IsBestScore(score, Constants.s_currentMode))
		{
			foreach(Transform window in bestScore)
			{
				window.renderer.enabled = true;
			}
			
			b_isUnlock = true;
			b_isUnlockScore = true;
		}
		else
		{
			// Hide all windows
			foreach(Transform window in bestScore)
			{
				window.renderer.enabled = false;
			}
			
			b_isUnlock = false;
			b_isUnlockScore = false;
		}
	
	}
	
	/// <summary>
	/// Adds the score.
	/// </summary>
	/// <param name="score">Score.</param>
	public void AddScore(int score, bool isUnlockScore)
	{
		// Passing true forces the best-score banner whatever GameData reports.
		textScore.Text = Conversion.AddCommas(score);
		
		// Check star mechanism.
		starContainer.CheckGameover(score, Constants.s_currentMode);
		
		// Unlock by score.
		if(isUnlockScore)
		{
			foreach(Transform window in bestScore)
			{
				window.renderer.enabled = true;
			}
			
			b_isUnlock = true;
			b_isUnlockScore = true;
		}
		else if(GameData.IsBestScore(score, Constants.s_currentMode))
		{
			foreach(Transform window in bestScore)
			{
				window.renderer.enabled = true;
			}
			
			b_isUnlock = true;
			b_isUnlockScore = true;
		}
		else
		{
			foreach(Transform window in bestScore)
			{
				window.renderer.enabled = false;
			}
			
			b_isUnlock = false;
			b_isUnlockScore = false;
		}
	}
	
	/// <summary>
	/// Adds the lap.
	/// </summary>
	/// <param name="lap">Lap.</param>
	public void AddLap(int lap)
	{
		// Clamped to 999 to match the lap counter's own cap before adding it to the running total.
		lap = Mathf.Min(lap, 999);
		GameData.currentLap = lap;
		// Adds to the total on every call, so calling AddLap twice for one race counts the laps
		// twice.
		GameData.totalLap += lap;
		totalLap.Text = lap.ToString();
		
		// Unlock new stage
		if(GameData.IsUnlock(Constants.s_currentMode))
		{
			// Show all windows
			foreach(Transform window in unlock)
			{
				window.renderer.enabled = true;
			}
			
			nextRaceButton.gameObject.renderer.enabled = true;	// Show the nextRaceButton
			nextRaceButton.controlIsEnabled = true;

			playAgainButton.gameObject.renderer.enabled = true;	// Show the playAgainButton
			playAgainButton.controlIsEnabled = true;
			// With both buttons visible, Play Again sits at the origin; when Next Race is hidden,
			// it moves down by 40.
			playAgainButton.transform.localPosition = new Vector3(0, 0,0);
			
			b_isUnlock = true;
			b_isUnlockMode = true;
		}
		// No
		else
		{
			// Hide all windows
			foreach(Transform window in unlock)
			{
				window.renderer.enabled = false;
			}
			
			nextRaceButton.renderer.enabled = false;	// Hide the nextRaceButton
			nextRaceButton.controlIsEnabled = false;

			playAgainButton.renderer.enabled = true;	// Show the playAgainButton
			playAgainButton.controlIsEnabled = true;
			playAgainButton.transform.localPosition = new Vector3(0, -40,0);
			
			b_isUnlock = false;
			b_isUnlockMode = false;
		}
	}
	
	/// <summary>
	/// Adds the lap.
	/// </summary>
	public void AddLap(int lap, bool isUnlockMode)
	{
		// Same as AddLap(int) but with a forced unlock flag checked first.
		lap = Mathf.Min(lap, 999);
		GameData.currentLap = lap;
		GameData.totalLap += lap;
		totalLap.Text = lap.ToString();
		
		// Unlock by Lap
		if(isUnlockMode)
		{
			// Show all windows
			foreach(Transform window in unlock)
			{
				window.renderer.enabled = true;
			}
			
			nextRaceButton.gameObject.renderer.enabled = true;	// Show the nextRaceButton
			nextRaceButton.controlIsEnabled = true;

			playAgainButton.gameObject.renderer.enabled = true;	// Show the playAgainButton
			playAgainButton.controlIsEnabled = true;
			playAgainButton.transform.localPosition = new Vector3(0, 0,0);

			b_isUnlock = true;
			b_isUnlockMode = true;
		}
		// Unlock by the mode's unlock state
		else if(GameData.IsUnlock(Constants.s_currentMode))
		{
			// Show all windows
			foreach(Transform window in unlock)
			{
				window.renderer.enabled = true;
			}
			
			nextRaceButton.gameObject.renderer.enabled = true;	// Show the nextRaceButton
			nextRaceButton.controlIsEnabled = true;

			playAgainButton.gameObject.renderer.enabled = true;	// Show the playAgainButton
			playAgainButton.controlIsEnabled = true;
			playAgainButton.transform.localPosition = new Vector3(0, 0,0);
			
			b_isUnlock = true;
			b_isUnlockMode = true;
		}
		// No
		else
		{
			// Hide all windows
			foreach(Transform window in unlock)
			{
				window.renderer.enabled = false;
			}
			
			nextRaceButton.renderer.enabled = false;	// Hide the nextRaceButton
			nextRaceButton.controlIsEnabled = false;

			playAgainButton.renderer.enabled = true;	// Show the playAgainButton
			playAgainButton.controlIsEnabled = true;
			playAgainButton.transform.localPosition = new Vector3(0, -40,0);
			
			b_isUnlock = false;
			b_isUnlockMode = false;
		}
	}
}
