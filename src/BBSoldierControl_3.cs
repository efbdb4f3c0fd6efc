/*
 * Drives one AI soldier, on the enemy side or the player's side, that moves with a NavMeshAgent,
 * aims through an Aimer and fires through a PrefabShooter while legacy Animation clips follow its
 * motion. Start only sets up components, clips, particles and tags. Movement begins when a message
 * reaches _startMove or _startMoveStaff; their coroutine waits a random delay and then hands over
 * to enemyControl or playerStaffControl. Those methods set a first target and use InvokeRepeating
 * to schedule updates that retarget every 0.5 s and turn the soldier toward its aim target. Every
 * animation call reads the shared clip-name fields, which setUpAnimations remaps once, and
 * isSoldierDIE, set by the death coroutine, blocks later animation and retargeting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class BBSoldierControl_3 : MonoBehaviour {

	NavMeshAgent _navmeshAgent;
	public bool	isNavMeshStartMoveing = true;

	/// <summary>
	/// Clip names passed to playAnimation. setUpAnimations may replace them with prefixed names, so
	/// they are not constants.
	/// </summary>
	private string IDLE = "IDLE";
	private string Walking = "Walking";
	private string Run = "Run";

	private string Fire_Runing = "Fire_Runing";
	private string Fire_walking = "Fire_walking";
	private string Fire_standing = "Fire_standing";
	private string Fire_squat = "Fire_squat";
	private string Fire_lying = "Fire_lying";

	private string Die_knocked_backward = "Die_knocked_backward";
	private string Daying_squat = "Daying_squat";
	private string Daying_lying = "Daying_lying";

	private string MR_Climbing_wall_idle = "MR_Climbing_wall_idle";


	public enum AttakAt{
		playerDirect,
		playerStaff,
		directObjective,
		enemy
	}
	/// <summary>
	/// Only playerDirect and playerStaff have cases in enemyControl and updateEnemyControl; the
	/// other values get no target from either switch.
	/// </summary>
	public AttakAt 	_AttakAt = AttakAt.playerDirect;

	public enum EnemySubAttakAt{
		objective,
		player
	}
	/// <summary>
	/// Fallback for updateEnemyControl in playerStaff mode when no helicopter or player-staff
	/// object is found: player heads for the object tagged puntoControlloPlayer, objective for the
	/// one tagged levelObjective.
	/// </summary>
	public EnemySubAttakAt enemySubAttakAt = EnemySubAttakAt.objective;


	public enum SoldierType{
		isEnemy,
		isPlayerStaff
	}
	public SoldierType _SoldierType = SoldierType.isEnemy;
	/// <summary>
	/// When true, updateEnemyControl looks for the closest staffHELY-tagged object before player
	/// staff, and a helicopter it finds makes the soldier halt and fire standing.
	/// </summary>
	public bool 		checkForHELYToShoot = true;

	public enum WeaponToUse{
		M16,
		RPG,
		Gun
	}

	public WeaponToUse _WeaponToUse = WeaponToUse.M16;
	public enum MoveingMode{
		stopped,
		run,
		walk
	}
	/// <summary>
	/// Speed and clip pairs used throughout: walk is 1.5 with walking clips, run is 3.5 with
	/// running clips, stopped is 0 with IDLE.
	/// </summary>
	public MoveingMode _moveingMode = MoveingMode.run;
	public GameObject 	weapon_m_16;
	public GameObject 	weapon_RPG;
	public GameObject 	weapon_gun;

	/// <summary>
	/// Shows the chosen weapon model and loads the matching bullet prefab from Resources into the
	/// PrefabShooter, using the player-staff variant for the player's side; other weapon models are
	/// left as they are. Gun and M16 load the same prefabs, and RPG also sets m_firingPause to 8.
	/// </summary>
	public void setWaepon(){
		if(_WeaponToUse == WeaponToUse.Gun){
			weapon_gun.SetActive (true);
			if (_SoldierType == SoldierType.isEnemy) {
				GetComponent<PrefabShooter> ().m_bulletPrefab = Resources.Load ("BBbullet_PFB") as GameObject;
			} else {
				GetComponent<PrefabShooter> ().m_bulletPrefab = Resources.Load ("BBbullet_PFB_PlayerStaff") as GameObject;
			}
		}else if(_WeaponToUse == WeaponToUse.M16){
			weapon_m_16.SetActive (true);
			if (_SoldierType == SoldierType.isEnemy) {
				GetComponent<PrefabShooter> ().m_bulletPrefab = Resources.Load ("BBbullet_PFB") as GameObject;
			} else {
				GetComponent<PrefabShooter> ().m_bulletPrefab = Resources.Load ("BBbullet_PFB_PlayerStaff") as GameObject;
			}
		}else if(_WeaponToUse == WeaponToUse.RPG){
			weapon_RPG.SetActive (true);
			if (_SoldierType == SoldierType.isEnemy) {
				GetComponent<PrefabShooter> ().m_bulletPrefab = Resources.Load ("RocketMissileSoldierEnemy") as GameObject;
			} else {
				GetComponent<PrefabShooter> ().m_bulletPrefab = Resources.Load ("RocketMissileSoldierEnemy_playerStaff") as GameObject;
			}
			GetComponent<PrefabShooter> ().m_firingPause = 8;
		}
	}

	public enum UseParticle{
		smoke,
		muzzle,
		tourus,
		none
	}
	public 	UseParticle _UseParticle = UseParticle.none;
	public GameObject 	particleRoot;
	public bool			isLanciafiamme 			= false;
	public bool			isMultiWeapons 			= false;

	// Instantiate a Ragdoll Character to replace the gameobject on kill
	Aimer 			_Aimer;
	PrefabShooter 	_PrefabShooter;
	/// <summary>
	/// Where the agent is sent. Each update tick first moves toward the target chosen on the
	/// previous tick and then picks a new one.
	/// </summary>
	GameObject 		currenteTargetForNavmeshAgent;
	/// <summary>
	/// What the soldier faces and aims at. For a soldier or helicopter target it is that target's
	/// damageColliderSoldier child, not its root.
	/// </summary>
	GameObject 		currenteTargetToShootForAimer;

	Animation _animation;

	/// <summary>
	/// Set once by the death coroutine. After that, playAnimation and both update methods return at
	/// once.
	/// </summary>
	bool isSoldierDIE = false;
	public bool			UseRagdoll		= false;
	/// <summary>
	/// True while the chosen target is a helicopter. It lets updateLookAt turn the soldier even
	/// while moving, and it marks that speed must be restored when a ground target is chosen again.
	/// </summary>
	bool				shoottingAtHELY = false;


	public Texture[] colorTexture;
	public SkinnedMeshRenderer soldierRenderer;
	public enum SoldierColor{
		sabbia,
		verde,
		blu,
		grigio
	}
	public SoldierColor _soldierColor = SoldierColor.sabbia;

	/// <summary>
	/// Guards against spawning a second ragdoll from this soldier.
	/// </summary>
	GameObject tempRagdoll;

	void Start () {
		// navmeshagent setup
		_navmeshAgent = GetComponent<NavMeshAgent>();
		// The agent halts 4 units short of its destination, so it stops near a target rather than
		// on it.
		_navmeshAgent.stoppingDistance = 4;
		// setup animations
		_animation = GetComponent<Animation>();
		_animation.cullingType = AnimationCullingType.BasedOnRenderers;

		// setup Shooter
		_Aimer 			= GetComponent<Aimer>();
		_PrefabShooter 	= GetComponent<PrefabShooter>();

		startingPosition = transform.position;

		// Must run before any playAnimation call, since it replaces the clip names those calls
		// use.
		setUpAnimations ();

		// particle per il fuoco -----------------------------------
		_UseParticle = UseParticle.none;
		// Expects particleRoot to hold a child named Particles with Exit Smoke, Muzzle Flash and
		// Smoke Torus children.
		GameObject particles = particleRoot.transform.FindChild ("Particles").gameObject;
		if (_UseParticle == UseParticle.smoke) {
			particles.transform.FindChild ("Exit Smoke").gameObject.SetActive (true);
			particles.transform.FindChild ("Muzzle Flash").gameObject.SetActive (false);
			particles.transform.FindChild ("Smoke Torus").gameObject.SetActive (false);
			_PrefabShooter.shootParticle 	= particles.transform.FindChild ("Exit Smoke").gameObject.GetComponent<ParticleSystem>();
		} else if (_UseParticle == UseParticle.muzzle) {
			particles.transform.FindChild ("Exit Smoke").gameObject.SetActive (false);
			particles.transform.FindChild ("Muzzle Flash").gameObject.SetActive (true);
			particles.transform.FindChild ("Smoke Torus").gameObject.SetActive (false);
			_PrefabShooter.shootParticle 	= particles.transform.FindChild ("Muzzle Flash").gameObject.GetComponent<ParticleSystem>();
		} else if (_UseParticle == UseParticle.tourus) {
			particles.transform.FindChild ("Exit Smoke").gameObject.SetActive (false);
			particles.transform.FindChild ("Muzzle Flash").gameObject.SetActive (false);
			particles.transform.FindChild ("Smoke Torus").gameObject.SetActive (true);
			_PrefabShooter.shootParticle 	= particles.transform.FindChild ("Smoke Torus").gameObject.GetComponent<ParticleSystem>();
		} else  if (_UseParticle == UseParticle.none) {	
			particles.transform.FindChild ("Exit Smoke").gameObject.SetActive (false);
			particles.transform.FindChild ("Muzzle Flash").gameObject.SetActive (false);
			particles.transform.FindChild ("Smoke Torus").gameObject.SetActive (false);
			_PrefabShooter.shootParticle 	= null;
		}

		// ---------------------------------------------------------
		if (_SoldierType == SoldierType.isEnemy) {
			gameObject.tag = "enemy";
		}else if (_SoldierType == SoldierType.isPlayerStaff) {
			gameObject.tag = "playerStaff";
			// Player-side soldiers put their damageColliderSoldier child on layer 14 and mark the
			// shooter as player staff. Enemy soldiers keep both as set on the prefab.
			transform.FindChild ("damageColliderSoldier").gameObject.layer = 14;//enemyStaff
			_PrefabShooter.isPlayerStaff = true;
		}
	}

	
	// Update is called once per frame
	void Update () {
		
	}

	void _startMove(){
		StartCoroutine (startMove ());
	}
	/// <summary>
	/// With wantMove false, the mode becomes stopped before the delayed start. playerStaffControl
	/// then gives speed 0 and IDLE while the soldier still aims and fires at the closest enemy.
	/// </summary>
	void _startMoveStaff(bool wantMove){
		if (!wantMove) {
			_moveingMode = MoveingMode.stopped;
		} 
		StartCoroutine (startMove ());

	}
	IEnumerator startMove() {
		// The integer overload of Random.Range excludes the maximum, so the delay is a whole
		// number from 1 to 9 seconds.
		float startDelay = Random.Range(1, 10);
		yield return new WaitForSeconds(startDelay);
		// When false, the soldier stays where it is and no update loop is ever scheduled.
		if (isNavMeshStartMoveing) {
			if (_SoldierType == SoldierType.isEnemy) {
				_navmeshAgent.enabled = true;
				gameObject.tag = "enemy";
				enemyControl ();
			} else if (_SoldierType == SoldierType.isPlayerStaff) {
				playerStaffControl ();
			}
		} 
	}
	void updateLookAt(){
		// Turns the soldier only when the agent is almost still (speed under 0.1) or when it
		// targets a helicopter. While moving, the agent keeps its own heading.
		if (_navmeshAgent.velocity.magnitude < 0.1 || shoottingAtHELY) {
			if (currenteTargetToShootForAimer) {
				transform.LookAt (currenteTargetToShootForAimer.transform.position);
			}
		}
	}
	/// <summary>
	/// Runs every 0.5 s for enemy soldiers once enemyControl schedules it. In playerStaff mode it
	/// prefers the closest helicopter, then the closest player-staff soldier, then the fallback in
	/// enemySubAttakAt. In playerDirect mode the switch adds nothing, and only the destination and
	/// animation are refreshed.
	/// </summary>
	void updateEnemyControl(){
		if(isSoldierDIE){return;}
		if (currenteTargetForNavmeshAgent && _navmeshAgent.enabled) {
			_navmeshAgent.SetDestination(currenteTargetForNavmeshAgent.transform.position);
		}
		switch(_AttakAt){
		case AttakAt.playerDirect:
			break;
		case AttakAt.playerStaff:
			GameObject stafEnemy = null;
			if (checkForHELYToShoot) {
				// FindClosestGameObject returns null when nothing carries the tag, which sends the
				// search on to player staff.
				stafEnemy = FindClosestGameObject ("staffHELY");
				if (stafEnemy) {
					// A tick without a helicopter does not clear this flag here. It is cleared
					// below, once the chosen target is not tagged staffHELY.
					shoottingAtHELY = true;
				}
			}
			if (!stafEnemy) {
				stafEnemy = FindClosestGameObject ("playerStaff");
			}
			if (stafEnemy) {
				_navmeshAgent.enabled = true;
				currenteTargetForNavmeshAgent 		= stafEnemy;
				// Any staffHELY or playerStaff target must have a damageColliderSoldier child,
				// since the aim target is taken from it.
				currenteTargetToShootForAimer 		= stafEnemy.transform.FindChild ("damageColliderSoldier").gameObject;
				_Aimer.m_targetObject 				= currenteTargetToShootForAimer;
				_PrefabShooter.m_autoFire 			= true;
			} else {
				if (enemySubAttakAt == EnemySubAttakAt.player) {
					// This branch does not turn m_autoFire on, so firing continues only if it was
					// already on.
					currenteTargetForNavmeshAgent 		= GameObject.FindGameObjectWithTag("puntoControlloPlayer");
					currenteTargetToShootForAimer 		= currenteTargetForNavmeshAgent;
					_Aimer.m_targetObject 				= currenteTargetToShootForAimer;
				}else if (enemySubAttakAt == EnemySubAttakAt.objective) {
					currenteTargetForNavmeshAgent 		= GameObject.FindGameObjectWithTag("levelObjective");
					currenteTargetToShootForAimer 		= currenteTargetForNavmeshAgent;
					_Aimer.m_targetObject 				= currenteTargetToShootForAimer;
					_PrefabShooter.m_autoFire 			= true;				
				}
			}
			break;
		}

		if(currenteTargetForNavmeshAgent){
			if (currenteTargetForNavmeshAgent.tag == "staffHELY") {
				// While shooting at a helicopter the agent keeps its destination but moves at
				// speed 0.
				_navmeshAgent.speed = 0;
				playAnimation (Fire_standing);
			} else {
				// se si riparte dopo un colpo a un eliccottero
				if (shoottingAtHELY) {
					// The helicopter branch left speed at 0, so speed is restored for the current
					// mode here. Without this, velocity would stay under 0.1 and the check below
					// would keep the soldier firing standing.
					shoottingAtHELY = false;
					if (_moveingMode == MoveingMode.walk) {
						_navmeshAgent.speed = 1.5f;
						playAnimation (Fire_walking);
					} else if (_moveingMode == MoveingMode.run) {
						_navmeshAgent.speed = 3.5f;
						playAnimation (Fire_Runing);

					} 
				}
				// Under 0.1 the soldier counts as halted and fires standing. This also covers
				// stopped mode, whose speed is 0.
				if (_navmeshAgent.velocity.magnitude < 0.1) {
					playAnimation (Fire_standing);
				} else {
					if (_moveingMode == MoveingMode.walk) {
						_navmeshAgent.speed = 1.5f;
						playAnimation (Fire_walking);
					} else if (_moveingMode == MoveingMode.run) {
						_navmeshAgent.speed = 3.5f;
						playAnimation (Fire_Runing);

					} 
				}
			}

		}

	}
	/// <summary>
	/// Runs every 0.5 s for player-side soldiers once playerStaffControl schedules it. Each tick it
	/// chases and aims at the closest enemy-tagged object; with none left it stops firing, clears
	/// the aim and disables the agent.
	/// </summary>
	void updateStaffControl(){
		if(isSoldierDIE){return;}

		if (currenteTargetForNavmeshAgent && _navmeshAgent.enabled) {
			_navmeshAgent.SetDestination(currenteTargetForNavmeshAgent.transform.position);
		}

		// Dead soldiers are untagged or destroyed by the death coroutine, so they drop out of this
		// search.
		GameObject soldierEnemy = FindClosestGameObject ("enemy");
		if (soldierEnemy) {
			_navmeshAgent.enabled 				= true;
			currenteTargetForNavmeshAgent 		= soldierEnemy;
			currenteTargetToShootForAimer 		= soldierEnemy.transform.FindChild ("damageColliderSoldier").gameObject;
			_Aimer.m_targetObject 				= currenteTargetToShootForAimer;
			_PrefabShooter.m_autoFire 			= true;
			if (_navmeshAgent.velocity.magnitude < 0.1) {
				playAnimation (Fire_standing);
			} else {
				if (_moveingMode == MoveingMode.walk) {
					_navmeshAgent.speed = 1.5f;
					playAnimation (Fire_walking);
				} else if (_moveingMode == MoveingMode.run) {
					_navmeshAgent.speed = 3.5f;
					playAnimation (Fire_Runing);

				} else if (_moveingMode == MoveingMode.stopped) {

				}
			}
		} else {
			_PrefabShooter.m_autoFire 	= false;
			_Aimer.m_targetObject 		= null;
			// The next tick that finds an enemy enables the agent again.
			_navmeshAgent.enabled 		= false;
			playAnimation (IDLE);
		}
	}




	/// <summary>
	/// Sets the enemy soldier's first target and schedules its repeating updates. In playerDirect
	/// mode it heads for and aims at the object tagged puntoControlloPlayer. In playerStaff mode it
	/// leaves targeting, speed and animation to updateEnemyControl and returns early.
	/// </summary>
	void enemyControl(){
		bool shouldCancel = false;
		switch(_AttakAt){
		case AttakAt.playerDirect:
			currenteTargetForNavmeshAgent 		= GameObject.FindGameObjectWithTag("puntoControlloPlayer");
			currenteTargetToShootForAimer 		= currenteTargetForNavmeshAgent;
			break;
		case AttakAt.playerStaff:
			InvokeRepeating ("updateEnemyControl", 1, 0.5f);// per trovare ... bacchetta del player più vivina  devo lanciare updateEnemyControl di tanto in tanto
			// Turns toward the target every 2 s here, against every 5 s in the other modes.
			InvokeRepeating ("updateLookAt", 1, 2f);
			shouldCancel = true;
			break;
		}
		if (shouldCancel) {
			return;
		} 
		if (_moveingMode == MoveingMode.walk) {
			_navmeshAgent.speed 	= 1.5f;
			playAnimation (Walking);
		} else if (_moveingMode == MoveingMode.run) {
			_navmeshAgent.speed 	= 3.5f;
			playAnimation (Run);
		} else if (_moveingMode == MoveingMode.stopped) {
			_navmeshAgent.speed 	= 0;
			playAnimation (IDLE);
		}
		_Aimer.m_targetObject 				= currenteTargetToShootForAimer;
		_PrefabShooter.m_autoFire 			= true;
		// Avoids a second schedule, which would run updateEnemyControl twice per interval.
		if (!IsInvoking ("updateEnemyControl")) {
			InvokeRepeating ("updateEnemyControl", 1, 0.5f);
		}
		InvokeRepeating ("updateLookAt", 1, 5f);
	}

	/// <summary>
	/// Targets the closest enemy-tagged object, if there is one, and sets speed and clip from the
	/// movement mode. The loops below are scheduled even when no enemy is found, so
	/// updateStaffControl can pick one up later.
	/// </summary>
	void playerStaffControl(){
		GameObject soldierEnemy = FindClosestGameObject ("enemy");
		if (soldierEnemy) {
			currenteTargetForNavmeshAgent 		= soldierEnemy;
			currenteTargetToShootForAimer 		= currenteTargetForNavmeshAgent;
			_navmeshAgent.enabled 				= true;
			if (_moveingMode == MoveingMode.walk) {
				_navmeshAgent.speed 	= 1.5f;
				playAnimation (Walking);
			} else if (_moveingMode == MoveingMode.run) {
				_navmeshAgent.speed 	= 3.5f;
				playAnimation (Run);
			} else if (_moveingMode == MoveingMode.stopped) {
				_navmeshAgent.speed 	= 0;
				playAnimation (IDLE);
			}
			_Aimer.m_targetObject 				= currenteTargetToShootForAimer;
			_PrefabShooter.m_autoFire 			= true;
		} 
		// Retargets every 0.5 s, and idles when no enemy is left.
		InvokeRepeating ("updateStaffControl", 1, 0.5f);
		InvokeRepeating("updateLookAt", 1,5f);
	}

	/// <summary>
	/// Every clip change goes through here, so none overrides the death clip once isSoldierDIE is
	/// set; the death code calls CrossFade directly instead.
	/// </summary>
	void playAnimation(string _clip){
		if (isSoldierDIE) {
			return;
		}
		_animation.Play (_clip);
	}

	/// <summary>
	/// Repeats every second, starting 2 s after a non-ragdoll death. It turns off a still-enabled
	/// agent and resets any tag set since death, logging either case. The first tick that finds the
	/// object Untagged cancels the repeat and disables this component. The damage collider child is
	/// untagged on every tick.
	/// </summary>
	void disableCharacter(){
		if (_navmeshAgent.enabled) {
			Debug.Log("_navmeshAgent.enabled -------------------------> ANOMALO <------------------- TAG : " + gameObject.tag +" name : "+gameObject.name);
			_navmeshAgent.enabled = false;
		}
		if (tag != "Untagged") {
			tag = "Untagged";

			Debug.Log("-------------------------> ANOMALO <------------------- TAG : " + gameObject.tag +" name : "+gameObject.name);
		} else {
			CancelInvoke ("disableCharacter");
			enabled = false;
		}
		transform.FindChild ("damageColliderSoldier").gameObject.tag = "Untagged";
	}

	/// <summary>
	/// Death handler started by a message. The coroutine waits for the end of the frame, so when
	/// several death messages arrive in one frame, only the first to run goes on and the rest see
	/// isSoldierDIE.
	/// </summary>
	void gotEnemyDIE(){
		StartCoroutine (_gotEnemyDIE ());
	}
	IEnumerator _gotEnemyDIE(){
		yield return new WaitForEndOfFrame ();

		if (isSoldierDIE) {
			yield break;
		} else {
			Debug.Log("****************** gotEnemyDIE ---------------->>>>>>>>> name : "+gameObject.name);
			if (UseRagdoll) {
				isSoldierDIE = true;
				string resourceName = string.Empty;
				// The ragdoll resource depends on side and weapon: M16 gives the RIFLE variant,
				// while RPG and Gun both give the RPG variant. For example, an enemy with a Gun
				// loads DIEEnemyRPG.
				if (_SoldierType == SoldierType.isEnemy) {
					if (_WeaponToUse == WeaponToUse.M16) {
						resourceName = "DIEEnemyRIFLE";
					} else {
						resourceName = "DIEEnemyRPG";
					}
				} else { // se è una persona buona
					if (_WeaponToUse == WeaponToUse.M16) {
						resourceName = "DIEStaffRIFLE";
					} else {
						resourceName = "DIEStaffRPG";
					}
				}
				GameObject RagdollCharacter = Resources.Load(resourceName) as GameObject;
				if (!tempRagdoll) {
					tempRagdoll = Instantiate (RagdollCharacter, transform.position, transform.rotation);
				}

				// Looks up the object tagged GameController and sends it the message without
				// requiring a receiver.
				GameObject.FindGameObjectWithTag ("GameController").SendMessage ("enemyControl", true, SendMessageOptions.DontRequireReceiver);
				Destroy (gameObject);

				yield break;
			} else {
				isSoldierDIE = true;
				// Untagging removes the body from every tag search, so other soldiers stop
				// targeting it.
				transform.gameObject.tag 		= "Untagged";
				// CrossFade is called directly because playAnimation now returns without playing.
				_animation.CrossFade(Die_knocked_backward);
				transform.FindChild ("damageColliderSoldier").GetComponent<CapsuleCollider>().enabled = false;
				transform.FindChild ("damageColliderSoldier").GetComponent<CharacterController>().enabled = false;
				transform.FindChild ("damageColliderSoldier").gameObject.tag = "Untagged";
				_navmeshAgent.enabled = false;
				_PrefabShooter.enabled = false;
				_Aimer.enabled = false;
				InvokeRepeating ("disableCharacter", 2, 1);
				CancelInvoke ("updateEnemyControl");
				CancelInvoke ("updateStaffControl");
				GameObject.FindGameObjectWithTag ("GameController").SendMessage ("gotEnemyDieOnGameController", gameObject.name, SendMessageOptions.DontRequireReceiver);
				// With the default 10 seconds, the body stays for 10 s before it is destroyed.
				if (wantAutodestroy) {
					Destroy (gameObject, autodestroySeconds);
				}
			}
		}
	}

	/// <summary>
	/// Freezes the soldier at game over. It untags the soldier so it is no longer targeted, plays
	/// the climbing idle clip, stops the agent, cancels every invoke on this component and turns
	/// off shooting and aiming.
	/// </summary>
	void gameOver(){
		gameObject.tag 		= "Untagged";
		_animation.CrossFade(MR_Climbing_wall_idle);
		_navmeshAgent.enabled = false;
		CancelInvoke ();
		_PrefabShooter.enabled = false;
		_Aimer.enabled = false;

	}
	public bool	wantAutodestroy 	= true;
	public int 	autodestroySeconds	= 10;
	/// <summary>
	/// Picks one of three clip sets by prefix, with isLanciafiamme taking precedence over
	/// isMultiWeapons. Movement and fire clips loop, and death clips play once at 0.3 speed. The
	/// name fields then point at the chosen set; with isMultiWeapons, for example,
	/// playAnimation(IDLE) plays MR_IDLE.
	/// </summary>
	void setUpAnimations(){
		if (isLanciafiamme) {
			_animation["MFT_IDLE"].wrapMode = WrapMode.Loop;
			_animation["MFT_Walking"].wrapMode = WrapMode.Loop;
			_animation["MFT_Run"].wrapMode = WrapMode.Loop;

			_animation["MFT_Fire_Runing"].wrapMode = WrapMode.Loop;
			_animation["MFT_Fire_UP_walking"].wrapMode = WrapMode.Loop;
			_animation["MFT_Fire_standing"].wrapMode = WrapMode.Loop;
			_animation["MFT_Fire_squat"].wrapMode = WrapMode.Loop;

			_animation["MFT_Die_knocked_backward"].wrapMode = WrapMode.Once;
			_animation["MFT_Die_knocked_backward"].speed = 0.3f;
			_animation["MFT_Daying_squat"].speed = 0.3f;
			_animation["MFT_Daying_squat"].wrapMode = WrapMode.Once;
			_animation["MFT_Daying_lying"].speed = 0.3f;
			_animation["MFT_Daying_lying"].wrapMode = WrapMode.Once;

			IDLE 				= "MFT_IDLE";
			Walking 			= "MFT_Walking";
			Run 				= "MFT_Run";
			Fire_Runing 		= "MFT_Fire_Runing";
			Fire_walking 		= "MFT_Fire_UP_walking";
			Fire_standing 		= "MFT_Fire_standing";
			Fire_squat 			= "MFT_Fire_squat";
			// This set has no lying fire clip, so Fire_lying reuses the squat clip.
			Fire_lying 			= "MFT_Fire_squat";
			Die_knocked_backward = "MFT_Die_knocked_backward";
			Daying_squat 		= "MFT_Daying_squat";
			Daying_lying 		= "MFT_Daying_lying";
		} else  if (isMultiWeapons) {
			_animation["MR_IDLE"].wrapMode = WrapMode.Loop;
			_animation["MR_Walking"].wrapMode = WrapMode.Loop;
			_animation["MR_Run"].wrapMode = WrapMode.Loop;

			_animation["MR_Fire_Runing"].wrapMode = WrapMode.Loop;
			_animation["MR_Fire_walking"].wrapMode = WrapMode.Loop;
			_animation["MR_Fire_standing"].wrapMode = WrapMode.Loop;
			_animation["MR_Fire_squat"].wrapMode = WrapMode.Loop;
			_animation["MR_Fire_lying"].wrapMode = WrapMode.Loop;

			_animation["MR_Die_knocked_backward"].wrapMode = WrapMode.Once;
			_animation["MR_Die_knocked_backward"].speed = 0.3f;
			_animation["MR_Daying_squat"].speed = 0.3f;
			_animation["MR_Daying_squat"].wrapMode = WrapMode.Once;
			_animation["MR_Daying_lying"].speed = 0.3f;
			_animation["MR_Daying_lying"].wrapMode = WrapMode.Once;

			IDLE 				= "MR_IDLE";
			Walking 			= "MR_Walking";
			Run 				= "MR_Run";
			Fire_Runing 		= "MR_Fire_Runing";
			Fire_walking 		= "MR_Fire_walking";
			Fire_standing 		= "MR_Fire_standing";
			Fire_squat 			= "MR_Fire_squat";
			Fire_lying 			= "MR_Fire_lying";
			Die_knocked_backward = "MR_Die_knocked_backward";
			Daying_squat 		= "MR_Daying_squat";
			Daying_lying 		= "MR_Daying_lying";
		} else {
			// The default set keeps the field values from their declarations, so only the clip
			// settings are needed here.
			_animation["IDLE"].wrapMode = WrapMode.Loop;
			_animation["Walking"].wrapMode = WrapMode.Loop;
			_animation["Run"].wrapMode = WrapMode.Loop;

			_animation["Fire_Runing"].wrapMode = WrapMode.Loop;
			_animation["Fire_walking"].wrapMode = WrapMode.Loop;
			_animation["Fire_standing"].wrapMode = WrapMode.Loop;
			_animation["Fire_squat"].wrapMode = WrapMode.Loop;
			_animation["Fire_lying"].wrapMode = WrapMode.Loop;

			_animation["Die_knocked_backward"].wrapMode = WrapMode.Once;
			_animation["Die_knocked_backward"].speed = 0.3f;
			_animation["Daying_squat"].speed = 0.3f;
			_animation["Daying_squat"].wrapMode = WrapMode.Once;
			_animation["Daying_lying"].speed = 0.3f;
			_animation["Daying_lying"].wrapMode = WrapMode.Once;
		}
	}

	/// <summary>
	/// Returns the tagged object nearest this soldier, or null when nothing carries the tag.
	/// Comparing squared distances gives the same order without a square root: objects 3 and 4
	/// units away score 9 and 16, and the first wins. On a tie, the earlier object in the array is
	/// kept.
	/// </summary>
	GameObject FindClosestGameObject(string _tag){
		GameObject[] enemyObjects 	= GameObject.FindGameObjectsWithTag(_tag); 
		GameObject closest 				= null; 
		float distance 				= Mathf.Infinity; 
		Vector3 position 			= transform.position; 
		foreach (GameObject _objects in enemyObjects) 
		{ 
			Vector3 diff 			= _objects.transform.position - position; 
			float curDistance 		= diff.sqrMagnitude; 
			if (curDistance < distance) 
			{ 
				closest 			= _objects; 
				distance 			= curDistance; 
			} 
		} 
		return closest; 
	}
	/// <summary>
	/// Same search, but it also reports the winner's squared distance (9 rather than 3 in the
	/// example above), or Mathf.Infinity when nothing carries the tag.
	/// </summary>
	GameObject FindClosestGameObject(string _tag, out float _distance){
		GameObject[] enemyObjects 	= GameObject.FindGameObjectsWithTag(_tag); 
		GameObject closest 				= null; 
		float distance 				= Mathf.Infinity; 
		Vector3 position 			= transform.position; 
		foreach (GameObject _objects in enemyObjects) 
		{ 
			Vector3 diff 			= _objects.transform.position - position; 
			float curDistance 		= diff.sqrMagnitude; 
			if (curDistance < distance) 
			{ 
				closest 			= _objects; 
				distance 			= curDistance; 
			} 
		} 
		_distance 					= distance;
		return closest; 
	}

	Vector3 startingPosition = new Vector3(0,0,0);
	public string BBRagdollNameInResources = "_BBSoldierRagDoll";

}
