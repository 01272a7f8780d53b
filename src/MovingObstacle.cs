/*
 * Drives an obstacle that, once on screen, slides its parent along a set direction while spinning
 * its own rigidbody. On hitting the player it applies damage, frees its constraints, is blasted
 * away and fades out. Until a hit, X and Z position and X and Y rotation stay frozen, so the
 * parent carries the travel. StartMoving must supply a direction and speed; otherwise the parent
 * translation adds zero and the obstacle spins without travelling. ResetObject returns the parent,
 * this object and the child meshes to their saved poses so the obstacle can be reused.
 */
using UnityEngine;

public class MovingObstacle : Objects
{
    /// <summary>
    /// Travel of the parent per physics step is drawn between these bounds, for example 0.2 units
    /// per FixedUpdate.
    /// </summary>
    private const float MAX_MOVE_SPEED = 0.225f;
    private const float MIN_MOVE_SPEED = 0.175f;

    /// <summary>
    /// Sent to the damage bar on the first player hit, unless the no-damage flag is set.
    /// </summary>
    public float damage = 20.0f;

    private Vector3 v3_moveDirection = Vector3.zero;
    private bool b_startMoving;
    private float f_speed;
    /// <summary>
    /// Parent pose captured in Awake and restored by ResetObject.
    /// </summary>
    private Vector3 v3_pStartPos = Vector3.zero;
    private Quaternion q_pRotation = Quaternion.identity;

    private void Awake()
    {
        car = GameObject.Find("Car").GetComponent<CarController>();
        objManager = GameObject.Find("ObjectsManager").GetComponent<ObjectManager>();
        uiIngame = GameObject.Find("UI Control").GetComponent<UIInGameManager>();
        cl_colliders = gameObject.GetComponentsInChildren<Collider>();

        // A parent transform is required; the parent is what moves, so its start pose is kept
        // apart from this object's own.
        v3_pStartPos = transform.parent.position;
        q_pRotation = transform.parent.rotation;

        SetupStartTransform();

        // Only Y position and Z rotation stay free until a collision; ResetObject reapplies the
        // same mask.
        rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
    }

    private void Start()
    {
        f_alpha = 1.0f;
        b_startFade = false;
        b_inScreen = false;
        b_isDamage = false;
        b_startMoving = false;
    }

    private void Update()
    {
        if (!Constants.IS_GAME_PAUSE && !Constants.IS_GAME_OVER)
        {
            FadeOutObstacle();
            // Movement follows visibility: it starts when the object is seen, stops when it
            // leaves, and can start again if it comes back on screen.
            if (!b_startMoving)
            {
                if (b_inScreen)
                    b_startMoving = true;
            }
            else
            {
                if (!b_inScreen)
                {                    
                    b_startMoving = false;
                }
            }
            
        }
    }

    private void FixedUpdate()
    {
        if (!Constants.IS_GAME_PAUSE && !Constants.IS_GAME_OVER)
        {
            // Each step makes the body non-kinematic so physics can act on it and spins it by 25
            // about its local right axis, while the parent moves it along the path.
            if (b_startMoving)
            {
                //move using force
                rigidbody.isKinematic = false;
                //move using translation
                rigidbody.transform.RotateAroundLocal(Vector3.right, 25);
                transform.parent.position += v3_moveDirection * f_speed;
            }
        }
    }

    private void OnCollisionEnter(UnityEngine.Collision collision)
    {
        // b_isDamage limits this to one hit per life; only ResetObject clears it.
        if (collision.gameObject.layer == LayerMask.NameToLayer("Player") && !b_isDamage)
        {
            //need help true
            Constants.b_isHitObstacles = true;

            playerCollider = collision.collider;
            b_startMoving = false;
            b_isDamage = true;

            //check no damage
            if (!Constants.b_isNoDamage)
            {
                uiIngame.uiDamageBar.ApplyDamage(damage);
            }

            if (shadowObjects != null)
            {
                foreach (GameObject shadow in shadowObjects)
                    shadow.active = false;
            }

            rigidbody.constraints = RigidbodyConstraints.None;

            // Impact strength scales with car speed, for example speed 10 gives 200. That value
            // drives an explosion with radius 5 and upward modifier 0.05.
            f_force = car.speed * 20;

            v3_forceNormal = f_force * collision.contacts[0].normal;
            PlaySound();

            // Ignoring each child collider against the player lets the car pass through while the
            // body flies off; ResetObject restores these pairs through the stored playerCollider.
            foreach(Collider col in cl_colliders)
            {
                Physics.IgnoreCollision(collision.collider, col);
            }
           
            rigidbody.AddExplosionForce(f_force, collision.contacts[0].point, 5.0f, 0.05f, ForceMode.VelocityChange);
            b_startFade = true;
        }
        else if(collision.gameObject.layer == LayerMask.NameToLayer("Wall"))
        {
            // Hitting a wall stops travel and fades the obstacle out without damage.
            b_startMoving = false;
            b_startFade = true;
            
        }
    }

    protected override void ResetObject()
    {
        // The particle emitters are stopped only when both are assigned.
        if (explosion != null && spark != null)
        {
            explosion.emit = false;
            spark.emit = false;
        }

        transform.parent.position = v3_pStartPos;
        transform.parent.rotation = q_pRotation;

        // The base-class start pose is restored after the parent's, so this object ends at its own
        // saved place.
        transform.position = v3_startPos;
        transform.rotation = q_rotation;
        rigidbody.isKinematic = true;
        rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        b_startMoving = false;
        b_startFade = false;
        f_alpha = 1.0f;
        // Mesh i is restored from index i of the saved position and rotation arrays, and alpha
        // returns to 1 through the _Alpha shader property.
        for (int i = 0; i < meshObjects.Length; i++)
        {
            meshObjects[i].transform.position = v3_startPosMeshs[i];
            meshObjects[i].transform.rotation = q_rotationMeshs[i];

            meshObjects[i].renderer.material.SetFloat("_Alpha", f_alpha);
        }

        foreach (GameObject shadow in shadowObjects)
            shadow.active = true;

        if (playerCollider != null)
        {
            foreach (Collider col in cl_colliders)
            {
                Physics.IgnoreCollision(playerCollider, col, false);
            }
        }

        // Clearing both flags arms the obstacle for another on-screen start and another hit.
        b_inScreen = false;
        b_isDamage = false;
    }

    public void StartMoving(Vector3 moveDirection)
    {
        v3_moveDirection = moveDirection;
        // The speed is drawn fresh on each call, uniformly between 0.175 and 0.225.
        f_speed = Random.Range(MIN_MOVE_SPEED, MAX_MOVE_SPEED);
    } 
}
