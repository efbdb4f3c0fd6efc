/*
 * Drives an attacking unit: after a random delay it finds a target by the tag that _AttakAT
 * selects, gives it to the Aimer and turns on PrefabShooter auto fire, then moves toward it each
 * physics step. realStart runs from Start when autoStart is set, or on the Z key, and sets
 * isStarted, which FixedUpdate waits for. Helicopters move HeliFatherTransform, hold a height
 * above the ground, and may retarget every two seconds through checkForNewTarget. Other units fly
 * at a fixed height and stop shooting once close. With useNavMesh set, FixedUpdate does nothing
 * and the NavMeshAgent gets destinations instead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class followCharNew : MonoBehaviour
{

    /// <summary>
    /// Read by realStart and checkForNewTarget to choose the tag to search for; enemySoldier uses
    /// the fixed tag "enemy" rather than a configurable field.
    /// </summary>
    public enum AttakAT
    {
        player,
        levelObjective,
        turretStaff, turretEnemy,
        enemySoldier
    }

    public AttakAT _AttakAT;
    public Transform target;
    public int moveSpeed;
    public int rotationSpeed;
    /// <summary>
    /// This is the transform that gets rotated and moved; for helicopters Awake sets it to
    /// HeliFatherTransform instead of this object's own transform.
    /// </summary>
    Transform myTransform; // this transform

    /// <summary>
    /// Set two seconds after realStart finishes; from then on, non-helicopter units stop turning
    /// and keep flying straight.
    /// </summary>
    bool gotF15Rotation;
    bool isStarted;

    public bool autoStart;

    Aimer _Aimer;
    PrefabShooter _PrefabShooter;

    public string playerTAG = "Player";
    public string levelObjectiveTAG = "levelObjective";
    public string turretStaffTAG = "turretStaffTAG";
    public string turretEnemyTAG = "turretEnemyTAG";
    /// <summary>
    /// Latches the first time a non-helicopter unit comes within distanceForStopShoot, so the
    /// weapons are switched off only once.
    /// </summary>
    bool stopShoot;

    /// <summary>
    /// Helicopters advance only while farther than this from the target, but they keep turning
    /// toward it when closer.
    /// </summary>
    public float maxDistance = 30.0f;
    public float distanceForStopShoot = 30.0f;

    public bool isHELI;
    public Transform HeliFatherTransform;
    public GameObject choperRoot;
    GameObject go;

    public bool useNavMesh;
    NavMeshAgent _agent;


    void Awake()
    {
        if (useNavMesh)
        {
            _agent = this.GetComponent<NavMeshAgent>();
        }

        if (isHELI)
        {
            choperRoot.SetActive(false);
            myTransform = HeliFatherTransform;
        }
        else
        {
            myTransform = transform;
        }
    }

    void Start()
    {

        if (isHELI)
        {
        }

        if (autoStart)
        {
            StartCoroutine(realStart());
        }
    }

    void stopRotateF15()
    {
        gotF15Rotation = true;
    }

    /// <summary>
    /// Invoked three seconds into realStart; by then realStart has already fetched _PrefabShooter,
    /// which this method uses.
    /// </summary>
    void showheli()
    {
        if (choperRoot)
        {
            choperRoot.SetActive(true);

        }
        _PrefabShooter.m_autoFire = true;
    }

    /// <summary>
    /// Non-helicopters wait first, then all units wait again before the lookup. Random.Range is
    /// given integers here, so it returns whole seconds up to one below the upper bound, for
    /// example 10 to 29.
    /// </summary>
    IEnumerator realStart()
    {

        if (!isHELI)
        {
            float startDelay = Random.Range(10, 30);
            yield return new WaitForSeconds(startDelay);
        }

        if (isHELI)
        {
            Invoke("showheli", 3.0f);
        }

        _Aimer = this.GetComponent<Aimer>();
        _PrefabShooter = this.GetComponent<PrefabShooter>();

        float lookupDelay = Random.Range(1, 10);
        yield return new WaitForSeconds(lookupDelay);


        go = null;
        if (_AttakAT == AttakAT.player)
        {
            go = GameObject.FindGameObjectWithTag(playerTAG);
        }
        else if (_AttakAT == AttakAT.levelObjective)
        {

            go = GameObject.FindGameObjectWithTag(levelObjectiveTAG);
        }
        else if (_AttakAT == AttakAT.turretEnemy)
        {

            go = GameObject.FindGameObjectWithTag(turretEnemyTAG);
        }
        else if (_AttakAT == AttakAT.turretStaff)
        {

            go = GameObject.FindGameObjectWithTag(turretStaffTAG);
        }
        else if (_AttakAT == AttakAT.enemySoldier)
        {

            go = GameObject.FindGameObjectWithTag("enemy");
        }



        // Helicopters attacking soldiers aim at the soldier's child named damageColliderSoldier
        // and keep retargeting every two seconds. A level objective is aimed at and fired on at
        // once. If nothing is found, retargeting starts and supplies a target later.
        if (isHELI)
        {
            if (go)
            {

                if (_AttakAT == AttakAT.enemySoldier)
                {
                    target = go.transform.Find("damageColliderSoldier");

                    if (useNavMesh)
                    {
                        _agent.SetDestination(target.position);
                    }
                    InvokeRepeating("checkForNewTarget", 2, 2);
                }
                else if (_AttakAT == AttakAT.levelObjective)
                {
                    target = go.transform;

                    if (useNavMesh)
                    {
                        _agent.SetDestination(target.position);
                    }

                    _Aimer.m_targetObject = target.gameObject;
                    _PrefabShooter.m_autoFire = true;
                }
                else
                {
                    target = go.transform;
                }




            }
            else
            {
                InvokeRepeating("checkForNewTarget", 2, 2);
            }
        }
        else if (go)
        {
            target = go.transform;
        }


        // isStarted is set last, so FixedUpdate only moves the unit after the lookup above has
        // run.
        Invoke("stopRotateF15", 2.0f);
        isStarted = true;
        if (!isHELI)
        {
            _Aimer.m_targetObject = go;
            _PrefabShooter.m_autoFire = true;
        }
    }



    /// <summary>
    /// Runs every two seconds. The agent's position is only turned toward the target while the
    /// agent is almost stopped (speed under 0.2). When no soldier is left, the Aimer target is
    /// cleared, but auto fire keeps its last setting.
    /// </summary>
    void checkForNewTarget()
    {

        if (_AttakAT == AttakAT.enemySoldier)
        {
            go = FindClosestGameObject("enemy");
            if (go)
            {
                target = go.transform.Find("damageColliderSoldier");

                if (useNavMesh)
                {
                    if (_agent)
                    {
                        _agent.SetDestination(target.position);
                    }

                    if (_agent.velocity.magnitude < 0.2f)
                    {
                        transform.LookAt(target.position);
                    }

                }

                _Aimer.m_targetObject = target.gameObject;
                _PrefabShooter.m_autoFire = true;
            }
            else
            {
                _Aimer.m_targetObject = null;
            }
        }else if (_AttakAT == AttakAT.levelObjective)
        {
            go = GameObject.FindGameObjectWithTag(levelObjectiveTAG);
            if (go)
            {
                target = go.transform;
            }
        }

    }

    void Update()
    {
        // Each Z press on a unit without autoStart launches another realStart coroutine.
        if (Input.GetKeyDown(KeyCode.Z) && !autoStart)
        {
            StartCoroutine(realStart());
        }


    }

    void FixedUpdate()
    {

        // A helicopter with no target yet waits for checkForNewTarget to supply one.
        if (!isStarted || useNavMesh || (isHELI && !target))
        {
            return;
        }


        if (isHELI)
        {
            // The Slerp factor rotationSpeed * deltaTime turns the unit a fraction of the
            // remaining angle each step; for example, rotationSpeed 2 with a 0.02 s step covers 4%
            // of it.
            myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(target.position - myTransform.position), rotationSpeed * Time.deltaTime);
            if (Vector3.Distance(target.position, myTransform.position) > maxDistance)
            {
                myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;

                // If the ground is at height 3, GetHeliHeight returns 8, which is raised to 10
                // and used as the new y.
                float height = GetHeliHeight();

                if (height < 10.0f)
                {
                    height = 10;
                }
                myTransform.position = new Vector3(myTransform.position.x, height, myTransform.position.z);

            }
        }
        else
        {
            if ((target) != null)
            {
                if (Vector3.Distance(target.position, myTransform.position) > 5000.0f)
                {
                    Destroy(this.gameObject);

                }

                if (!gotF15Rotation)
                {
                    myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(target.position - myTransform.position), rotationSpeed * Time.deltaTime);
                }


                if (!stopShoot)
                {
                    // Inside distanceForStopShoot, firing ends for good: auto fire is cleared and
                    // both components are disabled, while movement continues.
                    if (Vector3.Distance(target.position, myTransform.position) < distanceForStopShoot)
                    {
                        stopShoot = true;
                        _PrefabShooter.m_autoFire = false;
                        _Aimer.enabled = false;
                        _PrefabShooter.enabled = false;

                    }
                }
            }
            // Non-helicopter units always move forward and are pinned to height 35, even when they
            // have no target.
            myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
            myTransform.position = new Vector3(myTransform.position.x, 35.0f, myTransform.position.z);
        }
    }

    /// <summary>
    /// Casts down from this object's own transform, not from myTransform, and gives the height 5
    /// units above the ground hit. It returns 0 when the ray hits nothing.
    /// </summary>
    float GetHeliHeight()
    {
        RaycastHit hit;
        Ray downRay = new Ray(transform.position, -Vector3.up);

        if (Physics.Raycast(downRay, out hit))
        {
            float newHeight = hit.point.y + 5.0f;

            return newHeight;
        }
        else
            return 0;
    }


    /// <summary>
    /// Picks the nearest tagged object by squared distance, which gives the same order without a
    /// square root. An object whose checkForHELYToShoot is true is returned at once, ahead of
    /// nearer ones. Every tagged object must carry BBSoldierControl_3. Returns null when nothing
    /// has the tag.
    /// </summary>
    GameObject FindClosestGameObject(string _tag)
    {

        bool forHeli = true;
        GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag(_tag);
        GameObject closest = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        foreach (GameObject go in gos)
        {

            if (go.GetComponent<BBSoldierControl_3>().checkForHELYToShoot == forHeli)
            {
                closest = go;
                break;

            }

            Vector3 diff = go.transform.position - position;
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance)
            {
                closest = go;
                distance = curDistance;
            }
        }
        return closest;
    }



}
