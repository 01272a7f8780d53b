/*
 * Base behaviour for road obstacles and collectables that the player car hits or drives through. A
 * subclass fills cl_colliders and calls SetupStartTransform once, then calls a FadeOut method each
 * frame and HitCollisionObject or HitTriggerObject on contact. Those hit methods set b_startFade,
 * the fade lowers the meshes' _Alpha each frame, and at the end the object is removed from
 * ObjectManager by its index while ResetObject restores the recorded start pose and player
 * collisions.
 */
using UnityEngine;

public class Objects : MonoBehaviour
{
    /// <summary>
    /// objectName selects the hit sound, the scoring in HitTriggerObject and the pylon and spike
    /// special cases; it is matched exactly, case included.
    /// </summary>
    public string objectName = string.Empty;

    //fade out
    protected float f_alpha = 1f;
    /// <summary>
    /// Alpha falls by this amount per fade step, so from 1 it reaches 0 after about 40 steps.
    /// </summary>
    protected float f_alphaAmount = 0.025f;

    //force
    protected const float FORCE = 20f;

    //start pos & rot
    protected Vector3 v3_startPos = Vector3.zero;
    protected Quaternion q_rotation = Quaternion.identity;
    protected Vector3 v3_forceNormal = Vector3.zero;

    //objects & meshes
    public GameObject[] meshObjects;
    public GameObject[] shadowObjects;

    //player
    protected CarController car;
    protected ObjectManager objManager;
    protected UIInGameManager uiIngame;

    //colliders
    protected Collider[] cl_colliders;

    //particles
    public ParticleEmitter explosion;
    public ParticleEmitter spark;

    //index
    protected int in_index;

    //momement
    protected bool b_startFade;

    //in screem
    protected bool b_inScreen;

    //check damage
    protected bool b_isDamage;

    //check slip
    protected bool b_isSlip;

    //forces
    protected float f_force;

    /// <summary>
    /// Start positions and rotations of each mesh object, in meshObjects order, captured by
    /// SetupStartTransform and read back by ResetObject.
    /// </summary>
    protected Vector3[] v3_startPosMeshs;
    protected Quaternion[] q_rotationMeshs;

    //player collider
    protected Collider playerCollider;

    /// <summary>
    /// index is the slot passed to ObjectManager.RemoveArray when this object leaves play.
    /// </summary>
    public int index
    {
        get { return in_index; }
        set { in_index = value; }
    }

    public bool isInScreen
    {
        get { return b_inScreen; }
    }

    public Collider[] colliders
    {
        get { return cl_colliders; }
    }

    /// <summary>
    /// Setup start position and rotation.
    /// </summary>
    protected void SetupStartTransform()
    {
        // Must run before the first hit so ResetObject has poses to return to; world-space values
        // are stored, so moving a parent later does not shift the restore point.
        v3_startPos = transform.position;
        q_rotation = transform.rotation;

        v3_startPosMeshs = new Vector3[meshObjects.Length];
        q_rotationMeshs = new Quaternion[meshObjects.Length];
        for (int i = 0; i < meshObjects.Length; i++)
        {
            v3_startPosMeshs[i] = meshObjects[i].transform.position;
            q_rotationMeshs[i] = meshObjects[i].transform.rotation;
        }
    }

