/*
 * Represents a pickup that finds the car, object manager and in-game UI by scene object name when
 * it wakes. Once SetMoving has been called, it can patrol back and forth between two points.
 * Update turns the patrol on when b_inScreen first becomes true and off when it becomes false
 * again, while FixedUpdate does the stepping. On contact with a Player-layer collider it adds the
 * pickup to the GameData counters (and some Constants counters) and adds a fruit-bar slice. It
 * then hands the rest of the hit to the Objects base class through HitTriggerObject.
 */
using UnityEngine;

public class Collectable : Objects
{
    /// <summary>
    /// Difficulty tier set per instance; nothing in this class reads it.
    /// </summary>
    public enum MODE { NONE, BEGINNER, NOVICE, ADVANCED, EXPERT };
    /// <summary>
    /// Kind of fruit. Others is the default; it counts nothing and adds no fruit-bar slice, so
    /// non-fruit pickups such as the LOGO item use it.
    /// </summary>
    public enum TYPE 
    { 
        Lemon, 
        PersianLime, 
        KeyLime, 
        Navel, 
        Cara, 
        Blood, 
        Valencia, 
        Grapefruit, 
        RioStar, 
        MeloGold, 
        Sweetie, 
        Pummelo, 
        Orlando, 
        Minneloa, 
        Fairchild, 
        Dancy, 
        Satsuma, 
        Royal, 
        Honey, 
        Pixie, 
        Nugget,
        Shatsa,
        Murcott,
        Others 
    };

    public Collectable.MODE mode;
    public Collectable.TYPE type = TYPE.Others;

    /// <summary>
    /// b_isMoveObj enables patrolling at all, and b_startMoving is set once the object has come on
    /// screen; FixedUpdate moves the object only while both are true.
    /// </summary>
    private bool b_isMoveObj, b_startMoving;
    private Vector3 v3_start = Vector3.zero, v3_end = Vector3.zero;
    private float f_distance;
    private float f_moveStep = 0.25f;
    /// <summary>
    /// Direction of the current leg: true heads toward v3_end, false heads back toward v3_start.
    /// </summary>
    private bool b_isMoveToEnd;

    private void Awake()
    {
        // Each lookup needs an object with exactly this name in the scene; if Find returns null,
        // the GetComponent call throws here.
        car = GameObject.Find("Car").GetComponent<CarController>();
        objManager = GameObject.Find("ObjectsManager").GetComponent<ObjectManager>();
        uiIngame = GameObject.Find("UI Control").GetComponent<UIInGameManager>();
        cl_colliders = gameObject.GetComponentsInChildren<Collider>();

        v3_start = Vector3.zero;
        v3_end = Vector3.zero;

        SetupStartTransform();
    }

    public void SetMoving(Vector3 start, Vector3 end)
    {
        // Snaps to the start point at once so the first leg begins at a known place; motion itself
        // waits until the object is seen on screen.
        transform.position = start;

        v3_start = start;
        v3_end = end;
        b_isMoveObj = true;
        // Clearing b_startMoving means a reused object waits for b_inScreen again before it
        // patrols.
        b_startMoving = false;
        b_isMoveToEnd = true;
    }

    /// <summary>
    /// Start does not touch v3_start, v3_end or b_isMoveObj, so a SetMoving call made before Start
    /// runs keeps its patrol.
    /// </summary>
    private void Start()
    {
        f_alpha = 1.0f;
        b_startFade = false;
        b_inScreen = false;
        b_startMoving = false;
        f_moveStep = 0.25f;
    }

    private void Update()
    {
        // Fading and the on-screen state both freeze while the game is paused or over.
        if (!Constants.IS_GAME_PAUSE && !Constants.IS_GAME_OVER)
        {
            FadeOutCollectable();

            if(b_isMoveObj)
            {
                // Two phases: wait until the object is on screen, then stop once it leaves.
                // Because b_isMoveObj is cleared, patrolling does not resume unless SetMoving is
                // called again.
                if(!b_startMoving)
                {
                    if(b_inScreen)
                        b_startMoving = true;
                }
                else
                {
                    if(!b_inScreen)
                    {
                        b_isMoveObj = false;
                        b_startMoving = false;
                    }
                }
                
            }
        }
        
    }

