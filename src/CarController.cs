/*
 * Moves the player car along a waypoint track each physics step and slides the inner car body
 * sideways between two side walls, steered by the keyboard or by device tilt. Awake finds the
 * scene objects. Start sets the mode's target speed and APPEAR_LIMIT, then drops speed to
 * SLOW_SPEED so FixedUpdate can ramp it back up. Update handles the single-touch boost, the
 * three-second hold that turns on double points, and the blinking while damage is off. Other game
 * code calls the public methods to change speed, start or stop the fuel drain, set smoke from
 * damage, and start the timed slipping and no-damage states, which are shared through static
 * Constants flags and ended by coroutines.
 */
using UnityEngine;
using System.Collections;

public class CarController : MonoBehaviour
{
	// Static
	public const float BOOST_SPEED 			= 0.30f;
	public const float SLOW_SPEED 			= 0.10f;
	public const float SPEED_INCREASE       = 0.01f;
	public const float MAX_SPEED 			= 2.00f;
	public const float MIN_SPEED 			= 0.70f;
	public const float MAX_ROTATION 		= 40.0f;
	public const float MAX_WHEEL_TURN 		= 40.0f;
	public const float MAX_WHEEL_SPIN       = 30.0f;
	public const float WALL_LIMIT			= 11.0f;
	public const float SP_COLLECT_LIMIT		= 7.0f;
	public const float LARGE_OBJECT_LIMIT	= 10.0f;
	
	/// <summary>
	/// These are static rather than const, so they stay writable and shared: Start resets
	/// APPEAR_LIMIT per mode, and IncreaseAppearLimit raises it by APPEAR_LIMIT_INCREASE times the
	/// current lap.
	/// </summary>
	public static float APPEAR_LIMIT_INCREASE = 0.5f;
	public static float APPEAR_LIMIT          = 4.0f;
	public static float FRUITS_APPEAR_LIMIT   = 10.0f;
	
	private const float GRAVITY				= 20.0f;
	private const float WALL_TURN_SPEED		= 2.85f;
	private const float WALL_HIT_SPEED		= 0.5f;
	private const float SPEED_RATIO			= 2.75f;
	/// <summary>
	/// Sideways offset per physics step at full input, so a full tilt moves the car body 0.65 units
	/// each step.
	/// </summary>
	private const float MOVE_DISTANCE		= 0.65f;
	
	public bool useKeyBoard;
	public bool fourWheelDrive;
	
	public float speed;
	
	public WaypointsContainer waypoints;
	
	public ParticleEmitter smoke;
	public ParticleEmitter streak;
	
	private UIInGameManager uiInGame;
	
	private GameObject[] frontWheels;
	private GameObject[] rearWheels;
	private GameObject[] tires;
	
	private InputManager input;
	private GameObject car;
	private MeshRenderer carBody;
	
	private Vector3 v3_moveDirection;
	
	/// <summary>
	/// b_isHitWall is set when the body is pushed past WALL_LIMIT, and b_waitForHitWall makes
	/// FixedUpdate straighten the car and wheels before normal steering resumes.
	/// </summary>
	private bool b_isGrounded, b_isHitWall, b_waitForHitWall, b_isPause;
	private bool b_isBoost, b_isSlowDown, b_isNoFuelSlowDown;
	
	private float rotationSpeed;
	private float f_distance;
	/// <summary>
	/// Target speed that IncreaseSpeedToOriginal climbs back to. Start, IncreaseSpeed and SlowDown
	/// set it.
	/// </summary>
	private float f_originalSpeed;
	private float f_sensitive;
	private string s_orientation;
	/// <summary>
	/// Set by Slipping and read in FixedUpdate's slip branch to drive the spin and its countdown.
	/// </summary>
	private float f_slipSpeed, f_slipEndTime;
	private float f_alpha;
	/// <summary>
	/// Time the boost touch began; Update measures the three-second double-point hold from it.
	/// </summary>
	private float f_startDoubleTime;
	
	// Properties
	public float distance
	{
		get{ return f_distance; }
	}
	
	public GameObject carContainer
	{
		get{ return car; }
	}
	
