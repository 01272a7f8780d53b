using UnityEngine;

/// <summary>
/// Kinematic until hit so the pylon stays put; HitCollisionObject pushes this root rigidbody.
/// </summary>
[RequireComponent (typeof(Rigidbody))]
public class Pylons : Objects
{
	void Awake()
	{
        //get component
        car = GameObject.Find("Car").GetComponent<CarController>();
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
		f_force = 0f;
		
		//set kinematic
		rigidbody.isKinematic = true;
		
		//stop fade
		b_startFade = false;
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
		if (collision.gameObject.layer ==
		    LayerMask.NameToLayer("Player")) 
		{
			// Made dynamic first, otherwise the AddForce in HitCollisionObject has no effect.
			rigidbody.isKinematic = false;
			HitCollisionObject (collision);	
		}
	}
}
