/*
 * Drives the race-start countdown and the lap-complete banner. Awake finds the banner objects by
 * name and Start hides them all. Init shows Ready with "3" and starts GameStart, which shows 2, 1
 * and Go one second apart with sounds. It then starts the game music and sets
 * Constants.IS_GAME_START. LapComplete shows the lap banner, plus the fuel-block slice in MASTER
 * mode, and LapUpdate hides them 1.5 seconds later.
 */
using System.Collections;
using UnityEngine;

public class CountDown : MonoBehaviour 
{
	private GameObject ready;
	private GameObject go;
	private GameObject lapComplete;
	private GameObject count321;
	private GameObject masterMassage;
	private GameObject uiFruit;
	private UIFuelBlock uiFuelBlock;
	private UIInGameManager uiManager;

	private SpriteText count;

	void Awake()
	{
		ready = GameObject.Find("Ready");
		go = GameObject.Find("Go");
		lapComplete = GameObject.Find("LapComplete");
		count321 = GameObject.Find("Count321");
		masterMassage = GameObject.Find("Master_Message");
		uiFuelBlock = masterMassage.GetComponent<UIFuelBlock>();
		uiFruit = GameObject.Find("Master_Message/uiFruitSlice");
		
		uiManager = GameObject.Find("UI Control").GetComponent<UIInGameManager>();

		count = count321.GetComponent<SpriteText>();

		// MASTER mode places the lap banner at y 62 instead of 22, which leaves room for the
		// master message shown with it in LapComplete.
		if(Constants.s_currentMode == "MASTER")
		{
			lapComplete.transform.localPosition = new Vector3(0.0f, 62.0f, 0.0f);
		}
		else
		{
			lapComplete.transform.localPosition = new Vector3(0.0f, 22.0f, 0.0f);
		}
	}

	void Start()
	{
		ready.active = false;
		go.active = false;
		lapComplete.active = false;
		count321.active = false;
		masterMassage.active = false;
		uiFruit.active = false;
	}
	
	public void Init()
	{
		ready.active = true;
		count321.active = true;
		count.Text = "3";
		AudioManager.Sound.Startlights_321();
		StartCoroutine(GameStart());
	}

	IEnumerator GameStart()
	{
		yield return new WaitForSeconds(1.0f);
		AudioManager.Sound.Startlights_321();
		count.Text = "2";
		yield return new WaitForSeconds(1.0f);
		AudioManager.Sound.Startlights_321();
		count.Text = "1";
		yield return new WaitForSeconds(1.0f);
		count321.active = false;
		ready.active = false;
		go.active = true;
		AudioManager.Sound.Startlights_go();
		yield return new WaitForSeconds(1.0f);
		go.active = false;
		
		AudioManager.Music.Game();
		
		// UIDamage.Update stays idle until this flag is set, about four seconds after Init: three
		// counts plus one second of Go.
		Constants.IS_GAME_START = true;
	}
	
	public void LapComplete()
	{
		if(Constants.s_currentMode == "MASTER")
		{
			uiFuelBlock.SetupSlice(uiManager.uiFruitBar.GetFruitMaterial(true));
			uiManager.uiFruitBar.UpdateSlice();
			masterMassage.active = true;
			uiFruit.active = true;
			
		}
		lapComplete.active = true;
		AudioManager.Sound.LapComplete();
		StartCoroutine(LapUpdate());
	}
	
	IEnumerator LapUpdate()
	{
		yield return new WaitForSeconds(1.5f);
		lapComplete.active = false;
		if(Constants.s_currentMode == "MASTER")
		{
			masterMassage.active = false;
			uiFruit.active = false;
		}
	}
}
