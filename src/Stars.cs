/*
 * Lights child StarGroups against the per-mode score thresholds from XmlParser. Star i turns on
 * when the score reaches scores[i]; that score is the given one at game over or the saved best
 * otherwise. in_starLength is clamped to the smaller of the star and threshold counts and can only
 * shrink, so HideStars covers the stars the checks last used.
 */
using UnityEngine;

public class Stars : MonoBehaviour 
{
	private StarGroup[] stars;
	private int in_starLength;
	
	void Awake()
	{
		stars = GetComponentsInChildren<StarGroup>();
		in_starLength = stars.Length;
	}
	
	public void CheckGameover(int score, string mode)
	{
		in_starLength = Mathf.Min(in_starLength, XmlParser.GetObjectsByMode(mode).scores.Length);
		
		for(int i=0; i < in_starLength; i++)
		{
			if(score >= XmlParser.GetObjectsByMode(mode).scores[i])
			{
				stars[i].ShowStar();
			}
			else
			{
				stars[i].HideStar();
			}
		}
	}
	
	public void CheckStarScore(string mode)
	{
		in_starLength = Mathf.Min(in_starLength, XmlParser.GetObjectsByMode(mode).scores.Length);
		
		for(int i=0; i < in_starLength; i++)
		{
			if(GameData.GetBestScore(mode) >= XmlParser.GetObjectsByMode(mode).scores[i])
			{
				stars[i].ShowStar();
			}
			else
			{
				stars[i].HideStar();
			}
		}
	}
	
	public void HideStars()
	{
		for(int i=0; i < in_starLength; i++)
		{
			stars[i].HideAll();
		}
	}
}
