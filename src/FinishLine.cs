/*
 * Counts a lap through the in-game UI's lap counter when an object on the Player layer enters this
 * trigger during play. b_isFirstHit blocks further counts until that object leaves, so one pass
 * counts once.
 */
using UnityEngine;

public class FinishLine : MonoBehaviour {
	
	private UIInGameManager uiIngame;
	private bool b_isFirstHit;
	
	// Use this for initialization
	void Awake ()
	{
		uiIngame              = GameObject.Find("UI Control").GetComponent<UIInGameManager>();
		b_isFirstHit		  = false;
	}
	
	void OnTriggerEnter ( Collider other )
	{
		if ( Constants.IS_GAME_START && !Constants.IS_GAME_OVER && !Constants.IS_GAME_PAUSE )
		{
			if ( other.gameObject.layer == LayerMask.NameToLayer("Player") && !b_isFirstHit )
			{
				// count loop
				b_isFirstHit = true;
				uiIngame.uiLapCount.UpdateLap();
			}
		}
	}
	
	void OnTriggerExit ( Collider other )
	{
		if ( Constants.IS_GAME_START && !Constants.IS_GAME_OVER && !Constants.IS_GAME_PAUSE )
		{
			if ( other.gameObject.layer == LayerMask.NameToLayer("Player") && b_isFirstHit )
			{
				// count loop
				b_isFirstHit = false;
			}
		}
	}
}