	///////////////////////// PRIVATE FUNCTIONS //////////////////////////
	// Use this for initialization
	void Awake()
	{
		car 			  = GameObject.Find("Car/CarContainer");
		// Its material alpha is animated during no-damage and reset to 0 when that ends.
		carBody           = GameObject.Find("Car/CarContainer/body").renderer as MeshRenderer;
		frontWheels 	  = GameObject.FindGameObjectsWithTag("frontWheel");
		rearWheels        = GameObject.FindGameObjectsWithTag("rearWheel");
		tires 	 		  = GameObject.FindGameObjectsWithTag("tire");
		uiInGame          = FindObjectOfType(typeof(UIInGameManager)) as UIInGameManager;
		input 			  = new InputManager();
		
		// for replay button in options page and died with leveldown page
		Constants.START_PAGE = Constants.LOAD_PAGE.GAME;
		Constants.ResetValue();
	}
	
	void Start()
	{
		Constants.IS_GAME_START 		= false;
		Constants.IS_GAME_OVER 			= false;
		Constants.IS_GAME_PAUSE 		= false;
		b_isHitWall						= false;
		b_isSlowDown                    = false;
		b_isNoFuelSlowDown				= false;
		// move speed
		speed = ( XmlParser.GetObjectsByMode( Constants.s_currentMode ).startSpeed * 1.3f / LARGE_OBJECT_LIMIT ) + MIN_SPEED ; 
		
		// Modes not listed here leave APPEAR_LIMIT at its previous static value, which can include
		// raises from IncreaseAppearLimit.
		switch ( Constants.s_currentMode )
		{
		case "BEGINNER":
			APPEAR_LIMIT      = 4.0f;
			break;
		case "NOVICE":
			APPEAR_LIMIT      = 5.0f;
			break;
		case "ADVANCED":
			APPEAR_LIMIT      = 7.0f;
			break;
		case "EXPERT":
			APPEAR_LIMIT      = 9.0f;
			break;
		case "MASTER":
			APPEAR_LIMIT      = 12.0f;
			break;
		}
		
		// Keeps the mode speed as the target. For example, a startSpeed of 5 gives 5 × 1.3 / 10 +
		// 0.7 = 1.35; from SLOW_SPEED that takes 125 steps of 0.01 to reach.
		f_originalSpeed = speed ;
		// rotation speed
		rotationSpeed 	= speed * SPEED_RATIO ;
		f_distance		= 0 ;
		
		// start with low speed
		speed = SLOW_SPEED ;
		
		// steering sensitive
		f_sensitive = 1.0f ;
	}
	
	// Update is called once per frame
	void Update()
	{
		if ( Constants.IS_GAME_START && !Constants.IS_GAME_OVER && !Constants.IS_GAME_PAUSE )
		{
			// boost
			if ( !Constants.b_isSlipping )
			{
				// Only exactly one touch is read; with no touch or with several, b_isBoost and the
				// streak keep their last state.
				if ( Input.touchCount == 1 )
				{
					Touch touch = Input.GetTouch(0);
					if ( touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved )
					{
						// boost click down
						if ( touch.phase == TouchPhase.Began )
						{
							uiInGame.uiBoost.ShowBoost();
							AudioManager.Sound.CollectBoost();
							// A new press restarts the hold timer, so double points need one
							// unbroken three-second hold.
							f_startDoubleTime = Time.time;
						}
						b_isBoost 			= true ;
						streak.emit 		= true ;
					}
					else
					{
						b_isBoost 			= false ;
						streak.emit 		= false ;
						Constants.b_isDoublePoint = false;
						f_startDoubleTime 		  = 0;
					}
				}
			}
			
			
			if ( b_isBoost )
			{
				// Holding for 1.5 s gives 0.5. At 1.0 or more double points turn on and the boost
				// bar stops updating.
				float percent = ( Time.time - f_startDoubleTime ) / 3.0f;
				if ( !Constants.b_isDoublePoint )
					uiInGame.uiBoost.UpdateBoost( percent );
				if ( percent >= 1.0f )
					Constants.b_isDoublePoint = true;
			}
			else
			{
				// Hides the boost UI once when boosting stops, skipping the call if it is already
				// hidden.
				if ( !uiInGame.uiBoost.isHide ) 
					uiInGame.uiBoost.HideAll();
			}
			
			// invisible
			if ( Constants.b_isNoDamage )
			{
				// Alpha swings between 0 and 0.85 over time, making the body blink; WaitNoDamage
				// later sets it to 0.
				f_alpha = Mathf.PingPong( Time.time, 0.85f );
				carBody.material.color = new Color( carBody.material.color.r, carBody.material.color.g, carBody.material.color.b, f_alpha );
			}
		}
	}
	