    /// <summary>
    /// Fade out the collectable
    /// </summary>
    protected void FadeOutCollectable()
    {
        //when the car reach the position
        if (CameraChecking.ObjectInView(transform.position))
        {
            // Once seen, b_inScreen lets the off-screen branch recycle an object the car passed
            // without touching.
            b_inScreen = true;
            
            if (b_startFade)
            {
                // Mathf.Max pins alpha at 0, so the f_alpha <= 0 check below is met even if
                // repeated subtraction overshoots.
                f_alpha = Mathf.Max(f_alpha - f_alphaAmount, 0f);
                foreach (GameObject g in meshObjects)
                {
                    g.renderer.material.SetFloat("_Alpha", f_alpha);
                    // Each step also lifts each collectable mesh 0.75 units and turns it 60
                    // degrees, so over about 40 steps it rises roughly 30 units while spinning.
                    g.transform.position += Vector3.up * 0.75f;
                    g.transform.transform.Rotate(Vector3.up, 60f);
                }

                //reset tọa độ về ban đầu(gần mặt đường)
                if (f_alpha <= 0f)
                {
                    //remove
                    if(objManager != null) objManager.RemoveArray(in_index);

                    //reset
                    ResetObject();
                }
            }
        }
        else
        {
            // Leaving the view mid-fade ends the fade at once instead of waiting for alpha to
            // reach 0; an object never on screen and not hit is left alone.
            if (b_startFade)
            {
                //remove
                if (objManager != null) objManager.RemoveArray(in_index);
                
                //reset
                ResetObject();
            }
            else
            {
                //when out of screen
                if (b_inScreen)
                {
                    //remove
                    if (objManager != null) objManager.RemoveArray(in_index);
                    
                    ResetObject();
                }
            }
        }
    }

    /// <summary>
    /// Fade out the obstacle
    /// </summary>
    protected void FadeOutObstacle()
    {
        //when the car reach the position
        if (CameraChecking.ObjectInView(transform.position))
        {
            b_inScreen = true;
            
            if (b_startFade)
            {
                f_alpha = Mathf.Max(f_alpha - f_alphaAmount, 0f);
                foreach (GameObject g in meshObjects)
                {
                    g.renderer.material.SetFloat("_Alpha", f_alpha);
                }
				
                //reset tọa độ về ban đầu(gần mặt đường)
                if (f_alpha <= 0f)
                {
                    // Pylons are parked at (0, 0, 500) and deactivated instead of being handed
                    // back to ObjectManager and reset.
                    if (objectName == "PYLONS")
                    {
                        transform.position = new Vector3(0, 0f, 500f);
                        gameObject.active = false;
                    }
                    else
                    {
                        //remove
                        if (objManager != null) objManager.RemoveArray(in_index);

                        //reset
                        ResetObject();
                    }
                }
            }
        }
        else
        {
            // Off screen, a hit object is cleared at once; an unhit one is recycled only if it was
            // seen and is not a pylon.
            if (b_startFade)
            {
                if (objectName == "PYLONS")
                {
                    transform.position = new Vector3(0, 0f, 500f);
                    gameObject.active = false;
                }
                else
                {
                    //remove
                    if (objManager != null) objManager.RemoveArray(in_index);
                 
                    //reset
                    ResetObject();
                }
            }
            else
            {
                //when out of screen
                if (b_inScreen && objectName != "PYLONS")
                {
                    //remove
                    if (objManager != null) objManager.RemoveArray(in_index);
                    
                    ResetObject();
                }
            }
        }
    }

    /// <summary>
    /// Reset position, scale, rotation...
    /// </summary>
    protected virtual void ResetObject()
    {
        //explosion particle
        if (explosion != null && spark != null)
        {
            // Particle emission is stopped only when both explosion and spark are assigned.
            explosion.emit = false;
            spark.emit = false;
        }

        // The root rigidbody is not removed here, so the hit's velocity and spin go with the transform.
        transform.position = v3_startPos;
        transform.rotation = q_rotation;
        // Clearing velocity and spin keeps the object from drifting off its start pose when next
        // used.
        if (rigidbody != null)
        {
            rigidbody.velocity = Vector3.zero;
            rigidbody.angularVelocity = Vector3.zero;
        }

        b_startFade = false;
        f_alpha = 1;

        //reset mesh
        for (int i = 0; i < meshObjects.Length; i++)
        {
            // Each mesh goes back to its captured pose and full opacity.
            meshObjects[i].transform.position = v3_startPosMeshs[i];
            meshObjects[i].transform.rotation = q_rotationMeshs[i];
            meshObjects[i].renderer.material.SetFloat("_Alpha", f_alpha);
        }

        //active shadow object
        foreach (GameObject g in shadowObjects)
        {
            g.active = true;
        }

        //destroy reigidbody
        if (cl_colliders.Length > 1)
        {
            // Rigidbodies added per collider at a hit are destroyed so the pieces stop simulating;
            // for SPIKE_A and SPIKE_B they are kept.
            if (objectName != "SPIKE_A" && objectName != "SPIKE_B")
            {
                foreach (Collider c in cl_colliders)
                {
                    if (c.gameObject.rigidbody != null)
                    {
                        Destroy(c.gameObject.rigidbody);
                    }
                }
            }
        }

        //ignore collider
        if (playerCollider != null)
        {
            foreach (Collider c in cl_colliders)
            {
                // Collisions with the player, switched off at the hit, are switched back on; this
                // needs playerCollider, which is recorded only on a player hit.
                Physics.IgnoreCollision(playerCollider, c, false);
            }
        }

        // Clearing these flags lets the reused object be seen, damaged and slipped on again.
        b_inScreen = false;
        b_isDamage = false;
        b_isSlip = false;
    }

