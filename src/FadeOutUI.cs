/*
 * Fades a full-screen sprite in or out in fixed alpha steps, then hands control back to the
 * LoadingScene on its parent. CheckScreen is the only place the sprite is assigned, so it must run
 * before either fade. It sizes the sprite and loads a splash texture by device generation. FadeOut
 * and FadeIn set the starting alpha and schedule a step every 0.05 s. The step cancels itself at
 * its bound and, 0.25 s later, calls the parent's FinishLoadedOut or FinishLoadedIn.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AutoSprite))]
public class FadeOutUI : MonoBehaviour {

	/// <summary>
	/// At 0.025 per 0.05 s tick, a full fade takes 40 ticks, about 2 s; FadeOut also waits 1 s
	/// before its first tick.
	/// </summary>
	private const float ALPHA_AMOUNT = 0.025f;
	
	private AutoSprite sprite;
	private LoadingScene parent;
	
	private float f_alpha = 1.0f;
	
	public void CheckScreen()
	{
		sprite = GetComponent<AutoSprite>();
		switch(DeviceInfo.GEN)
		{
			case DeviceInfo.GEN_IPAD: // ipad
				sprite.width = Screen.width;
				sprite.height = Screen.height;
				sprite.renderer.material.mainTexture = Resources.Load("Game_UI-hd/default_ipad", typeof(Texture2D)) as Texture2D;
				break;
			case DeviceInfo.GEN_4G: // iphone retina
				sprite.width = Screen.width;
				sprite.height = Screen.height;
				sprite.renderer.material.mainTexture = Resources.Load("Game_UI-hd/default_iphone-hd", typeof(Texture2D)) as Texture2D;
				break;
			default: // iphone
				sprite.width = Screen.width*2;
				sprite.height = Screen.height*2;
				sprite.renderer.material.mainTexture = Resources.Load("Game_UI-hd/default_iphone", typeof(Texture2D)) as Texture2D;
				break;
		}
	}
	
	private void Awake()
	{
		// get parent
		parent = transform.parent.GetComponent<LoadingScene>();
		
		// init variable
		f_alpha = 1.0f;
	}
	
	public void FadeOut()
	{
		// fade out
		gameObject.active = true;
		f_alpha = 1.0f;
		InvokeRepeating("StartFadeOut", 1f, 0.05f);
	}
	
	public void FadeIn()
	{
		gameObject.active = true;
		f_alpha = 0.0f;
		InvokeRepeating("StartFadeIn", 0.0f, 0.05f);
	}
	
	private void StartFadeOut()
	{
		if(f_alpha > 0f)
		{
			f_alpha = Mathf.Max(f_alpha-(ALPHA_AMOUNT), 0f);
			sprite.Color = new Color(1f, 1f, 1f, f_alpha);
		}
		else
		{
			// CancelInvoke ends the repeating step, so the completion coroutine starts only once.
			CancelInvoke();
			f_alpha = 0f;
			StartCoroutine(FinishLoadedOut(0.25f));
		}
	}
	
	private void StartFadeIn()
	{
		if(f_alpha < 1f)
		{
			f_alpha = Mathf.Min(f_alpha+(ALPHA_AMOUNT), 1f);
			sprite.Color = new Color(1f, 1f, 1f, f_alpha);
		}
		else
		{
			CancelInvoke();
			f_alpha = 1f;
			StartCoroutine(FinishLoadedIn(0.25f));
		}
	}
	
    public IEnumerator FinishLoadedOut(float time)
	{
		yield return new WaitForSeconds(time);
		if(parent != null)
		{
			parent.FinishLoadedOut();
			gameObject.active = false;
		}
		else
		{
			gameObject.active = false;
		}
	}
		
    public IEnumerator FinishLoadedIn(float time)
	{
		yield return new WaitForSeconds(time);
		// Unlike the fade-out path, this one leaves the sprite active and fully opaque.
		if(parent != null)
		{
			parent.FinishLoadedIn();
		}
    }
	
}