	/// <summary>
	/// Runs each physics step only while the game is started, not over and not paused. It sets
	/// speed, moves the outer transform along the waypoint direction, and then steers the inner car
	/// body.
	/// </summary>
	void FixedUpdate()
	{
		if ( Constants.IS_GAME_START && !Constants.IS_GAME_OVER && !Constants.IS_GAME_PAUSE )
		{
			// A zero vector here stops forward movement and leaves the facing unchanged for this
			// step.
			Vector3 v3_direction = waypoints.GetDirection(transform);
			
			// slow down to zero if no fuel
			if ( b_isNoFuelSlowDown )
				DecreaseSpeedToZero();
			else
				IncreaseSpeedToOriginal();
			
			// set smoke speed
			smoke.localVelocity = new Vector3 ( -17.5f * speed, 19f * speed, -0.5f * speed );
			
			// set sound
			if ( !Constants.b_isSlipping )
			{
				// Engine sound follows the base speed only, not the boost: 0.5 plays low, 1.0
				// medium, 1.8 high, and 0 stops it.
				if ( speed > 0 && speed <= 0.8f )
					AudioManager.CarSound.CarEngineLow();
				else if ( speed > 0.8f && speed <= 1.5f ) 
					AudioManager.CarSound.CarEngineMedium();
				else if ( speed > 1.5f ) 
					AudioManager.CarSound.CarEngineHigh();
				else
					AudioManager.CarSound.CarEngineStop();
			}
			
			
			// calculate move direction
			if ( b_isBoost )
				rotationSpeed 	= ( speed + BOOST_SPEED ) * SPEED_RATIO ;
			else
				rotationSpeed 	= speed * SPEED_RATIO ;
			
			if ( v3_direction != Vector3.zero )
			{
				// Turns toward the waypoint direction by a fraction of rotationSpeed × step. For
				// example, speed 1.0 without boost gives 2.75 × 0.02 = 0.055 of the remaining
				// angle per step with a 0.02 s step.
				v3_moveDirection = Vector3.Slerp( v3_moveDirection, v3_direction, rotationSpeed * Time.fixedDeltaTime );
			 	v3_moveDirection = v3_moveDirection.normalized;
			} 
			else
				v3_moveDirection = Vector3.zero;
			
			// calculate move speed
			Vector3 movement;
			// Boost adds BOOST_SPEED to this step's distance, so 1.0 becomes 1.3 units per step,
			// without changing speed itself.
			if ( b_isBoost )
				movement = v3_moveDirection * ( speed + BOOST_SPEED );
			else
				movement = v3_moveDirection * speed;
			
			// move track by direction and speed
			// CharacterController.Move() is slowly if using with movement*Time ( count in seconds )
			Vector3 lastPosition = transform.position;
			transform.position += movement;
			// Adds the distance actually moved, which the distance property exposes.
			f_distance 	   += Vector3.Distance(lastPosition, transform.position);
			
			// change direction
			if ( v3_moveDirection != Vector3.zero )
				transform.rotation = Quaternion.LookRotation(v3_moveDirection);
			
			// update distance score
			if ( Mathf.FloorToInt( f_distance % Constants.f_distancePoint ) == 0 )
				uiInGame.uiScorePage.UpdateScore();
			
			// for wheel spin
			float movePrev 		= input.moveHorizontal ;
			// Tire spin in degrees per step is proportional to speed, so speed 1.0 spins the tires
			// 30° each step.
			float currentRotation = speed * MAX_WHEEL_SPIN;
			
			// check not slipping
			if ( !Constants.b_isSlipping )
			{
				// move - left and right
				if ( useKeyBoard )
					input.moveHorizontal = Input.GetAxis("Horizontal");
				else
				{
					// steering sensitive
					if ( DeviceInfo.GEN == DeviceInfo.GEN_IPAD )
						f_sensitive = Input.acceleration.y * 2.0f * Mathf.Abs( Input.acceleration.y * 2.0f );
					else
						f_sensitive = Input.acceleration.y * 1.5f * Mathf.Abs( Input.acceleration.y * 1.5f );
				
							
					// The tilt is squared but keeps its sign, which softens small tilts: an iPad
					// tilt of 0.3 gives 0.6 × 0.6 = 0.36. The result is clamped to ±1 and then
					// negated to become the steering input.
					f_sensitive = Mathf.Clamp( f_sensitive, -1f, 1f );
					
					input.moveHorizontal = -f_sensitive;
				}
				
				// set king tire sound
				float lf_diff = Mathf.Abs( movePrev - input.moveHorizontal );
				// The tire sound follows how much the input changed since the last step; a change
				// of 0.4 plays CarTire2, and changes of 0.15 or less play nothing.
				if ( lf_diff > 0.15f )
				{
					if ( lf_diff > 0.15f && lf_diff <= 0.35f )
						AudioManager.CarSound.CarTire1();
					else if ( lf_diff > 0.35f && lf_diff <= 0.55f ) 
						AudioManager.CarSound.CarTire2();
					else if ( lf_diff > 0.55f && lf_diff <= 0.75f ) 
						AudioManager.CarSound.CarTire3();
					else if ( lf_diff > 0.75f ) 
						AudioManager.CarSound.CarTire4();
				}
				
				// position
				float lf_position 		= car.transform.localPosition.x + input.moveHorizontal * MOVE_DISTANCE;
				
				// rotation
				float lf_rotationY		= input.moveHorizontal * MAX_ROTATION;
				
				// front wheel
				float lf_wheelRotation 	= input.moveHorizontal * MAX_WHEEL_TURN;
				
				Vector3 v3_localPosition = Vector3.zero;
				// For example, x = 10.6 with full right input gives 11.25, which fails this test,
				// so the else branch pins x to 11 and starts the wall recovery.
				if ( Mathf.Abs(lf_position) < WALL_LIMIT )
				{
					if ( lf_position == WALL_LIMIT ) 
					{
						if ( b_isHitWall && input.moveHorizontal > 0 )
							b_waitForHitWall = true;
						else
							b_waitForHitWall = false;
					}
					else if ( lf_position == -WALL_LIMIT )
					{
						if ( b_isHitWall && input.moveHorizontal < 0 )
							b_waitForHitWall = true;
						else
							b_waitForHitWall = false;
					}
					else
						b_waitForHitWall = false;
					
					v3_localPosition = new Vector3( lf_position, car.transform.localPosition.y, 0 );	
				}
				else
				{
					// The body is pinned to the wall on the side its current x is on.
					b_isHitWall		 = true;
					b_waitForHitWall = true;
					
					if ( car.transform.localPosition.x < 0 )
						v3_localPosition = new Vector3( -WALL_LIMIT, car.transform.localPosition.y, 0 );						
					else
						v3_localPosition = new Vector3(WALL_LIMIT, car.transform.localPosition.y, 0 );						
				}
				car.transform.localPosition = v3_localPosition ;
				
				// rotation
				if ( b_waitForHitWall )
				{
					// rotate to 0 rotation
					float carRot_y = Mathf.DeltaAngle( 0, car.transform.localEulerAngles.y );
					// Eases the yaw back toward 0 by WALL_HIT_SPEED degrees per step, so 20° takes
					// 40 steps. Within ±0.5° it snaps to 0 and clears both wall flags so normal
					// steering resumes.
					if ( carRot_y > WALL_HIT_SPEED )
					{
						carRot_y -= WALL_HIT_SPEED;
						carRot_y = Mathf.Max(carRot_y, 0);
					}
					else if ( carRot_y < -WALL_HIT_SPEED )
					{
						carRot_y += WALL_HIT_SPEED;
						carRot_y = Mathf.Min(carRot_y, 0);
					}
					else
					{
						carRot_y = 0;
						b_isHitWall		 = false;
						b_waitForHitWall = false;
					}
				
					car.transform.localEulerAngles = new Vector3(car.transform.localEulerAngles.x, carRot_y, car.transform.localEulerAngles.z);
				
					// The wheels ease back the same way, and any wheel reaching 0 also clears the
					// wall flags.
					foreach ( GameObject wheel in frontWheels )
					{
						float rot_y = Mathf.DeltaAngle( 0, wheel.transform.localEulerAngles.y );
						if ( rot_y > WALL_HIT_SPEED )
						{
							rot_y -= WALL_HIT_SPEED;
							rot_y = Mathf.Max(rot_y, 0);
						}
						else if ( rot_y < -WALL_HIT_SPEED )
						{
							rot_y += WALL_HIT_SPEED;
							rot_y = Mathf.Min(rot_y, 0);
						}
						else
						{
							rot_y = 0;
							b_isHitWall		 = false;
							b_waitForHitWall = false;
						}
						
						wheel.transform.localEulerAngles = new Vector3( 0, rot_y, 0 );
					}
					// for 4 wheel drive
					if ( fourWheelDrive )
					{
						foreach ( GameObject wheel in rearWheels )
						{
							float rot_y = Mathf.DeltaAngle( 0, wheel.transform.localEulerAngles.y );
							if ( rot_y > WALL_HIT_SPEED )
							{
								rot_y -= WALL_HIT_SPEED;
								rot_y = Mathf.Max(rot_y, 0);
							}
							else if ( rot_y < -WALL_HIT_SPEED )
							{
								rot_y += WALL_HIT_SPEED;
								rot_y = Mathf.Min(rot_y, 0);
							}
							else
							{
								rot_y = 0;
								b_isHitWall		 = false;
								b_waitForHitWall = false;
							}
							
							wheel.transform.localEulerAngles = new Vector3( 0, rot_y, 0 );
						}
					}
				}
				else
				{
					// Normal steering sets the yaw directly from the input, so an input of 0.5
					// gives 20° on the body and the front wheels.
					car.transform.localEulerAngles = new Vector3(car.transform.localEulerAngles.x, lf_rotationY, car.transform.localEulerAngles.z);
				
					foreach ( GameObject wheel in frontWheels )
						wheel.transform.localEulerAngles = new Vector3( 0, lf_wheelRotation, 0 );
				
					// for 4 wheel drive
					if ( fourWheelDrive )
					{
						foreach ( GameObject wheel in rearWheels )
							wheel.transform.localEulerAngles = new Vector3( 0, lf_wheelRotation, 0 );
					}
				}
			}
			else
			{
				// Zeroing the input means the first tire-sound check after slipping compares
				// against 0.
				input.moveHorizontal = 0.0f ;
				
				// Slipping sets f_slipEndTime to now + 3 s, so this counts down from 3. Above 1 s the
				// car spins by 3.5 * remaining degrees per step; in the last second it eases back to
				// face forward.
				float timeLeft = f_slipEndTime - Time.time;
				
				if ( timeLeft <= 1.0f )
				{
					// q_forward is the outer transform's facing. Each step closes fixedDeltaTime ×
					// 3 of the remaining gap.
					Quaternion q_forward = Quaternion.LookRotation( transform.forward, transform.up ) ;
					car.transform.rotation = Quaternion.Slerp( car.transform.rotation, q_forward, ( Time.fixedDeltaTime * 3f ) );
				}
				else
					car.transform.Rotate(0.0f, f_slipSpeed * timeLeft, 0.0f, Space.Self);
				
				// front wheel
				foreach ( GameObject wheel in frontWheels )
					wheel.transform.localEulerAngles = new Vector3( 0.0f, 0.0f, 0.0f );
				
				// for 4 wheel drive
				if ( fourWheelDrive )
				{
					foreach ( GameObject wheel in rearWheels )
						wheel.transform.localEulerAngles = new Vector3( 0.0f, 0.0f, 0.0f );
				}
			}
			
			// tire rotation
			foreach ( GameObject obj in tires )
				obj.transform.Rotate(Vector3.right * currentRotation, Space.Self );
		}
	}
	///////////////////////// PUBLIC FUNCTIONS //////////////////////////
	public void IncreaseSpeed()
	{
		// Adds 0.01 per lap number, so lap 3 adds 0.03, clamped to the range 0.7–2.0. It sets
		// speed directly, skipping the ramp.
		f_originalSpeed = Mathf.Clamp( f_originalSpeed + ( SPEED_INCREASE * Constants.in_currentLap ), MIN_SPEED, MAX_SPEED) ;
		speed			 = f_originalSpeed ;
	}
	
