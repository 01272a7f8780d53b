/*
 * Obstacle that damages the car once per hit: solid obstacles take damage on collision, while
 * spikes, walls and oil slicks react as triggers. Awake finds the car, ObjectManager and UI by
 * scene object name, and Update fades and recycles the obstacle each frame outside pause and game
 * over.
 */
using UnityEngine;

public class Obstacle : Objects
{
	//damage
	public float damage = 20f;
	
	void Awake()
	{
        //get component
        car = GameObject.Find("Car").GetComponent<CarController>();
        // These named scene objects must exist when Awake runs, since GetComponent is called on
        // whatever GameObject.Find returns.
        objManager = GameObject.Find("ObjectsManager").GetComponent<ObjectManager>();
        uiIngame = GameObject.Find("UI Control").GetComponent<UIInGameManager>();

        //set colliders
        cl_colliders = gameObject.GetComponentsInChildren<Collider>();
		
		//set start transform
        SetupStartTransform();
	}
	
	// Use this for initialization
	void Start ()
	{
		//init
		f_alpha = 1f;
		
		//stop the fade
		b_startFade = false;

        //reset
        b_inScreen = false;

        //reset
        b_isDamage = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!Constants.IS_GAME_PAUSE && !Constants.IS_GAME_OVER) 
		{
			//fade out when it reach the position
			FadeOutObstacle();
		}
	}
	
	//Kiem tra va cham
	void OnCollisionEnter(Collision collision)
	{
		// b_isDamage allows one damage per hit; ResetObject clears it when the obstacle is reused.
		if (collision.gameObject.layer ==
		    LayerMask.NameToLayer("Player") && !b_isDamage) 
		{
			b_isDamage = true;
			
			Constants.b_isHitObstacles = true;
			
			// b_isHitObstacles is set even when no-damage mode skips the damage bar.
			if (!Constants.b_isNoDamage)
			{
				uiIngame.uiDamageBar.ApplyDamage (damage);
			}
			
			HitCollisionObject (collision);	
		}
	}

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.layer ==
            LayerMask.NameToLayer("Player"))
        {
            // Spikes and walls take damage on trigger entry and start fading without being knocked
            // away.
            if (objectName == "SPIKE_A" || objectName == "SPIKE_B" || objectName == "OBS_WALL")
            {
                if (!b_isDamage)
                {
                    Constants.b_isHitObstacles = true;

                    PlaySound();

                    //reset
                    b_isDamage = true;

                    //deactivate shadow object
                    foreach (GameObject g in shadowObjects)
                    {
                        g.active = false;
                    }

                    if (!Constants.b_isNoDamage)
                    {
                        uiIngame.uiDamageBar.ApplyDamage(damage);
                    }
                    b_startFade = true;
                }
            }
            else
            {
                if (objectName == "OIL_SLICK")
                {
                    // b_isSlip limits each slick to one slip until the obstacle is reset.
                    if (!b_isSlip)
                    {
                        Constants.b_isHitObstacles = true;

                        PlaySound();

                        b_isSlip = true;

                        car.Slipping();
                    }
                }
            }
        }
    }
}
