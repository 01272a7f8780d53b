/*
 * Shows the pre-race briefing for the current mode. Awake turns off every page in pages along with
 * its renderers. Start writes the mode's text into the briefing label and turns one page back on,
 * chosen by fixed index from BEGINNER at 0 to MASTER at 4. The pages array therefore needs at
 * least five entries in that order. A mode outside the five cases leaves every page hidden and the
 * text unchanged.
 */
using UnityEngine;

public class UIStartRace : MonoBehaviour 
{
	// --------------------------------------------------------------
	// Message
	// --------------------------------------------------------------
	private const string MODE_BEGINNER 	= "On this level you'll be collecting Calteno® Lemons & Limes. "
										+"The goal is to get the top score by driving as far as you can! "
										+"Collect CALTENO® citrus slices to fuel your car. "
										+"Avoid damage by dodging obstacles. "
										+"Touch anywhere on the screen to activate Boost!";
	
	private const string MODE_NOVICE 	= "On this level you'll be collecting Calteno® Oranges. Larger obstacles now appear on the track. "
										+"Also, watch out for rolling barrels! " 
										+"Dodge these and other obstacles to avoid taking damage. Drive as far as you can to earn the highest score.";
	
	private const string MODE_ADVANCED 	= "Now things really get interesting! You'll be collecting Calteno® Grapefruit, Pummelos, Sweeties & Melo Golds. "
										+"CALTENO® citrus slices are sometimes moving, and you now have to dodge Oil Slicks! Driving into one will cause "
										+"your car to temporarily lose control, so avoid these at all times.";
	
	private const string MODE_EXPERT 	= "On this level you'll be collecting easy to peel Calteno® Mandarins, Tangerines, & Tangelos. "
										+"Now the fuel gauge is half the size, so grab all of the CALTENO® citrus segments you can, "
										+"while still avoiding obstacles and oil slicks! Good luck!";
	
	private const string MODE_MASTER 	= "On this level you'll collect all varieties of Calteno® citrus fruit, but only one variety"
										+" will help you refuel. The fuel gauge is still halved, so be sure to pick up that special"
										+" variety when you see it. Get a top score and be a true motor master!";
	
	// --------------------------------------------------------------
	// Components
	// --------------------------------------------------------------
	public GameObject[] 	pages;
	
	// --------------------------------------------------------------
	// Private GameObject
	// --------------------------------------------------------------
	SpriteText infoText;

	void Awake()
	{
		// GetComponentInChildren returns the first match, searching this object before its
		// children, so the briefing label must be the first SpriteText found.
		infoText = GetComponentInChildren<SpriteText>();

		// Reset
		foreach(GameObject page in pages)
		{
			// Both the page and its renderers are switched off, so Start must undo both for the
			// chosen page to appear.
			page.active = false;
			
			// Hide all
			MeshRenderer[] uis = page.GetComponentsInChildren<MeshRenderer>();
			foreach(MeshRenderer ui in uis)
			{
				ui.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Start runs after Awake, so the pages are already hidden when one is turned back on.
	/// </summary>
	void Start()
	{
		// Show part of the window
		switch(Constants.s_currentMode)
		{
		case "BEGINNER":
			infoText.Text = MODE_BEGINNER;
			
			// Page of Lemon
			pages[0].active = true;
			// The uis variable declared in this case is in scope for the whole switch, which is
			// why the later cases assign it without declaring it again.
			MeshRenderer[] uis = pages[0].GetComponentsInChildren<MeshRenderer>();
			foreach(MeshRenderer ui in uis)
			{
				ui.enabled = true;
			}
			break;
		case "NOVICE":
			infoText.Text = MODE_NOVICE;
			
			pages[1].active = true;
			uis = pages[1].GetComponentsInChildren<MeshRenderer>();
			foreach(MeshRenderer ui in uis)
			{
				ui.enabled = true;
			}
			break;
		case "ADVANCED":
			infoText.Text = MODE_ADVANCED;
			
			pages[2].active = true;
			uis = pages[2].GetComponentsInChildren<MeshRenderer>();
			foreach(MeshRenderer ui in uis)
			{
				ui.enabled = true;
			}
			break;
		case "EXPERT":
			infoText.Text = MODE_EXPERT;
			
			pages[3].active = true;
			uis = pages[3].GetComponentsInChildren<MeshRenderer>();
			foreach(MeshRenderer ui in uis)
			{
				ui.enabled = true;
			}
			break;
		case "MASTER":
			infoText.Text = MODE_MASTER;
			
			pages[4].active = true;
			uis = pages[4].GetComponentsInChildren<MeshRenderer>();
			foreach(MeshRenderer ui in uis)
			{
				ui.enabled = true;
			}
			break;
		}
	}
}