	public void IncreaseAppearLimit()
	{
		// For example, 5 at lap 2 becomes 5 + 0.5 × 2 = 6. The value never goes above 11.
		APPEAR_LIMIT = Mathf.Min( APPEAR_LIMIT + ( APPEAR_LIMIT_INCREASE * Constants.in_currentLap ), 11.0f );
	}
	
	public void SlowDown()
	{
		// This guard keeps a second SlowDown before recovery from replacing the target with the
		// slow speed.
		if ( !b_isSlowDown )
		{
			b_isSlowDown    = true;
			f_originalSpeed = speed;
			speed           = SLOW_SPEED;
		}
	}
	
	public void IncreaseSpeedToOriginal()
	{
		// Climbs 0.01 per step and may overshoot by less than that. The next call then snaps speed
		// to the target and ends the slowdown.
		if ( speed < f_originalSpeed )
			speed += SPEED_INCREASE;
		else
		{
			speed           = f_originalSpeed;
			b_isSlowDown    = false;
		}
	}
	
	public void DisabledParticle()
	{
		smoke.emit   = false;
		streak.emit  = false;
	}
	
	public void DecreaseSpeedToZero()
	{
		// Speed drops 0.005 per step. Once it is at or below 0.01 the game ends here, and setting
		// IS_GAME_OVER stops FixedUpdate from calling this again.
		if ( speed <= SPEED_INCREASE ) 
		{
			speed                       = 0;
			Constants.IS_GAME_OVER      = true;
			smoke.emit					= false;
			streak.emit 				= false;
			GameData.noFuelTotal++;
			uiInGame.GameOver();
		}
		else
			speed -= 0.005f;
	
	}
	
