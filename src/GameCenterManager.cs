/*
 * Holds a static achievement-description array and a TITLE/DESCRIPTION enum, with no methods.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;
using UnityEngine.SocialPlatforms;

public class GameCenterManager : MonoBehaviour {
	
	static IAchievementDescription[] achDescriptions;
	
	public enum TYPE{
		TITLE,
		DESCRIPTION
	}
	
	
	
}
