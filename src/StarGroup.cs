/*
 * One score star with an "on" and an "off" object. Awake shows the off look, ShowStar and HideStar
 * swap which renderer is visible, and HideAll hides both. After a one-second delay, a coroutine
 * disables both colliders every frame for as long as both exist.
 */
using UnityEngine;
using System.Collections;

public class StarGroup : MonoBehaviour 
{
	public GameObject on;
	public GameObject off;
	
	void Awake()
	{
		HideStar();
	}
	
	void Start()
	{
		StartCoroutine(WaitForCollider());
	}
	
	IEnumerator WaitForCollider()
	{
		yield return new WaitForSeconds(1.0f);
		while(on.collider != null && off.collider != null)
		{
			on.collider.enabled = false;
			off.collider.enabled = false;
			yield return 0;
		}
	}

	public void HideAll()
	{
		on.renderer.enabled = false;
		off.renderer.enabled = false;
	}
	
	public void ShowStar()
	{
		on.renderer.enabled = true;
		off.renderer.enabled = false;
	}
	
	public void HideStar()
	{
		on.renderer.enabled = false;
		off.renderer.enabled = true;
	}
}