    /// <summary>
    /// Hit the rigigdbody objects
    /// </summary>
    /// <param name="collision">Collision.</param>
    protected void HitCollisionObject(Collision collision)
    {
        // Only contacts from objects on the "Player" layer count; anything else leaves the object
        // untouched.
        if (collision.gameObject.layer ==
            LayerMask.NameToLayer("Player"))
        {
            //gen ami cho obstacle
            playerCollider = collision.collider;

            if (shadowObjects != null)
            {
                foreach (GameObject g in shadowObjects)
                {
                    g.active = false;
                }
            }

            // The push scales with car speed: at speed 10, f_force is 10 * 20 = 200.
            f_force = car.speed * FORCE;
            
			// Only the first contact is used; its normal times f_force becomes the single-body
			// push, 200 along the normal in that example.
			v3_forceNormal = f_force * collision.contacts[0].normal;
			
            /*
			 * Vì mỗi object có format collider khác nhau nên xử lý riêng biệt
			 * Objects có về 1 collider thì rididbody của nó sẽ là parent
			 * Objects có hơn 1 collider thì rididbody của mỗi child sẽ là parent
			 */
            if (cl_colliders.Length > 1)
            {
                PlaySound();
                foreach (Collider c in cl_colliders)
                {
                    // Each collider's object gets its own new gravity rigidbody and is blown out
                    // from the contact point with radius 5 and upward modifier 0.05 as an instant
                    // velocity change, so the pieces scatter apart.
                    c.gameObject.AddComponent<Rigidbody>();
                    c.gameObject.rigidbody.useGravity = true;
                    c.gameObject.rigidbody.AddExplosionForce(f_force, 
					                                         collision.contacts[0].point, 5f, 0.05f,
					                                         ForceMode.VelocityChange);
                    // Ignoring collisions with the car's collider stops the car from hitting the
                    // flying pieces again.
                    Physics.IgnoreCollision(collision.collider, c);
                }
                b_startFade = true;
            }
            else
            {
                PlaySound();
                foreach (Collider c in cl_colliders)
                {
                    Physics.IgnoreCollision(collision.collider, c);
                }
                
				// A single-collider object moves as one body through its own rigidbody, pushed
				// three times harder: 600 along the normal at speed 10.
				rigidbody.AddForce(v3_forceNormal * 3f, 
				                   ForceMode.VelocityChange);
                
				b_startFade = true;
            }
        }
    }

