using UnityEngine;
using System.Collections;

public class UILoading : MonoBehaviour 
{
	// Use this for initialization
	IEnumerator Start()
	{
		// Wait for loading animation
		yield return new WaitForSeconds(0.5f);
		
		yield return StartCoroutine(CheckLevelLoaded(1));
	}
	
	/// <summary>
	/// Check if the scene is available for loading.
	/// </summary>
	/// <returns>The level loaded.</returns>
	/// <param name="level">Level.</param>
	IEnumerator CheckLevelLoaded(int level)
	{
		// Polls once per frame until streaming data for scene 1 is available, then loads it.
		while(!Application.CanStreamedLevelBeLoaded(level))
		{
			yield return 0;
		}
		
		// Loads the level!
		Application.LoadLevel(level);
	}
}
