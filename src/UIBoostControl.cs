/*
 * Shows the boost meter as a progress bar that swaps to a glow button when full. Start waits frame
 * by frame until the bar reports child transforms, then hides everything. ShowBoost reveals the
 * bar and UpdateBoost fills it while it is visible; a value of 1 or more pins the bar full and
 * switches to the glow.
 */
using System.Collections;
using UnityEngine;

public class UIBoostControl : MonoBehaviour 
{
	public UIProgressBar uiBoost;
	public UIButton uiBoostGlow;
	
	private bool b_isHide;
	
	public bool isHide { get { return b_isHide; } }
	
	private IEnumerator Start() 
	{
		int length = 0;
		while (length <= 0) 
		{
			length = uiBoost.GetComponentsInChildren<Transform>().Length;
			yield return null;
		}
		
		HideAll();
	}
	
	public void HideAll()
	{
		b_isHide = true;
		
		uiBoost.Value = 0.0f;
		uiBoost.gameObject.renderer.enabled = false;
		foreach(Transform mT in uiBoost.gameObject.transform)
		{
			mT.gameObject.renderer.enabled = false;
		}
		
		uiBoostGlow.controlIsEnabled = false;
		uiBoostGlow.gameObject.renderer.enabled = false;
	}
	
	public void ShowBoost()
	{
		b_isHide = false;
		
		uiBoost.gameObject.renderer.enabled = true;
		foreach(Transform mT in uiBoost.gameObject.transform)
		{
			mT.gameObject.renderer.enabled = true;
		}
		
		uiBoostGlow.gameObject.renderer.enabled = false;
	}
	
	public void UpdateBoost(float percent)
	{
		// Gating on the bar's renderer means updates are ignored while hidden and after the glow
		// has taken over, so the glow stays until ShowBoost runs.
		if(uiBoost.gameObject.renderer.enabled)
		{
			if(percent >= 1.0f)
			{
				uiBoost.Value = 1.0f;
				ShowGlow();
			}
			else
			{
				uiBoost.Value = percent;
			}
		}
	}
	
	private void ShowGlow()
	{
		uiBoost.gameObject.renderer.enabled = false;
		foreach(Transform mT in uiBoost.gameObject.transform)
		{
			mT.gameObject.renderer.enabled = false;
		}
		
		uiBoostGlow.gameObject.renderer.enabled = true;
	}
}
