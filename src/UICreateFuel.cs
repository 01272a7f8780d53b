#region usings
using UnityEngine;
#endregion

/// <summary>
/// Creates fuel UI depends on mode of game.
/// Master and expert modes use the half bar, the others the full bar.
/// </summary>
public class UICreateFuel : MonoBehaviour 
{
	public GameObject fuelFull;
	public GameObject fuelHalf;
	
	private GameObject fuelBar;
	private UIInGameManager uiInGame;
	
	private UIFruitBar uiFruitBar;
	
	/// <summary>
	/// This must run before anything reads uiFruitBar from the manager. The chosen bar prefab must
	/// contain a UIFruitBar.
	/// </summary>
	void Awake()
	{
		uiInGame = GameObject.Find("UI Control").GetComponent<UIInGameManager>();
		if(Constants.s_currentMode == "MASTER" || Constants.s_currentMode == "EXPERT")
		{
			fuelBar = (GameObject)Instantiate(fuelHalf);
		}
		else
		{
			fuelBar = (GameObject)Instantiate(fuelFull);
		}
		fuelBar.transform.parent = transform;
		
		uiFruitBar = fuelBar.GetComponentInChildren<UIFruitBar>();
		
		uiInGame.uiFruitBar = uiFruitBar;
	}
}
