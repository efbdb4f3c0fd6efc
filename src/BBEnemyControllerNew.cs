/*
 * Runs one enemy soldier. After a random delay it enables the NavMeshAgent, finds the object
 * tagged "puntoControlloPlayer", gives it to Aimer as the target and turns on PrefabShooter
 * auto-fire. Two repeating invokes then take over: updateEnemyControl every 0.5 s keeps the
 * destination current and cross-fades the clip for the weapon, moving mode and state, and
 * updateLookAt every 5 s turns a standing soldier toward the target. gotEnemyDIE stops both loops,
 * plays the death clip, turns off the collider, agent, shooter and aimer, and tells the
 * GameController by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class BBEnemyControllerNew : MonoBehaviour
{

	/// <summary>
	/// Chooses which weapon object and bullet prefab setWaepon uses, and which of the three clip
	/// sets updateEnemyControl and the death coroutine play.
	/// </summary>
	public enum WeaponToUse
    {
        M16,
        RPG,
        Gun,
    }
    public WeaponToUse _WeaponToUse = WeaponToUse.M16; 
    /// <summary>
    /// With stopped, enemyControl sets the agent speed to 0 and the per-tick switches leave it
    /// there; walk and run set it to walkAnimationSpeed or runAnimationSpeed.
    /// </summary>
    public enum MoveingMode
    {
        stopped,
        run,
        walk,
    }
    public MoveingMode _moveingMode = MoveingMode.stopped;
    public GameObject weapon_m_16;
    public GameObject weapon_RPG;
    public GameObject weapon_gun;
    public Texture[] colorTexture;
    public SkinnedMeshRenderer soldierRenderer;
    public SoldierColor _soldierColor;
    public enum SoldierColor
    {
        sabbia,
        verde,
        blu,
        grigio,
    }

    private Aimer _Aimer;
    private PrefabShooter _PrefabShooter;
    private NavMeshAgent _navmeshAgent;
    private Animation _animation;
    /// <summary>
    /// enemyControl fills both targets with the same found object.
    /// </summary>
    private GameObject currenteTargetForNavmeshAgent;
    private GameObject currenteTargetToShootForAimer;
    /// <summary>
    /// Used as NavMeshAgent speeds; no clip playback speed is set from these values here.
    /// </summary>
    public float runAnimationSpeed = 3.5f;
    public float walkAnimationSpeed = 1.5f;

    /// <summary>
    /// When false, startMove returns after its delay without enabling the agent or calling
    /// enemyControl, so no target is found and neither loop starts.
    /// </summary>
    public bool isNavMeshStartMoveing = true;
    public bool wantAutodestroy = true;
    public int autodestroySeconds = 10;
    
    private Vector3 startingPosition = new Vector3(0f, 0f, 0f);

    //gun
    string gunIdle = "MG_Combat_mode_staynig";
    string gunDie = "MG_Die_on_back";
    string gunStaying = "MG_Combat_mode_staynig";
    string gunwalk = "MG_Casual_walk";
    string gunRun = "MG_run";
    string gunFireStaying = "MG_TwoHhands_shooting_staying";
    string gunFireRun = "MG_Fire_run";
    string gunFireWalk = "MG_Fire_walk";

    //rifle
    string rifleIdle = "Combat_mode";
    string rifleDie = "Daying_on_back";
    string rifleStaying = "Pointing_standing";
    string rifleWalk = "Walking";
    string rifleRun = "Run";
    string rifleFireStaying = "Fire_standing";
    string rifleFireRun = "Fire_Runing";
    string rifleFireWalk = "Fire_Runing";

    //rpg
    string rpgIdle = "MR_Combat_mode";
    string rpgDie = "MR_Daying_on_back";
    string rpgStaying = "MR_Combat_mode";
    string rpgWalk = "MR_Fire_walking";
    string rpgRun = "MR_Fire_Runing";
    string rpgFireStaying = "MR_Fire_standing";
    string rpgFireRun = "MR_Fire_Runing";
    string rpgFireWalk = "MR_Fire_walking";

    /// <summary>
    /// The cached components are later used without null checks, so NavMeshAgent, Animation, Aimer
    /// and PrefabShooter must all be on this GameObject.
    /// </summary>
    void Start ()
    {
        _navmeshAgent = GetComponent<NavMeshAgent>();
        // Speed stays 0 until enemyControl sets it from the moving mode, so the agent does not
        // move before the delayed start.
        _navmeshAgent.speed = 0;
        // The agent stops 4 units short of the destination, so its velocity falls below 0.1 there
        // and the standing fire clip plays.
        _navmeshAgent.stoppingDistance = 4;
        _animation = GetComponent<Animation>();
        // Clips are not updated while none of the object's renderers is visible.
        _animation.cullingType = AnimationCullingType.BasedOnRenderers;
        _Aimer = GetComponent<Aimer>();
        _PrefabShooter = GetComponent<PrefabShooter>();
        startingPosition = transform.position;
    }

    void Update ()
    {
		
	}

    void _startMove ()
    {
        StartCoroutine (startMove());
    }

    IEnumerator startMove ()
    {
        // Spreads start times between 0.5 and 1.2 s, so soldiers created in the same frame do not
        // all set off together.
        float startDelay = Random.Range(0.5f, 1.2f);
        yield return new WaitForSeconds(startDelay);
        if (isNavMeshStartMoveing)
        {
            // The agent must be enabled first, because updateEnemyControl only sets a destination
            // while the agent is enabled.
            _navmeshAgent.enabled = true;
            enemyControl();
        }
    }
   
    void enemyControl ()
    {
        // If no active object has this tag the target is null; Aimer then gets null, and each tick
        // skips both the destination and the clip switch.
        currenteTargetForNavmeshAgent = GameObject.FindGameObjectWithTag("puntoControlloPlayer");
        currenteTargetToShootForAimer = currenteTargetForNavmeshAgent;
        _Aimer.m_targetObject = currenteTargetToShootForAimer;
        _PrefabShooter.m_autoFire = true;
        // The moving mode's speed, so a soldier with a clear line to the target at once still
        // walks or runs toward it.
        _navmeshAgent.speed = _moveingMode == MoveingMode.run ? runAnimationSpeed : (_moveingMode == MoveingMode.walk ? walkAnimationSpeed : 0);
        // The guard stops a second enemyControl call from adding another 0.5 s loop; the first
        // tick runs after 1 s.
        if (!IsInvoking("updateEnemyControl"))
        {
            InvokeRepeating("updateEnemyControl", 1.0f, 0.5f);
        }
        InvokeRepeating("updateLookAt", 1.0f, 5f);
    }

    /// <summary>
    /// Activates the chosen weapon object and gives PrefabShooter a bullet prefab loaded from
    /// Resources by name. Other weapon objects are not deactivated here, and a missing resource
    /// leaves the prefab null.
    /// </summary>
    public void setWaepon ()
    {
        if (_WeaponToUse == WeaponToUse.Gun)
        {
            weapon_gun.SetActive(true);
            GetComponent<PrefabShooter>().m_bulletPrefab = Resources.Load("BBbullet_PFB") as GameObject;
        }
        else  if (_WeaponToUse == WeaponToUse.M16)
        {
            weapon_m_16.SetActive(true);
            GetComponent<PrefabShooter>().m_bulletPrefab = Resources.Load("BBbullet_PFB") as GameObject;
        }
        else if (_WeaponToUse == WeaponToUse.RPG)
        {
            weapon_RPG.SetActive(true);
            GetComponent<PrefabShooter>().m_bulletPrefab = Resources.Load("RocketMissileSoldierEnemy") as GameObject;
            // Only the RPG sets a firing pause; Gun and M16 keep whatever pause PrefabShooter
            // already has.
            GetComponent<PrefabShooter>().m_firingPause = 8f; 
        }
    }
    /// <summary>
    /// Turns only while the agent's speed is under 0.1. LookAt aims at the target's full position,
    /// so a target 2 units above the soldier's pivot pitches the whole body upward.
    /// </summary>
    void updateLookAt ()
    {
        if (_navmeshAgent.velocity.magnitude < 0.1 && currenteTargetToShootForAimer)
        {
            transform.LookAt(currenteTargetToShootForAimer.transform.position);
        }
    }
    /// <summary>
    /// Set by gotEnemyDIE; each tick checks it first and, once it is set, only clears the tag and
    /// returns.
    /// </summary>
    bool isSoldierDIE = false;
    void updateEnemyControl ()
    {
        if (isSoldierDIE)
        {
            gameObject.tag = "Untagged";
            return;
        }
        // Re-set every 0.5 s, so the agent follows a target that moves.
        if (currenteTargetForNavmeshAgent && _navmeshAgent.enabled)
        {
            _navmeshAgent.SetDestination(currenteTargetForNavmeshAgent.transform.position);
        }
        // Reached here means a clear straight line, not a short distance: a target 30 units away
        // across open navmesh counts as reached, and the fire clips play while the soldier is
        // still moving.
        bool targetIsReached = false;
        NavMeshHit navMeshHit;
        // NavMeshAgent.Raycast returns true when it hits a navmesh edge, so a false result means a
        // clear straight path, treated here as target reached. With no target it is not cast.
        bool pathBlocked = currenteTargetForNavmeshAgent && _navmeshAgent.Raycast(currenteTargetForNavmeshAgent.transform.position, out navMeshHit);
        if (!pathBlocked)
        {
            targetIsReached = true;
        }
        if (currenteTargetForNavmeshAgent)
        {   
            if (targetIsReached)       
            {
                // Below 0.1 the standing fire clip plays in every moving mode, for example once
                // the agent has stopped inside its 4-unit stopping distance.
                if (_navmeshAgent.velocity.magnitude < 0.1)
                {
                    //stopped and firing
                    switch (_WeaponToUse)
                    {
                        case WeaponToUse.Gun:
                            playAnimation(gunFireStaying);
                            break;
                        case WeaponToUse.M16:
                            playAnimation(rifleFireStaying);
                            break;
                        case WeaponToUse.RPG:
                            playAnimation(rpgFireStaying);
                            break;
                    }
                }
                else
                {
                    //walking and firing
                    switch (_WeaponToUse)
                    {
                        case WeaponToUse.Gun:
                            switch (_moveingMode)
                            {
                                case MoveingMode.stopped:
                                    playAnimation(gunFireStaying);
                                    break;
                                case MoveingMode.walk:
                                    // Speed is written again on every tick, so a change to
                                    // _moveingMode or to the speed fields at runtime takes effect
                                    // within 0.5 s.
                                    _navmeshAgent.speed = walkAnimationSpeed;
                                    playAnimation(gunFireWalk);
                                    break;
                                case MoveingMode.run:
                                    _navmeshAgent.speed = runAnimationSpeed;
                                    playAnimation(gunFireRun);
                                    break;
                            }
                            break;
                        case WeaponToUse.M16:
                            switch (_moveingMode)
                            {
                                case MoveingMode.stopped:
                                    playAnimation(rifleFireStaying);
                                    break;
                                case MoveingMode.walk:
                                    _navmeshAgent.speed = walkAnimationSpeed;
                                    playAnimation(rifleFireWalk);
                                    break;
                                case MoveingMode.run:
                                    _navmeshAgent.speed = runAnimationSpeed;
                                    playAnimation(rifleFireRun);
                                    break;
                            }
                            break;
                        case WeaponToUse.RPG:
                            switch (_moveingMode)
                            {
                                case MoveingMode.stopped:
                                    playAnimation(rpgFireStaying);
                                    break;
                                case MoveingMode.walk:
                                    _navmeshAgent.speed = walkAnimationSpeed;
                                    playAnimation(rpgFireWalk);
                                    break;
                                case MoveingMode.run:
                                    _navmeshAgent.speed = runAnimationSpeed;
                                    playAnimation(rpgFireRun);
                                    break;
                            }
                            break;
                    }
                }
            }
            else
            {
                //target not reached
                //walking and NOT-firing
                switch (_WeaponToUse)
                {
                    case WeaponToUse.Gun:
                        switch (_moveingMode)
                        {
                            case MoveingMode.stopped:
                                playAnimation(gunStaying);
                                break;
                            case MoveingMode.walk:
                                _navmeshAgent.speed = walkAnimationSpeed;
                                playAnimation(gunwalk);
                                break;
                            case MoveingMode.run:
                                _navmeshAgent.speed = runAnimationSpeed;                           
                                playAnimation(gunRun);
                                break;
                        }
                        break;
                    case WeaponToUse.M16:
                        switch (_moveingMode)
                        {
                            case MoveingMode.stopped:
                                playAnimation(rifleStaying);
                                break;
                            case MoveingMode.walk:
                                _navmeshAgent.speed = walkAnimationSpeed;
                                playAnimation(rifleWalk);
                                break;
                            case MoveingMode.run:
                                _navmeshAgent.speed = runAnimationSpeed;
                                playAnimation(rifleRun);
                                break;
                        }
                        break;
                    case WeaponToUse.RPG:
                        switch (_moveingMode)
                        {
                            case MoveingMode.stopped:
                                playAnimation(rpgStaying);
                                break;
                            case MoveingMode.walk:
                                _navmeshAgent.speed = walkAnimationSpeed;
                                playAnimation(rpgWalk);
                                break;
                            case MoveingMode.run:
                                _navmeshAgent.speed = runAnimationSpeed;
                                playAnimation(rpgRun);
                                break;
                        }
                        break;
                }
            }
        }

    }

    /// <summary>
    /// CrossFade blends from the current clip over Unity's default fade time. Calling it every tick
    /// with the same name keeps that clip playing instead of restarting it.
    /// </summary>
    void playAnimation (string _clip)
    {
        _animation.CrossFade(_clip);
    }

    /// <summary>
    /// Clears the tag and sets the flag before the coroutine starts, so a tick or tag lookup in the
    /// same frame already treats the soldier as dead.
    /// </summary>
    void gotEnemyDIE ()
    {
        gameObject.tag = "Untagged";
        isSoldierDIE = true;
        StartCoroutine (_gotEnemyDIE());
    }

    /// <summary>
    /// Everything before the yield runs at once inside StartCoroutine, in the same frame as
    /// gotEnemyDIE. The yield only ends the coroutine after that frame.
    /// </summary>
    IEnumerator _gotEnemyDIE ()
    { 
        Debug.Log("_gotEnemyDIE ------------->> isSoldierDIE : " + isSoldierDIE + " : " + gameObject.name + " _WeaponToUse : " + _WeaponToUse);
        // Stops both loops, so no later tick replaces the death clip and updateLookAt no longer
        // turns the body.
        CancelInvoke("updateEnemyControl");
        CancelInvoke("updateLookAt");
        switch (_WeaponToUse)
        {
            case WeaponToUse.Gun:
                // Speed is set to 0 before the agent is disabled below, so the body stops where it
                // fell.
                _navmeshAgent.speed = 0;
                playAnimation(gunDie);
                Debug.Log("_gotEnemyDIE ------playAnimation------->> isSoldierDIE : " + isSoldierDIE + " : " + gameObject.name + " _WeaponToUse : " + _WeaponToUse);
                break;
            case WeaponToUse.M16:
                _navmeshAgent.speed = 0;
                playAnimation(rifleDie);
                Debug.Log("_gotEnemyDIE ------playAnimation------->> isSoldierDIE : " + isSoldierDIE + " : " + gameObject.name + " _WeaponToUse : " + _WeaponToUse);
                break;
            case WeaponToUse.RPG:
                _navmeshAgent.speed = 0;
                playAnimation(rpgDie);
                Debug.Log("_gotEnemyDIE ------playAnimation------->> isSoldierDIE : " + isSoldierDIE + " : " + gameObject.name + " _WeaponToUse : " + _WeaponToUse);
                break;
        }       
        gameObject.tag = "Untagged";
        // GetComponent returns null without a CapsuleCollider, and this line would then throw, so
        // one must be on the object.
        GetComponent<CapsuleCollider>().enabled = false;
        _navmeshAgent.enabled = false;
        _PrefabShooter.enabled = false;
        _Aimer.enabled = false;
        // An object tagged "GameController" must exist, or this line throws. DontRequireReceiver
        // means nothing is raised if no component handles the message; the soldier's name is the
        // argument.
        GameObject.FindGameObjectWithTag("GameController").SendMessage("gotEnemyDieOnGameController", gameObject.name, SendMessageOptions.DontRequireReceiver);

        yield return new WaitForEndOfFrame();
    }

}
