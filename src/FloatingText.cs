/*
 * Shows a short text that drifts upward and fades one step per frame, then hides itself. ShowText
 * positions it, resets alpha to 1 and starts DrawPoint; HideText stops the coroutines and
 * deactivates the object.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(SpriteText))]
public class FloatingText : MonoBehaviour {
	// score text object
	
	private const float ALPHA_DECREASE = 0.025f;
	private const float UP_POS = 5f;
	
	private SpriteText text;
	
	private Vector3 v3_startPos;
	
	private bool b_showScore;
	
	private float f_alpha;
	
	public void Awake()
	{
		text = GetComponent<SpriteText>();
		b_showScore = false;
		f_alpha = 1f;
	}
	
	public void Start()
	{
		// clear text
		text.Text = string.Empty;
		
		// hide
		gameObject.active = false;
		
		f_alpha = 1f;
	}
	
	public void ShowText(Vector3 pos, string txt)
	{
		// start pos
		transform.position = pos;
		
		// active is true
		gameObject.active = true;
		
		// new text
		text.Text = txt;
		
		// fade out
		f_alpha = 1f;
		text.Color = new Color(1f, 1f, 1f, f_alpha);
		
		b_showScore = true;
		StartCoroutine(DrawPoint());
	}
	
	public void HideText()
	{
		StopAllCoroutines();
		gameObject.active = false;
		b_showScore = false;
	}
	
	// draw point to screen
	// y : up to bottom
	// x : left to right
	public IEnumerator DrawPoint()
	{
		while(b_showScore)
		{
			// Any frame where the game isn't started, is over or is paused hides the text at once
			// rather than pausing the fade.
			if(Constants.IS_GAME_START && !Constants.IS_GAME_OVER && !Constants.IS_GAME_PAUSE)
			{
				if(f_alpha > 0)
				{
					// alpha
					f_alpha -= ALPHA_DECREASE;
					transform.position = new Vector3(transform.position.x, transform.position.y + UP_POS, transform.position.z);
					text.Color = new Color(1f, 1f, 1f, f_alpha);
				}
				else
				{
					HideText();
				}
			}
			else
			{
				HideText();
			}
			yield return 0;
		}
	}
	
}
