using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class UIScore : MonoBehaviour 
{
	private int in_score = 0;
	
	private UIButton uiScore;

	void Awake()
	{
		in_score = 0;

		uiScore = gameObject.GetComponent<UIButton>();
		uiScore.Text = in_score.ToString();
	}
	
	/// <summary>
	/// Updates the score via current lap.
	/// </summary>
	public void UpdateScore()
	{
		// Each call adds the current lap number, e.g. on lap 3 the score increases by 3.
		in_score += Constants.in_currentLap;
		// Capped at 9,999,999 to fit the score display.
		in_score = Mathf.Min(9999999, in_score);
		Constants.in_currentScore = in_score;
		uiScore.Text = Conversion.AddCommas(in_score);
	}
	
	/// <summary>
	/// Scores the point when collecting citrus.
	/// </summary>
	/// <param name="socre">Socre.</param>
	public void AddScore(int socre)
	{
		in_score += socre;
		in_score = Mathf.Min(9999999, in_score);
		Constants.in_currentScore = in_score;
		uiScore.Text = Conversion.AddCommas(in_score);
	}
}
