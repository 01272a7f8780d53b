/*
 * Keeps the on-screen lap counter and pushes each lap change into shared state and gameplay. Awake
 * zeroes the per-lap logo and wrench counts and sets lap 1. UpdateLap repeats that reset, advances
 * the lap, raises car speed, appear limit and object appear rate, then reports the completed lap.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class UILapCount : MonoBehaviour 
{
	
	// -------------------------------------------------
	// Private Object
	// -------------------------------------------------
	private UIButton uiLap;
	private UIInGameManager uiManager;
	private CarController car;
	
	// -------------------------------------------------
	// Elements
	// -------------------------------------------------
	private int in_lapCount = 1;
	
	void Awake()
	{
		// reset
		Constants.in_logoCount = 0;
		Constants.in_wrenchCount = 0;
		in_lapCount = 1;
		Constants.in_currentLap = in_lapCount;
		
		uiLap = gameObject.GetComponent<UIButton>();
		uiManager = FindObjectOfType(typeof(UIInGameManager)) as UIInGameManager;
		
		car = GameObject.Find("Car").GetComponent<CarController>();
		
		uiLap.Text = in_lapCount.ToString();
	}
	
	public void UpdateLap()
	{
		Constants.in_logoCount = 0;
		Constants.in_wrenchCount = 0;
		
		// At 999 the counter stops rising, yet the speed and rate increases below still run on
		// every call.
		in_lapCount = Mathf.Min(999, in_lapCount + 1);
		Constants.in_currentLap = in_lapCount;
		uiLap.Text = in_lapCount.ToString();
		
		car.IncreaseSpeed();	// Increase Speed
		car.IncreaseAppearLimit();	// Increase appear count
		
		uiManager.objectMrg.SetAppearRate();	// Increase appear rate
		
		uiManager.count.LapComplete();
	}
}