    /// <summary>
    /// Hit the tiggers objects.
    /// </summary>
    /// <param name="other">Other.</param>
    protected void HitTriggerObject(Collider other)
    {
        if (other.gameObject.layer ==
            LayerMask.NameToLayer("Player"))
        {
            playerCollider = other;

            PlaySound();

            //get UI position of the car
            Vector3 viewPosition = Camera.mainCamera.WorldToViewportPoint(
                car.carContainer.transform.position);
            // The car's viewport position from the main camera is turned into a point in the UI
            // camera's world, so the floating text appears 40 units above the car on screen.
            Vector3 UIpos = uiIngame.UICamera.ViewportToWorldPoint(viewPosition);

            Vector3 pos = new Vector3(UIpos.x, 
			                          UIpos.y + 40f, UIpos.z);
            int sum = 0;

            switch (objectName)
            {
                case "WRENCH":
                    uiIngame.fText.ShowText(pos, "REPAIR");
                    // A wrench repairs by applying negative damage, taking 50 off the damage bar,
                    // and scores nothing.
                    uiIngame.uiDamageBar.ApplyDamage(-50f);
                    AudioManager.Sound.ImpactWrench();
                    break;

                case "LOGO":
                    // Points are 1000 for a logo and 100 otherwise, doubled to 2000 or 200 while
                    // double points are on.
                    sum = 1000;
                    if (Constants.b_isDoublePoint)
                        sum = sum * 2;

                    uiIngame.fText.ShowText(pos, 
					                        "INVINCIBLE +" + sum.ToString());
                    
                    uiIngame.uiScorePage.AddScore(sum);
                    break;

                default:
                    sum = 100;
                    if (Constants.b_isDoublePoint)
                        sum = sum * 2;

                    uiIngame.fText.ShowText(pos, 
					                        "+" + sum.ToString());
                    uiIngame.uiScorePage.AddScore(sum);
                    break;
            }

            //deactivate shadow object
            foreach (GameObject g in shadowObjects)
            {
                g.active = false;
            }

            // Setting b_startFade hands the object to the fade method, which fades and then
            // recycles it.
            b_startFade = true;
        }
    }

    /// <summary>
    /// Play AudioSound when...
    /// </summary>
    protected void PlaySound()
    {
        // Picks the impact or pickup sound by objectName; names not listed fall back to the
        // wall-hit sound.
        switch (objectName)
        {
            case "OBS_BARREL_A":
                AudioManager.Sound.CarHitBarrel2();
                break;

            case "OBS_BARREL_B":
                AudioManager.Sound.CarHitBarrel2();
                break;

            case "OBS_BARREL_C":
                AudioManager.Sound.CarHitBarrel2();
                break; 

            case "OBS_BARREL_D":
                AudioManager.Sound.CarHitBarrel2();
                break; 

            case "M_BARREL":
                AudioManager.Sound.CarHitBarrel1();
                break;  

            case "OBS_BARREL_LARGE":
                AudioManager.Sound.CarHitCargo();
                break;

            case "OBS_CRATE_A":
                AudioManager.Sound.CarHitCrate3();
                break;

            case "OBS_CRATE_B":
                AudioManager.Sound.CarHitCrate2();
                break;

            case "OBS_HAYBALE_A":
                AudioManager.Sound.CarHitCrate1();
                break; 

            case "OBS_HAYBALE_B":
                AudioManager.Sound.CarHitCrate2();
                break; 

            case "OBS_TIRE_A":
                AudioManager.Sound.CarHitBrick2();
                break;

            case "OBS_TIRE_B":
                AudioManager.Sound.CarHitBrick2();
                break;

            case "SPIKE_A":
                AudioManager.Sound.CarHitSpike();
                break;

            case "SPIKE_B":
                AudioManager.Sound.CarHitSpike();
                break;

            case "LOG":
                AudioManager.Sound.CarHitLogs();
                break;

            case "OIL_SLICK":
                // An oil slick cuts the engine loop before the spin sound, using the car-sound
                // player rather than the general sound player.
                AudioManager.CarSound.CarEngineStop();
                AudioManager.CarSound.CarSpin();
                break;

            case "FRUIT":
                AudioManager.Sound.CollectFuel();
                break;

            case "PYLONS":
                AudioManager.Sound.CarHitBrick1();
                break;

            case "WRENCH":
                AudioManager.Sound.CollectWrench();
                break;

            case "LOGO":
                AudioManager.Sound.CollectCoin();
                break;
				
			case "OBS_WALL":
                AudioManager.Sound.CarHitWall();
                break;
				
            default:
                AudioManager.Sound.CarHitWall();
                break;
        } 
    }
}