    /// <summary>
    /// Moves up to f_moveStep (0.25) units per physics step, turning around within 0.1 of either
    /// end. Example: end 2 units away takes 8 steps.
    /// </summary>
    private void FixedUpdate()
    {
        if (b_isMoveObj && b_startMoving)
        {
            if (b_isMoveToEnd)
            {
                f_distance = Vector3.Distance(v3_end, transform.position);

                // On arrival the leg flips and the same step already heads back, so the object
                // does not pause at an end. For example, at 0.05 from v3_end the direction flips
                // and it moves up to 0.25 toward v3_start in the same step.
                if (f_distance < 0.1f)
                {
                    b_isMoveToEnd = false;
                    transform.position = Vector3.MoveTowards(transform.position, v3_start, f_moveStep);
                }
                else
                    transform.position = Vector3.MoveTowards(transform.position, v3_end, f_moveStep);
            }
            else
            {
                // Same turnaround as the outbound leg, mirrored toward v3_end.
                f_distance = Vector3.Distance(v3_start, transform.position);

                if (f_distance < 0.1f)
                {
                    b_isMoveToEnd = true;
                    transform.position = Vector3.MoveTowards(transform.position, v3_end, f_moveStep);
                }
                else
                    transform.position = Vector3.MoveTowards(transform.position, v3_start, f_moveStep);
            }
        }
    }

    private void OnTriggerEnter(Collider collider)
    {
        // Only Player-layer colliders count; the patrol stops first so the object stays where it
        // was hit.
        if (collider.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            b_isMoveObj = false;
            b_startMoving = false;

            // Every fruit type has its own case, so only Others reaches default. The first seven
            // cases also bump a matching Constants counter; the rest update GameData only.
            switch (type)
            {
                case Collectable.TYPE.Grapefruit:
                    GameData.in_grapeFruit += 1;
                    Constants.in_grapeFruit += 1;
                    break;
                case Collectable.TYPE.Lemon:
                    GameData.in_lemon += 1;
                    Constants.in_lemon += 1;
                    break;
                case Collectable.TYPE.KeyLime:
                    GameData.in_lime += 1;
                    Constants.in_lime += 1;
                    break;
                case Collectable.TYPE.Valencia:
                    GameData.in_orange += 1;
                    Constants.in_orange += 1;
                    break;
                case Collectable.TYPE.Pummelo:
                    GameData.in_pummelo += 1;
                    Constants.in_pummelo += 1;
                    break;
                case Collectable.TYPE.Blood:
                    GameData.in_bOrange += 1;
                    Constants.in_bOrange += 1;
                    break;
                case Collectable.TYPE.Cara:
                    GameData.in_cara += 1;
                    Constants.in_cara += 1;
                    break;
                case Collectable.TYPE.Dancy:
                    GameData.in_dancy += 1;
                    break;
                case Collectable.TYPE.Fairchild:
                    GameData.in_fairchild += 1;
                    break;
                case Collectable.TYPE.Honey:
                    GameData.in_honey += 1;
                    break;
                case Collectable.TYPE.MeloGold:
                    GameData.in_meloGold += 1;
                    break;
                case Collectable.TYPE.Minneloa:
                    GameData.in_minneloa += 1;
                    break;
                case Collectable.TYPE.Murcott:
                    GameData.in_murcott += 1;
                    break;
                case Collectable.TYPE.Navel:
                    GameData.in_navel += 1;
                    break;
                case Collectable.TYPE.Nugget:
                    GameData.in_nugget += 1;
                    break;
                case Collectable.TYPE.Orlando:
                    GameData.in_orlando += 1;
                    break;
                case Collectable.TYPE.PersianLime:
                    GameData.in_persianLime += 1;
                    break;
                case Collectable.TYPE.Pixie:
                    GameData.in_pixie += 1;
                    break;
                case Collectable.TYPE.RioStar:
                    GameData.in_rioStar += 1;
                    break;
                case Collectable.TYPE.Royal:
                    GameData.in_royal += 1;
                    break;
                case Collectable.TYPE.Satsuma:
                    GameData.in_satsuma += 1;
                    break;
                case Collectable.TYPE.Shatsa:
                    GameData.in_shatsa += 1;
                    break;
                case Collectable.TYPE.Sweetie:
                    GameData.in_sweetie += 1;
                    break;
                default:
                    // An Others object named LOGO calls car.NoDamage; any other Others object adds
                    // nothing here.
                    if (objectName == "LOGO")
                    {
                        car.NoDamage();
                    }
                    break;
            }

            // Only fruit pickups refresh the collector totals and go to the fruit bar; the bar's
            // boolean result decides whether the car's CollectFruitIfNoFuel is called.
            if (type != TYPE.Others)
            {
                GameData.UpdateCitrusCollector();

                if (uiIngame.uiFruitBar.AddNewSlice(type))
                    car.CollectFruitIfNoFuel();
            }

            // Runs for every Player hit, fruit or not, after the counters have been updated.
            HitTriggerObject(collider);
        }
    }
}
