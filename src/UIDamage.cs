/*
 * Tracks car damage from 0 to 100 and shows it as a ticker sliding along a bar between startPos
 * and endPos, with a warning glow that rises with damage. ApplyDamage updates the total, tells
 * CarController, sets the ticker's target and runs MoveTicker every COUNT_TIME seconds until the
 * ticker arrives. Reaching 100 damage or the bar's end sets game over. Update runs Flashing only
 * during live play.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AutoSpriteBase))]
public class UIDamage : MonoBehaviour 
{
	private const float MOVE_TIME = 1.0f;
	private const float COUNT_TIME = 0.02f;
	
	public float startPos = -36.0f;
	public float endPos = 160.0f;
	
	private Transform ticker;
	private UIInGameManager uiIngameMgr;
	
	private float f_currentDamage;
	private float f_moveAmount;
	private float f_targetPos;
	
	private float f_ratio;
	
	// FOR FLASHING
	private AutoSpriteBase sprite;
	private string s_textureName;
	private string s_blendTextureName;
	private float f_blendRatio;
	private float f_flashSpeed;
	private bool b_isBlink;
	
	private CarController carControl;
	private UIPosition uiPos;
	
	void Awake()
	{
		uiIngameMgr = FindObjectOfType(typeof(UIInGameManager)) as UIInGameManager;
		
		ticker = GameObject.Find("Damage/Bar Ticker").GetComponent<Transform>();
		carControl = GameObject.Find("Car").GetComponent<CarController>();
		uiPos = GetComponent<UIPosition>();
		
		// Bar units per damage point. With the defaults, |160 - (-36)| / 100 = 1.96, so 50 damage
		// puts the target at -36 + 98 = 62.
		f_ratio = Mathf.Abs(endPos - startPos) / 100.0f;
		f_currentDamage = 0.0f;
		
		sprite = GetComponent<AutoSpriteBase>();
		s_textureName = "uigame_damagebar";
		// _BlendTex
		s_blendTextureName = "uigame_damagebar_warnglow";
		f_blendRatio = 0.0f;
		f_flashSpeed = 1.0f;
		b_isBlink = false;
	}
	
	void Start()
	{
		// iPad and 4G devices load the -hd textures from Resources. Other devices keep the
		// material's textures and set the offset's y to zero before placing.
		switch(DeviceInfo.GEN)
		{
			case DeviceInfo.GEN_IPAD:
            sprite.renderer.material.mainTexture = Resources.Load("Game_UI-hd/" + s_textureName + "-hd", typeof(Texture2D)) as Texture2D;
            sprite.renderer.material.SetTexture("_BlendTex", Resources.Load("Game_UI-hd/" + s_blendTextureName + "-hd", typeof(Texture2D)) as Texture2D);
			uiPos.SetPosition();
			break;
			
			case DeviceInfo.GEN_4G:
			sprite.renderer.material.mainTexture = Resources.Load("Game_UI-hd/" + s_textureName + "-hd", typeof(Texture2D)) as Texture2D;
            sprite.renderer.material.SetTexture("_BlendTex", Resources.Load("Game_UI-hd/" + s_blendTextureName + "-hd", typeof(Texture2D)) as Texture2D);
			uiPos.SetPosition();
			break;
			
			default:
			uiPos.offset = new Vector2(uiPos.offset.x, 0.0f);
			uiPos.SetPosition();
			break;
		}
	}
	
	void Update()
	{
		if(Constants.IS_GAME_START && !Constants.IS_GAME_OVER && !Constants.IS_GAME_PAUSE)
		{
			Flashing();
		}
	}
	
	private void Flashing()
	{
		if(!b_isBlink)
		{
			// Flash speed grows with damage: none below 50, 1 from 50 to 65, 2.5 from 65 to 80,
			// and 3 from 80 up. The blend then ping-pongs between 0 and 1 over time.
			if(f_currentDamage >= 50.0f && f_currentDamage < 65.0f)
			{
				f_flashSpeed = 1.0f;
			}
			else if(f_currentDamage >= 65.0f  && f_currentDamage < 80.0f)
			{
				f_flashSpeed = 2.5f;
			}
			else if(f_currentDamage >= 80.0f)
			{
				f_flashSpeed = 3.0f;
			}
			else
			{
				f_flashSpeed = 0.0f;
			}
			
			if(f_flashSpeed != 0.0f)
			{
				f_blendRatio = Mathf.PingPong(Time.time * f_flashSpeed, 1.0f);
			}
			else
			{
				f_blendRatio = 0.0f;
			}
		}
		else	// FOR CRASH
		{
			// While Blink runs, for 0.2 s after a hit, the glow is held fully on.
			f_flashSpeed = 7.0f;
			f_blendRatio = 1.0f;
		}
		
		if(f_flashSpeed != 0.0f)
		{
			sprite.renderer.material.SetFloat("_BlendAlpha", f_blendRatio);
		}
		else
		{
			sprite.renderer.material.SetFloat("_BlendAlpha", f_blendRatio);
		}
	}
	
	IEnumerator Blink()
	{
		b_isBlink = true;
		yield return new WaitForSeconds(0.2f);
		b_isBlink = false;
	}
	
	public void ApplyDamage(float damage)
	{
		// Stops any ticker motion still running so that the new target and step replace the old
		// ones.
		CancelInvoke();
		
		f_currentDamage += damage;
		carControl.SetSmoke(f_currentDamage);
		
		if(f_currentDamage <= 0.0f)
		{
			f_currentDamage = 0.0f;
		}
		else if(f_currentDamage >= 100.0f)
		{
			carControl.speed -= 0.2f;
			f_currentDamage = 100.0f;
			Constants.IS_GAME_OVER = true;
			uiIngameMgr.DisabledPauseBtn();
		}
		
		f_targetPos = startPos + f_currentDamage*f_ratio;
		// The step spreads this hit over MOVE_TIME. For example, 10 damage gives 10*1.96/1*0.02 =
		// 0.392 units every 0.02 s, about 50 ticks. Negative damage gives a negative step that
		// moves the ticker back.
		f_moveAmount = damage*f_ratio / MOVE_TIME * COUNT_TIME;
		
		InvokeRepeating("MoveTicker", 0.0f, COUNT_TIME);
		
		if(damage > 0.0f)
		{
			StartCoroutine(Blink());
		}
	}
	
	private void MoveTicker()
	{
		// Reaching endPos is the crash. The ticker is pinned there, the glow is set full, the
		// crash counter goes up and the game-over flow starts.
		if(ticker.localPosition.x >= endPos)
		{
			CancelInvoke();
			carControl.speed -= 0.2f;
			f_targetPos = endPos;
			ticker.localPosition = new Vector3(endPos, ticker.localPosition.y, ticker.localPosition.z);
			sprite.renderer.material.SetFloat("_BlendAlpha", 1.0f);
			Constants.IS_GAME_OVER = true;
			GameData.crashTotal++;
			uiIngameMgr.GameOver();
		}
		else if(ticker.localPosition.x < startPos)
		{
			CancelInvoke();
			f_targetPos = startPos;
			ticker.localPosition = new Vector3(startPos, ticker.localPosition.y, ticker.localPosition.z);
		}
		else
		{
			// The ticker stops once it passes the target in the step's direction and is snapped
			// onto it.
			if(f_moveAmount > 0.0f)
			{
				if(ticker.localPosition.x >= f_targetPos)
				{
					CancelInvoke();
					ticker.localPosition = new Vector3(f_targetPos, ticker.localPosition.y, ticker.localPosition.z);
				}
				else
				{
					ticker.localPosition = new Vector3(ticker.localPosition.x + f_moveAmount, ticker.localPosition.y, ticker.localPosition.z);	
				}
			}
			else if(f_moveAmount < 0.0f)
			{
				if(ticker.localPosition.x <= f_targetPos)
				{
					CancelInvoke();
					ticker.localPosition = new Vector3(f_targetPos, ticker.localPosition.y, ticker.localPosition.z);
				}
				else
				{
					ticker.localPosition = new Vector3(ticker.localPosition.x + f_moveAmount, ticker.localPosition.y, ticker.localPosition.z);	
				}
			}
			else
			{
				ticker.localPosition = new Vector3(ticker.localPosition.x + f_moveAmount, ticker.localPosition.y, ticker.localPosition.z);
			}
		}
	}
}