	public void NoFuel()
	{
		// From now on FixedUpdate calls DecreaseSpeedToZero instead of the ramp up.
		if ( !b_isNoFuelSlowDown ) 
			b_isNoFuelSlowDown = true;
	}
	
	public void CollectFruitIfNoFuel()
	{
		// Does something only during the fuel slowdown; afterwards FixedUpdate ramps speed back up
		// to the target.
		if ( b_isNoFuelSlowDown )
		{
			b_isNoFuelSlowDown = false;
			uiInGame.uiFruitBar.Init();
		}
	}
	
	public void SetSmoke( float damage )
	{
		// Below 60 damage there is no smoke, from 60 up to 80 the smoke is light, and at 80 or
		// more it is heavy.
		if ( damage >= 60.0f && damage < 80.0f )
		{
			smoke.emit 			= true;
			smoke.minEnergy 	= 0.1f;
			smoke.maxEnergy 	= 3.0f;
			smoke.minEmission 	= 15;
			smoke.maxEmission 	= 15;
		}
		else if ( damage >= 80.0f )
		{
			smoke.emit 			= true;
			smoke.minEnergy 	= 0.1f;
			smoke.maxEnergy 	= 5.0f;
			smoke.minEmission 	= 30;
			smoke.maxEmission 	= 30;
		}
		else
			smoke.emit 			= false;
	}
	
