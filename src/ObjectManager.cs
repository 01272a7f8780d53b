/*
 * Spawns collectables and obstacles on the track ahead of the car from a repeating timer, with the
 * odds and difficulty chosen by Constants.s_currentMode. Awake finds the car and the track layer,
 * Start clears the slot table and computes the spawn interval from car.speed, and Init picks the
 * mode's ratios and starts CreateObjects with that interval, so Init relies on Start having run.
 * Each tick, CreateObjects rolls the dice and calls the Get* spawners, which share
 * GetAppearPosition to place objects relative to the car's further waypoint and raycast them down
 * onto the track. Each spawned object claims one or more of MAX_OBJECT slot flags and stores its
 * slot in its index field; RemoveArray frees that slot again.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectManager : MonoBehaviour
{
    /// <summary>
    /// Per-mode limit copied into f_objectLimit by Init: BEGINNER, NOVICE and unknown modes use 17,
    /// while ADVANCED, EXPERT and MASTER use OBJECT_LIMIT_HARD.
    /// </summary>
    const float               OBJECT_LIMIT    = 17.0f;
    const float               OBJECT_LIMIT_HARD = 23.0f;

    /// <summary>
    /// Scales the spawn interval, which is 1 / car.speed * 1.15 seconds; a faster car gives a
    /// shorter interval.
    /// </summary>
    const float               MULTIPLY_SPEED  = 1.15f;

    /// <summary>
    /// Size of the slot table and the cap on live spawned objects counted by in_count;
    /// CreateObjects spawns nothing while in_count is at or above 15.
    /// </summary>
    const int                 MAX_OBJECT      = 15;

    /// <summary>
    /// Sideways offset of the two obstacles placed on either side of a logo collectable.
    /// </summary>
    const float               DISTANCE        = 5.5f;
    /// <summary>
    /// Step along the way direction between objects spawned at the same waypoint. GetObstables also
    /// uses it as the lateral spread for containers other than staticObstacles.
    /// </summary>
    const float               DISTANCE_INCREASE   = 9.0f;

    public const float      OBJECT_APPEAR_RATIO = 1.0f;
    /// <summary>
    /// Delay in seconds before the first CreateObjects call after Init or SetAppearRate.
    /// </summary>
    public const float      WAIT_TIME           = 0.1f;
    /// <summary>
    /// Height at which spawn positions are set before the downward raycast; it is also the ray
    /// length, so the track surface must lie within 10 units below this height to be hit.
    /// </summary>
    public const float      Y_POS               = 10.0f;

    /// <summary>
    /// Chance per tick of placing static obstacles. With the default of 1.0 the Random.value &lt;
    /// 1.0 test passes on almost every tick.
    /// </summary>
    public float                staticObstaclesRatio = 1.0f;
    public float                collectableRatio = 0.85f;
    public float                logoCollectableRatio = 0.1f;
    /// <summary>
    /// The logo and wrench chances are tested only while their counters in Constants are below 2.
    /// </summary>
    public float wrenchCollectableRatio = 0.1f;

    public ObjectContainer      collectablesBEGINNER;
    public ObjectContainer      collectablesNOVICE;
    public ObjectContainer      collectablesADVANCED;
    public ObjectContainer      collectablesEXPERT;
    public ObjectContainer      collectablesMASTER;

    public ObjectContainer      logoCollectable;
    public ObjectContainer      wrenchCollectable;
    public ObjectContainer       staticObstacles;
    public ObjectContainer       staticLargeObstacles;
    public ObjectContainer       movingObstacles;
    public ObjectContainer      oilObstacles;

    /// <summary>
    /// The three ratios below are set only by Init, per mode, and stay at 0 until Init runs.
    /// </summary>
    float                       movingObstaclesRatio;
    float                       bombRatio;
    float                       movingCollectablesRatio;
    /// <summary>
    /// Slot table of MAX_OBJECT flags; true means a live spawned object owns that index. It is set
    /// by the Get* spawners and cleared by RemoveArray and Stop.
    /// </summary>
    bool[]                      objects;
    /// <summary>
    /// Count of live spawned objects. A logo group adds 3 and every other spawn adds 1; RemoveArray
    /// lowers it and clamps it at 0.
    /// </summary>
    int                         in_count;
    CarController               car;
    /// <summary>
    /// Raycast mask holding only the "Track" layer, so spawns land only on the track surface.
    /// </summary>
    LayerMask                   onlyTrackLayer;

    float                       f_appearRate;
    float                       f_objectLimit;

    /// <summary>
    /// Grows by DISTANCE_INCREASE on every GetAppearPosition call. Its only use is the test for
    /// zero, which detects the very first placement.
    /// </summary>
    float                f_distanceOverTime;
    /// <summary>
    /// zPos and xPos persist between calls, so several objects spawned at one waypoint line up
    /// further and further along the way.
    /// </summary>
    float                zPos;
    float                xPos;

    /// <summary>
    /// Toggles on every GetLogoCollectible call that hits the track, so only every other such call
    /// tries to place a logo group.
    /// </summary>
    bool                        b_isObstacleWithLogo;
    /// <summary>
    /// Waypoint used by the previous placement. Comparing it with the current one decides whether
    /// zPos restarts or keeps advancing.
    /// </summary>
    Vector3                     lastWayPosition;
    Vector3                     waypointPosition;

    /// <summary>
    /// Prefab type names that BEGINNER obstacle spawns are restricted to through
    /// GetRandomPrefab(objectsType).
    /// </summary>
    string[]                    objectsType;

    private void Awake()
    {
        // Requires a scene object named "Car" with a CarController; otherwise GetComponent runs on
        // null and Awake throws.
        car = GameObject.Find("Car").GetComponent<CarController>();        
        // Shifts 1 by the layer number to build a mask for just that layer.
        onlyTrackLayer = 1 << LayerMask.NameToLayer("Track");       
        objects                 = new bool[MAX_OBJECT];

        f_distanceOverTime = 0.0f;

        // Publishes the current mode's collectable type list to Constants.a_inFruitsType. An
        // unrecognised mode leaves the previous value in place.
        switch(Constants.s_currentMode)
        {
            case "BEGINNER":
                Constants.a_inFruitsType = collectablesBEGINNER.objectTypes;
            break;

            case "NOVICE":
                Constants.a_inFruitsType = collectablesNOVICE.objectTypes;
            break;

            case "ADVANCED":
                Constants.a_inFruitsType = collectablesADVANCED.objectTypes;
            break;

            case "EXPERT":
                Constants.a_inFruitsType = collectablesEXPERT.objectTypes;
            break;

            case "MASTER":
                Constants.a_inFruitsType = collectablesMASTER.objectTypes;
            break;
        }       
    }

    void Start()
    {        
        for(int i = 0; i < MAX_OBJECT; i++)
        {
            objects[i] = false;
        }

        // Start resets the spawn state, so a reload of this behaviour begins with empty slots and
        // no stacking offset.
        in_count = 0;
        zPos = 0.0f;
        xPos = 0.0f;

        b_isObstacleWithLogo = false;

        // Seeds waypointPosition. lastWayPosition stays zero, so the first placement normally
        // counts as a new waypoint.
        waypointPosition = car.waypoints.GetFurtherWayPosition();
        objectsType = new string[]{ "OBS_CRATE_A", "OBS_CRATE_B", "OBS_HAYBALE_A", "OBS_HAYBALE_B" };
        lastWayPosition = Vector3.zero;

        // Evaluated left to right as (1 / speed) * 1.15. For example, speed 20 gives 0.05 * 1.15 =
        // 0.0575 s between ticks, and speed 10 gives 0.115 s. A speed of 0 makes the float
        // division yield infinity.
        f_appearRate = 1.0f / car.speed * MULTIPLY_SPEED;
    }

    public void Init()
    {
        // Ratios rise with the mode: for example, EXPERT gives oil obstacles a 30% chance per tick
        // and moving obstacles a 40% chance. BEGINNER and unknown modes get no oil and no moving
        // collectables.
        switch(Constants.s_currentMode)
        {
            case "BEGINNER":
                bombRatio = 0.0f;
                movingObstaclesRatio = 0.0f;
                movingCollectablesRatio = 0.0f;                
                f_objectLimit = OBJECT_LIMIT;
            break;

            case "NOVICE":
                bombRatio = 0.0f;
                movingObstaclesRatio = 0.15f;
                movingCollectablesRatio = 0.0f;                
                f_objectLimit = OBJECT_LIMIT;
            break;

            case "ADVANCED":
                bombRatio = 0.15f;
                movingObstaclesRatio = 0.25f;
                movingCollectablesRatio = 0.25f;
                f_objectLimit = OBJECT_LIMIT_HARD;
            break;

            case "EXPERT":
                bombRatio = 0.3f;
                movingObstaclesRatio = 0.4f;
                movingCollectablesRatio = 0.35f;
                f_objectLimit = OBJECT_LIMIT_HARD;
            break;

            case "MASTER":
                bombRatio = 0.5f;
                movingObstaclesRatio = 0.55f;
                movingCollectablesRatio = 0.5f;
                f_objectLimit = OBJECT_LIMIT_HARD;
            break;

            default:
                bombRatio = 0.0f;
                movingObstaclesRatio = 0.0f;
                movingCollectablesRatio = 0.0f;
                f_objectLimit = OBJECT_LIMIT;
            break;
        }

        // Uses the interval computed in Start or SetAppearRate. Calling Init twice without Pause
        // or Stop starts a second repeating timer alongside the first.
        InvokeRepeating("CreateObjects", WAIT_TIME, f_appearRate);
    }

    public void Pause()
    {
        // CancelInvoke with no arguments stops every pending Invoke on this behaviour, including
        // the CreateObjects timer; Init or SetAppearRate is needed to restart it.
        CancelInvoke();
    }

    /// <summary>
    /// Returns the collectable container matching the mode name, or null for any other mode string.
    /// </summary>
    public ObjectContainer GetCurrentCollectableContainer()
    {
        switch (Constants.s_currentMode)
        {
            case "BEGINNER":
                return collectablesBEGINNER;
            case "NOVICE":
                return collectablesNOVICE;
            case "ADVANCED":
                return collectablesADVANCED;
            case "EXPERT":
                return collectablesEXPERT;
            case "MASTER":
                return collectablesMASTER;
            default:
                return null;

        }


    }

    /// <summary>
    /// Called by the InvokeRepeating timer. A pause stops the timer, while a game-over tick simply
    /// does nothing and keeps the timer running.
    /// </summary>
    void CreateObjects()
    {
        if (!Constants.IS_GAME_PAUSE)
        {
            if (!Constants.IS_GAME_OVER)
            {
                // A full slot table skips the whole tick. Individual spawners also drop their
                // object when the random slot they pick is taken.
                if (in_count < MAX_OBJECT)
                {
                    bool isLogoCollectable = Random.value < logoCollectableRatio;
                    // A logo group uses the whole tick: when it is chosen, no other rolls happen.
                    // This branch is taken with about a 10% chance while fewer than 2 logos have
                    // been placed.
                    if(isLogoCollectable == true && Constants.in_logoCount < 2)
                    {
                        GetLogoCollectible();
                    }
                    else
                    {
                        // A wrench and a regular collectable are exclusive, but the obstacle rolls
                        // further down run after either of them.
                        bool isWrenchCollectable = Random.value < wrenchCollectableRatio;
                        if(isWrenchCollectable == true && Constants.in_wrenchCount < 2)
                        {
                            GetCollectible(wrenchCollectable);
                        }
                        else
                        {
                            // With the default collectableRatio of 0.85, a regular collectable
                            // follows here in about 85% of the ticks that reach this point.
                            // movingCollectablesRatio then picks the sliding or the static variant
                            // for the current mode.
                            bool isCollectable = Random.value < collectableRatio;
                            if(isCollectable == true)
                            {
                                bool isMovingCollectable = Random.value < movingCollectablesRatio;
                                
                                if(isMovingCollectable)
                                {
                                    switch(Constants.s_currentMode)
                                    {
                                        case "BEGINNER":
                                            GetMovingCollectible(collectablesBEGINNER);
                                        break;

                                        case "NOVICE":
                                            GetMovingCollectible(collectablesNOVICE);
                                        break;

                                        case "ADVANCED":
                                            GetMovingCollectible(collectablesADVANCED);
                                        break;

                                        case "EXPERT":
                                            GetMovingCollectible(collectablesEXPERT);
                                        break;

                                        case "MASTER":
                                            GetMovingCollectible(collectablesMASTER);
                                        break;
                                    }
                                   
                                }
                                else
                                {
                                    switch (Constants.s_currentMode)
                                    {
                                        case "BEGINNER":
                                            GetCollectible(collectablesBEGINNER);
                                            break;

                                        case "NOVICE":
                                            GetCollectible(collectablesNOVICE);
                                            break;

                                        case "ADVANCED":
                                            GetCollectible(collectablesADVANCED);
                                            break;

                                        case "EXPERT":
                                            GetCollectible(collectablesEXPERT);
                                            break;

                                        case "MASTER":
                                            GetCollectible(collectablesMASTER);
                                            break;
                                    }
                                }
                                
                            }
                        }
                        

                        // Uses <= where the other rolls use <.
                        bool isMovingObstacle = Random.value <= movingObstaclesRatio;
                        if (isMovingObstacle)
                        {
                            GetMovingObstables();
                        }

                        bool isOilObstacle = Random.value < bombRatio;                        
                        if (isOilObstacle)
                        {
                            GetObstables(oilObstacles);
                        }

                        // MASTER and EXPERT get one more collectable per tick, split between
                        // moving and static variants by movingCollectablesRatio. Other modes get
                        // none.
                        if(Constants.s_currentMode == "MASTER")
                        {
                            bool isCollectableExtra = Random.value < movingCollectablesRatio;
                            if(isCollectableExtra)
                            {
                                GetMovingCollectible(collectablesMASTER);
                            }
                            else
                            {
                                GetCollectible(collectablesMASTER);
                            }
                        }
                        else if(Constants.s_currentMode == "EXPERT")
                        {                            
                            bool isCollectableExtra = Random.value < movingCollectablesRatio;
                            if (isCollectableExtra)
                            {
                                GetMovingCollectible(collectablesEXPERT);
                            }
                            else
                            {
                                GetCollectible(collectablesEXPERT);
                            }
                        }                        

                        bool isCreateObstacles = Random.value < staticObstaclesRatio;
                        if (isCreateObstacles)
                        {
                            // The odds grow with the lap as (lap - 2) * 0.1. Laps 1 and 2 give a
                            // value of 0 or less, so the test always fails; lap 5 gives 0.3, and
                            // from lap 12 the value is 1.0 or more.
                            bool isLargeObstacle = Random.value < (Constants.in_currentLap-2) * 0.1;

                            // ADVANCED and above always place two obstacles, the second being a
                            // large one when the lap roll succeeds. NOVICE places one static
                            // obstacle, or a static and a large one. BEGINNER places one static
                            // obstacle, or two static ones, and never a large one.
                            if (Constants.s_currentMode != "BEGINNER" && Constants.s_currentMode != "NOVICE")
                            {
                                if(isLargeObstacle)
                                {
                                    GetObstables(staticObstacles);
                                    GetObstables(staticLargeObstacles);
                                }
                                else
                                {
                                    GetObstables(staticObstacles);
                                    GetObstables(staticObstacles);
                                }
                            }
                            else
                            {
                                if(isLargeObstacle)
                                {
                                    if(Constants.s_currentMode == "BEGINNER")
                                    {
                                        GetObstables(staticObstacles);
                                        GetObstables(staticObstacles);
                                    }
                                    else
                                    {
                                        GetObstables(staticObstacles);
                                        GetObstables(staticLargeObstacles);
                                    }
                                }
                                else
                                {
                                    GetObstables(staticObstacles);
                                }
                            }

                            
                        }
                    }                    
                   
                }                
            }
        }
        else
        {
            // A paused game stops the timer entirely instead of waiting, so it does not fire again
            // until Init or SetAppearRate is called.
            CancelInvoke();
        }
    }

    

    /// <summary>
    /// The new-waypoint branch picks a random depth between 0 and 4.5 along the way, so successive
    /// first spawns do not line up. Each further call at the same waypoint adds 9; for example,
    /// depths of 2, then 11, then 20. The zDistance argument does not take part in the computation.
    /// </summary>
    Vector3 GetAppearPosition(ref Vector3 carDirection, float xDistance, float zDistance) // object will create near the car
    {
        waypointPosition = car.waypoints.GetFurtherWayPosition();
        
        if(waypointPosition != lastWayPosition)
        {
            f_distanceOverTime += DISTANCE_INCREASE;
            zPos = Random.Range(0, DISTANCE_INCREASE/2.0f);
        }
        else if(f_distanceOverTime == 0.0f)
        {
            f_distanceOverTime += DISTANCE_INCREASE;
            zPos = 0.0f;
        }
        else
        {
            f_distanceOverTime += DISTANCE_INCREASE;
            zPos += DISTANCE_INCREASE;
        }

        // The lateral offset is uniform in [-xDistance, xDistance] along Cross(direction, up). In
        // Unity, Cross(forward, up) is the left vector (-1, 0, 0), so positive xPos moves the
        // spawn to the car's left.
        xPos = Random.Range(-xDistance, xDistance);       

        carDirection = car.waypoints.GetWayVector(true);

        Vector3 projectLine = Vector3.Cross(carDirection, Vector3.up);
        Vector3 way = zPos * carDirection;
        Vector3 projectLineAppear = xPos * projectLine;

        Vector3 directionAppearPosition = Vector3.zero;
        Vector3 appearPos = Vector3.zero;

        directionAppearPosition = waypointPosition + projectLineAppear + way;
        // Only x and z come from the waypoint. The height is forced to Y_POS so that the caller's
        // downward raycast starts above the track.
        appearPos = new Vector3(directionAppearPosition.x, Y_POS, directionAppearPosition.z);
       
        lastWayPosition = waypointPosition;
       
        return appearPos;
    }

    /// <summary>
    /// Unlike the first overload, a new waypoint resets the depth to 0 instead of a random value. A
    /// moving object is pinned to one edge: isStartRight gives -xDistance, which is the right side
    /// of a forward way vector. Both callers in this class pass true for both flags.
    /// </summary>
    Vector3 GetAppearPosition(ref Vector3 carDirection, float xDistance, float zDistance, bool isMovingObject, bool isStartRight)
    {        
        waypointPosition = car.waypoints.GetFurtherWayPosition();

        if (waypointPosition != lastWayPosition)
        {
            f_distanceOverTime += DISTANCE_INCREASE;
            zPos = 0;
        }
        else if(f_distanceOverTime == 0.0f)
        {
            f_distanceOverTime += DISTANCE_INCREASE;
            zPos = 0.0f;
        }
        else
        {
            f_distanceOverTime += DISTANCE_INCREASE;
            zPos += DISTANCE_INCREASE;
        }

        if(isMovingObject == false)
        {
            xPos = Random.Range(-xDistance, xDistance);
        }
        else
        {
            if(isStartRight)
            {
                xPos = -xDistance;
            }
            else
            {
                xPos = xDistance;
            }
        }

        carDirection = car.waypoints.GetWayVector(true);

        Vector3 projectLine = Vector3.Cross(carDirection, Vector3.up);
        Vector3 way = zPos * carDirection;
        Vector3 projectLineAppear = xPos * projectLine;

        Vector3 directionAppearPosition = Vector3.zero;
        Vector3 appearPos = Vector3.zero;

        directionAppearPosition = waypointPosition + projectLineAppear + way;
        appearPos = new Vector3(directionAppearPosition.x, Y_POS, directionAppearPosition.z);

        lastWayPosition = waypointPosition;

        return appearPos;
    }

    void GetLogoCollectible()
    {        
        Vector3 carDirection = Vector3.zero;        
        // Lateral spread is ±6 around the waypoint, leaving room for the obstacles placed DISTANCE
        // to each side.
        Vector3 appearPos = GetAppearPosition(ref carDirection, 6.0f, f_objectLimit);

        RaycastHit hit;
        if (Physics.Raycast(appearPos, -Vector3.up, out hit, Y_POS, onlyTrackLayer))
        {
            Vector3 clampedPosition = hit.point + new Vector3(0, 0.03f, 0);
            // Cross(normal, direction) on flat ground is the right vector, for example up ×
            // forward = (1, 0, 0). Facing along it turns the object across the track.
            Vector3 projectLine = Vector3.Cross(hit.normal, carDirection);
            Quaternion rotation = Quaternion.LookRotation(projectLine);

            if(b_isObstacleWithLogo == false)
            {                
                b_isObstacleWithLogo = true;

                GameObject collectableObject = logoCollectable.GetRandomPrefab();
                int currentArrayCount = 0;
                List<int> storeArray = new List<int>();
                                
                // Collects every free slot, because a logo group needs three at once: the logo and
                // two obstacles.
                for(int i = 0; i < MAX_OBJECT; i++)
                {
                    if(!objects[i])
                    {
                        storeArray.Add(i);
                        currentArrayCount++;
                    }
                }

                if(currentArrayCount >= 3)
                {
                    int[] freeArrayIndex = new int[3];
                    // Draws three distinct free slots by removing each pick from the list, so no
                    // slot is chosen twice.
                    for(int i = 0; i < 3; i++)
                    {
                        int randomIndex = Random.Range(0, storeArray.Count);
                        freeArrayIndex[i] = storeArray[randomIndex];
                        storeArray.RemoveAt(randomIndex);
                    }
                    storeArray = null;
                    
                    // in_count < 13 ensures that adding 3 keeps in_count within MAX_OBJECT. Slots
                    // are marked taken before the component check, so if a component is missing
                    // the slots stay taken with in_count unchanged.
                    if (collectableObject != null && in_count < MAX_OBJECT - 2 && objects[freeArrayIndex[0]] == false && objects[freeArrayIndex[1]] == false && objects[freeArrayIndex[2]] == false)
                    {                        
                        objects[freeArrayIndex[0]] = true;
                        objects[freeArrayIndex[1]] = true;
                        objects[freeArrayIndex[2]] = true;

                        collectableObject.transform.position = clampedPosition;
                        collectableObject.transform.rotation = rotation;

                        Collectable fruit = collectableObject.GetComponent<Collectable>();

                        GameObject leftObstacle;
                        if(Constants.s_currentMode == "BEGINNER")
                        {
                            leftObstacle = staticObstacles.GetRandomPrefab(objectsType);
                        }
                        else
                        {
                            leftObstacle = staticObstacles.GetRandomPrefab();
                        }

                        // The two obstacles sit symmetrically on opposite sides of the logo along
                        // projectLine.
                        Vector3 leftSidePosition = clampedPosition + projectLine * DISTANCE;

                        leftObstacle.transform.position = leftSidePosition;
                        leftObstacle.transform.rotation = rotation;

                        Obstacle leftObject = leftObstacle.GetComponent<Obstacle>();

                        GameObject rightObstacle;
                        if (Constants.s_currentMode == "BEGINNER")
                        {
                            rightObstacle = staticObstacles.GetRandomPrefab(objectsType);
                        }
                        else
                        {
                            rightObstacle = staticObstacles.GetRandomPrefab();
                        }

                        Vector3 rightSidePosition = clampedPosition - projectLine * DISTANCE;                       

                        rightObstacle.transform.position = rightSidePosition;
                        rightObstacle.transform.rotation = rotation;

                        Obstacle rightObject = rightObstacle.GetComponent<Obstacle>();

                        if (fruit != null &&  leftObject != null && rightObject != null)
                        {
                            fruit.index = freeArrayIndex[0];
                            leftObject.index = freeArrayIndex[1];
                            rightObject.index = freeArrayIndex[2];

                            // The group counts as three live objects, but in_logoCount rises by
                            // one per group.
                            in_count += 3;
                            Constants.in_logoCount++;
                        }
                    }
                }                                
            }
            else
            {
                // The flag is reset on the alternate call, so the next call that hits the track
                // may place a logo group again.
                b_isObstacleWithLogo = false;
            }
        }
    }

    void GetMovingObstables()
    {
        Vector3 carDirection = Vector3.zero;
        // Y_POS (10) is used here as the lateral offset, so the obstacle starts 10 units to the
        // right of the waypoint.
        Vector3 appearPos = GetAppearPosition(ref carDirection, Y_POS, f_objectLimit, true, true);

        RaycastHit hit;
        if (Physics.Raycast(appearPos, -Vector3.up, out hit, Y_POS, onlyTrackLayer))
        {
            // Raised higher than the other spawns (0.78 instead of 0.03) to sit the obstacle above
            // the track surface.
            Vector3 clampedPosition = hit.point + new Vector3(0, 0.78f, 0);
            Vector3 projectLine = Vector3.Cross(hit.normal, carDirection);
            Quaternion rotation = Quaternion.LookRotation(projectLine);
            
            GameObject overturnedBus = movingObstacles.GetRandomPrefab();
            // A random slot is tried once. If it is taken, nothing is placed this time and there
            // is no retry.
            int randIndex = Random.Range(0, MAX_OBJECT);

            if (overturnedBus != null && in_count < MAX_OBJECT && randIndex < MAX_OBJECT && objects[randIndex] == false)
            {                
                objects[randIndex] = true;

                overturnedBus.transform.position = clampedPosition;
                overturnedBus.transform.rotation = rotation;

                MovingObstacle busObject = overturnedBus.GetComponentInChildren<MovingObstacle>();
                
                // The obstacle starts on the right edge and moves along -projectLine, the left
                // vector, so it crosses the track from right to left.
                busObject.StartMoving((-projectLine).normalized);

                // Sets the explosion effect not to emit and the spark effect to emit for the newly
                // placed obstacle.
                if(busObject.explosion != null && busObject.spark != null)
                {
                    busObject.explosion.emit = false;
                    busObject.spark.emit = true;
                }

                if (busObject != null)
                {
                    busObject.index = randIndex;
                    in_count++;
                }
            }
        }
    }

    void GetMovingCollectible(ObjectContainer container)
    {
        Vector3 carDirection = Vector3.zero;        
        // The collectable starts at one edge, FRUITS_APPEAR_LIMIT - 1 from the centre line.
        Vector3 appearPos = GetAppearPosition(ref carDirection, CarController.FRUITS_APPEAR_LIMIT - 1.0f, f_objectLimit, true, true);
        
        RaycastHit hit;
        if (Physics.Raycast(appearPos, -Vector3.up, out hit, Y_POS, onlyTrackLayer))
        {
            Vector3 clampedPosition = hit.point + new Vector3(0, 0.03f, 0);
            Vector3 projectLine = Vector3.Cross(hit.normal, carDirection);
            Quaternion rotation = Quaternion.LookRotation(projectLine);

            // The opposite edge: twice the edge offset along -projectLine from the track hit
            // point. For example, with a limit of 5 and a unit projectLine, the opposite edge lies
            // 8 units to the left of a point 4 units right of centre.
            Vector3 farEdgePosition = -projectLine * ((CarController.FRUITS_APPEAR_LIMIT - 1.0f) * 2.0f) + clampedPosition;
                        
            GameObject collectableObject = container.GetRandomPrefab();
            int randIndex = Random.Range(0, MAX_OBJECT);

            if (collectableObject != null && in_count < MAX_OBJECT && randIndex < MAX_OBJECT && objects[randIndex] == false)
            {                
                objects[randIndex] = true;

                Collectable fruits = collectableObject.GetComponent<Collectable>();

                collectableObject.transform.rotation = rotation;

                // Rounding Random.value gives 1 for values of 0.5 and above, a coin flip that
                // decides which edge the collectable starts at; it then moves toward the other
                // edge.
                bool startFromLeft = Mathf.RoundToInt(Random.value) == 1;
                if(startFromLeft)
                {
                    collectableObject.transform.position = clampedPosition;
                    fruits.SetMoving(clampedPosition, farEdgePosition);
                }
                else
                {
                    collectableObject.transform.position = farEdgePosition;
                    fruits.SetMoving(farEdgePosition, clampedPosition);
                }
                
                if (fruits != null)
                {
                    fruits.index = randIndex;
                    in_count++;
                }
            }
        }
    }

    void GetCollectible(ObjectContainer container)
    {
        Vector3 carDirection = Vector3.zero;
        // Spread across ±(FRUITS_APPEAR_LIMIT - 1) so that collectables stay within the lateral
        // limit CarController defines.
        Vector3 appearPos = GetAppearPosition(ref carDirection, CarController.FRUITS_APPEAR_LIMIT - 1.0f, f_objectLimit);

        RaycastHit hit;
        if (Physics.Raycast(appearPos, -Vector3.up, out hit, Y_POS, onlyTrackLayer))
        {
            Vector3 clampedPosition = hit.point + new Vector3(0, 0.03f, 0);
            Vector3 projectLine = Vector3.Cross(hit.normal, carDirection);
            Quaternion rotation = Quaternion.LookRotation(projectLine);

            GameObject collectableObject = container.GetRandomPrefab();
            int randIndex = Random.Range(0, MAX_OBJECT);

            if (collectableObject != null && in_count < MAX_OBJECT && randIndex < MAX_OBJECT && objects[randIndex] == false)
            {
                objects[randIndex] = true;

                collectableObject.transform.position = clampedPosition;
                collectableObject.transform.rotation = rotation;

                Collectable fruit = collectableObject.GetComponent<Collectable>();
                if (fruit != null)
                {
                    fruit.index = randIndex;
                    in_count++;

                    // Only the wrench container raises in_wrenchCount, which CreateObjects caps at
                    // 2 before rolling for another wrench.
                    if(container == wrenchCollectable)
                    {
                        Constants.in_wrenchCount++;
                    }
                }
            }
        }
    }

    void GetObstables(ObjectContainer container)
    {
        // Static obstacles use CarController's lateral limit. Large and oil obstacles spread
        // across ±9.
        float appearLimit;
        if(container == staticObstacles)
        {
            appearLimit = CarController.APPEAR_LIMIT - 1.0f;
        }
        else
        {
            appearLimit = DISTANCE_INCREASE;
        }

        Vector3 carDirection = Vector3.zero;
        Vector3 appearPos = GetAppearPosition(ref carDirection, appearLimit, f_objectLimit);

        RaycastHit hit;
        if (Physics.Raycast(appearPos, -Vector3.up, out hit, Y_POS, onlyTrackLayer))
        {
            Vector3 clampedPosition = hit.point + new Vector3(0, 0.03f, 0);
            Vector3 projectLine = Vector3.Cross(hit.normal, carDirection);
            Quaternion rotation = Quaternion.LookRotation(projectLine);

            GameObject obsObject;
            // BEGINNER obstacles are restricted to the type names in objectsType, for every
            // container passed in.
            if(Constants.s_currentMode == "BEGINNER") 
            {
                obsObject = container.GetRandomPrefab(objectsType);
            }
            else
            {
                obsObject = container.GetRandomPrefab();
            }
            
            int randIndex = Random.Range(0, MAX_OBJECT);

            if (obsObject != null && in_count < MAX_OBJECT && randIndex < MAX_OBJECT && objects[randIndex] == false)
            {
                objects[randIndex] = true;

                obsObject.transform.position = clampedPosition;
                obsObject.transform.rotation = rotation;

                Obstacle obs = obsObject.GetComponent<Obstacle>();

                // Turns the explosion effect's emission off and the spark effect's emission on for
                // the placed obstacle, when both effects exist.
                if(obs != null && obs.explosion != null && obs.spark != null)
                {
                    obs.explosion.emit = false;
                    obs.spark.emit = true;
                }

                if (obs != null)
                {
                    obs.index = randIndex;
                    in_count++;
                }
            }
        }


    }

    /// <summary>
    /// index is the slot a spawner stored in the object's index field. An index outside 0–14 throws
    /// IndexOutOfRangeException. Calling it twice for one index frees the slot once but lowers
    /// in_count twice, down to the clamp at 0.
    /// </summary>
    public void RemoveArray(int index)
    {
        if (objects != null)
        {
            objects[index] = false;
            in_count--;

            if (in_count < 0)
            {
                in_count = 0;
            }
        }
    }

    /// <summary>
    /// Call this after car.speed changes, so the spawn interval follows the new speed (see the
    /// example above). The timer is cancelled first so that two timers never run at once; the
    /// slots of live objects stay taken.
    /// </summary>
    public void SetAppearRate()
    {
        CancelInvoke();
        f_appearRate = 1.0f / car.speed * MULTIPLY_SPEED;
        InvokeRepeating("CreateObjects", WAIT_TIME, f_appearRate);
    }

    public void Stop()
    {
        // Stops the spawn timer and frees all 15 slots, so new spawns can claim any slot once the
        // timer is started again.
        this.CancelInvoke();
        for (int i = 0; i < MAX_OBJECT; i++)
        {
            objects[i] = false;
        }
    }
}