	public void Slipping()
	{
		// Stopping by name before restarting means a repeated slip restarts the three-second
		// timer, instead of an earlier coroutine clearing the flag early.
		StopCoroutine("WaitForSlip");
		Constants.b_isSlipping = true;
		b_isBoost              = false;
		streak.emit            = false;
		Constants.b_isDoublePoint = false;
		f_slipSpeed      = 3.5f;
		f_slipEndTime    = Time.time + 3.0f;
		StartCoroutine( "WaitForSlip" );
		
	}
	
	IEnumerator WaitForSlip()
    {
        // Matches the three seconds set in f_slipEndTime, so the spin countdown and the flag end
        // together.
        yield return new WaitForSeconds(3.0f);
		Constants.b_isSlipping = false;
    }
	
	public void NoDamage()
	{
		// A repeated call restarts the five-second window in the same way.
		StopCoroutine("WaitNoDamage");
		Constants.b_isNoDamage = true;
		StartCoroutine( "WaitNoDamage" );
	}
	
	IEnumerator WaitNoDamage()
    {
        yield return new WaitForSeconds(5.0f);
		Constants.b_isNoDamage = false;
		// Leaves the body alpha at 0 when no-damage ends.
		carBody.material.color = new Color( carBody.material.color.r, carBody.material.color.g, carBody.material.color.b, 0 );
    }
}
