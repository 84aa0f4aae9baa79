/*
 * Drives one enemy: Start finds the player, the GameController and, outside demo mode, the
 * LevelProgression, then sets a starting animation and starts a patrol coroutine for Dynamic SDF
 * enemies. Each LateUpdate, Firing enemies within unitRange turn toward the player and
 * periodically call GC.healthCalculate, while Dynamic SF enemies chase the player with the
 * NavMeshAgent. The private isShoot, isIdle and isRun flags latch animation changes so the
 * Animator helpers run on state transitions rather than every frame. A trigger hit by the player
 * or a player bullet spawns a corpse, reports to LP and calls death.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour {



	/// <summary>
	/// Select comes first, so it is the default value; it matches no case in Start or LateUpdate,
	/// so such an enemy never shoots.
	/// </summary>
	public enum Enemies
	{
		Select,
		 Firing,
		  NON_firing


	};
	public GameObject myObj;
	public Enemies EnemyType;
	public float fireDelay;
	public float bulletSpeed;
	/// <summary>
	/// Seconds accumulated toward fireDelay while the player is in range; leaving range does not
	/// reset it, so a shot can come sooner after re-entry.
	/// </summary>
	private float counter;
	public enum EnemiesBehavior
	{
		Select,
		Static,
		Dynamic

	};

	public EnemiesBehavior Behave;

	public int IdleAnimInt;
	public int WeaponAnimInt;

	public enum EnemiesMovement
	{
		Select,
		Walk,
		Run,
		Idle

	};



	public EnemiesMovement Movement;



	public bool Dead;
	public bool Alert;

	public GameObject spawner;
	public int spawnCount;


	public GameObject[] DeadBody;

	public GameObject player;

	/// <summary>
	/// World-unit distance within which Firing enemies shoot and Dynamic SF enemies chase.
	/// </summary>
	public float unitRange; 
	private float dis;


	public int Score;
	public int Coins;

	public LevelProgression LP;

	private GameController GC;
	private Animator anim;
	private NavMeshAgent agent;
	public AudioClip FireSound;

	public GameObject scoreView;



	/// <summary>
	/// Offsets added to the enemy's current position to form an SDF patrol destination; index picks
	/// the current one and walkingRandomly advances it.
	/// </summary>
	public Vector3[] points;
	public int  index;

	// Use this for initialization
	void Start () {

		player = GameObject.FindWithTag("Player");
        GC = FindObjectOfType<GameController>().GetComponent<GameController>();
        print(PlayerPrefs.GetString("Demo"));
        // In demo mode LP stays unassigned; each later LP call sits behind this same PlayerPrefs
        // check.
        if (PlayerPrefs.GetString("Demo") != "yes")
        {
            LP = FindObjectOfType<LevelProgression>().GetComponent<LevelProgression>();
        }
		
		anim = GetComponent<Animator>();
		agent = GetComponent<NavMeshAgent>();


		switch (EnemyType) {
		case Enemies.Firing:
			// Firing enemies need muzzleFireEffect assigned, since this call has no null check,
			// unlike those in LateUpdate.
			muzzleFireEffect.SetActive(false);
			break;
		case Enemies.NON_firing:
			break;
		default:
			break;
		}



		switch (Behave) {
		case EnemiesBehavior.Static:
			if (gameObject.tag == "SSF") {
				idle ();
			}
			break;
		case EnemiesBehavior.Dynamic:
			if (gameObject.tag == "SDF") {


				switch (Movement) {
				case EnemiesMovement.Run:
				
					break;
				case EnemiesMovement.Walk:
					StartCoroutine (walkingRandomly ());
					break;
				case EnemiesMovement.Idle:
					idle ();
					break;
				default:
					break;
				}

				// Every SDF enemy patrols; the Walk case above has started its loop already.
				if (Movement != EnemiesMovement.Walk)
					StartCoroutine (walkingRandomly ());
			}

			break;
		default:
			break;
		}

	
	
	}

	/// <summary>
	/// Waits 3 seconds, then advances index cyclically; with three points index goes 0, 1, 2, 0.
	/// </summary>
	IEnumerator walkingRandomly()
	{
		yield return new WaitForSeconds (3);
		if (index < points.Length - 1) {
			index++;
		} else {
			index = 0;
		}
	
		// The coroutine restarts itself, so each call begins a loop that runs until the enemy is
		// destroyed or the player comes in range.
		StartCoroutine (walkingRandomly ());
	}





	private bool isShoot;
	private bool isWalk;
	private bool isRun;
	private bool isIdle;

	private RaycastHit hit;
	public GameObject muzzleFireEffect;

	public float offset;
	public float rotationSpeed = 0.8f;

	void LateUpdate () {

		// Checked before Dead, so after the player dies every enemy holds its agent in place and
		// idles each frame.
		if(PlayerController.isDeadPlayer)
		{
			agent.destination = transform.position;
			idle ();
			return;
		}


		if (Dead == true)
			return;
			

		switch (EnemyType) {
		case Enemies.Firing:

			dis = Vector3.Distance (player.transform.position, transform.position);

			if (dis < unitRange)
			{
			
				{
					counter += Time.deltaTime;
					// With fireDelay 1.5 at 60 fps, counter passes 1.5 after about 90 frames; the
					// shot calls healthCalculate(0.5f) and counter returns to 0.
					if (counter > fireDelay) {
						
						GC.healthCalculate (0.5f);
						// PlayerPrefs.GetInt returns 0 for a missing key, so the shot sound plays
						// unless "sounds" is set to a nonzero value.
						if (PlayerPrefs.GetInt ("sounds") == 0) {
							if(FireSound != null){
								GetComponent<AudioSource> ().PlayOneShot (FireSound);
							}
						}

						if (muzzleFireEffect != null) {
							muzzleFireEffect.SetActive (true);
						}
							

						counter = 0;
					} else {
						// The muzzle effect shows only on the frame a shot fires and is hidden on
						// the next frame.
						if (muzzleFireEffect != null) {
							muzzleFireEffect.SetActive (false);
						}

					}
				}



				if (gameObject.tag == "SSF") {

					Quaternion rotation1 = Quaternion.LookRotation (player.transform.position - transform.position);
					// Slerp by Time.deltaTime * rotationSpeed turns a fraction of the remaining
					// angle per frame; at 0.8 and 60 fps that is about 1.3%, so the turn eases in.
					transform.rotation = Quaternion.Slerp (transform.rotation, rotation1, Time.deltaTime * rotationSpeed);
					if (isShoot == false) {
						isShoot = true;
						Shooting();

					}
					if (isIdle == false) {
						isIdle = true;
						idle ();
					}

				}
				if (gameObject.tag == "SDF") {
					

					Quaternion rotation1 = Quaternion.LookRotation (player.transform.position - transform.position);
					transform.rotation = Quaternion.Slerp (transform.rotation, rotation1, Time.deltaTime * rotationSpeed);

					if (isShoot == false) {
						isShoot = true;
						Shooting();
						// Ending the walkingRandomly loop keeps index fixed while the enemy
						// engages.
						StopAllCoroutines ();

					}
					// Targeting its own position holds the agent still while shooting.
					agent.SetDestination (this.transform.position);
					if (isIdle == false) {
						isIdle = true;
						idle ();
					}
				}



			}
			else {

				if (gameObject.tag == "SSF") {
					if (isShoot == true) {
						isShoot = false;
						NoShooting();
					}

					if (muzzleFireEffect != null) {
						muzzleFireEffect.SetActive (false);
					}

					if (isIdle == true) {
						isIdle = false;
						idle ();
					}
		
				}
				else if (gameObject.tag == "SDF") {
			
					// The target is relative to the current position, so it shifts as the enemy
					// moves: at (10,0,5) with points[index] (2,0,0) the target is (12,0,5).
					agent.SetDestination (this.transform.position + points[index]);
					if (isShoot == true) {
						isShoot = false;
						NoShooting();
						// Leaving range starts the patrol loop again; entering range stopped it.
						StartCoroutine (walkingRandomly ());
					}
					if (muzzleFireEffect != null) {
						muzzleFireEffect.SetActive (false);
					}
					if (isWalk == true) {
						isWalk = !isWalk;
						walking();
						isIdle = false;
		
					}

				}





			}
			break;
		case Enemies.NON_firing:

			break;
		default:
			break;
		}




		switch (Behave) {
		case EnemiesBehavior.Dynamic:
			
			// This chase branch runs independently of the EnemyType switch above, so an enemy can
			// pass through both.
			if (gameObject.tag == "SF") {
				
				dis = Vector3.Distance (player.transform.position, transform.position);
				if (dis < unitRange && Dead == false) {
					
					Quaternion rotation = Quaternion.LookRotation (player.transform.position - transform.position);
					transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * rotationSpeed);
					// Re-targeting every frame lets the path follow a moving player.
					followPlayer ();
					if (isRun == false) {
						isRun = true;
						running ();

					}

				}

				else {

					// Stops and idles only on the transition out of range, not every frame.
					if (isRun == true) {
						isRun = false;

						idle ();
						agent.SetDestination (this.transform.position);
					}

				}
			}





			break;
		default:
			break;
		}
	}
	private void followPlayer()
	{
		agent.destination = player.transform.position ;
	}

	private void walking()
	{
		if (!anim)
			return; // return in case we dont have an animator to deal with 

		anim.SetBool ("Grounded", true );
		// The movement helpers differ mainly in Speed_f: 0 in idle, 0.3 here, 1 in running.
		anim.SetFloat ("Speed_f" , 0.3f);
		anim.SetBool ("Static_b", true );
		anim.SetInteger ("Animation_int", 10 ); 
	}
	private void running()
	{
		if (!anim)
			return; // return in case we dont have an animator to deal with 

		anim.SetBool ("Grounded", true );
		anim.SetFloat ("Speed_f" , 1); 
		anim.SetBool ("Static_b", true );
		anim.SetInteger ("Animation_int", 10 ); 
	}

	private void idle()
	{
		if (!anim)
			return; // return in case we dont have an animator to deal with 

		anim.SetBool ("Grounded", true );
		anim.SetFloat ("Speed_f" , 0 ); 
		anim.SetInteger ("Animation_int", IdleAnimInt ); // set the Animation_int to whatever you need. PS: this is for the CS_Animations only
		anim.SetBool ("Static_b", true );
	}
	private void NoShooting()
	{
		if (!anim)
			return; // return in case we dont have an animator to deal with 

		anim.SetInteger ("WeaponType_int", 0 ); // set Weapon type to 1 = rifle 2= Pistol
		anim.SetBool ("FullAuto_b", false );
		anim.SetBool ("Shoot_b", false ); // <<-------- and this if to make it go back to idle
	}

	private void Shooting()
	{

		if (!anim)
			return; // return in case we dont have an animator to deal with 

		// WeaponAnimInt is set per enemy; NoShooting puts WeaponType_int back to 0.
		anim.SetInteger ("WeaponType_int", WeaponAnimInt ); // set Weapon type to 1 = rifle 2= Pistol
		anim.SetBool ("FullAuto_b", true );
		anim.SetBool ("Shoot_b", true ); // <<--------  this to make it fire animation more like hosting the trigger in one shot and release the trigger
	}



	/// <summary>
	/// scoreView must have a TextMesh in its children or the text assignment throws; the popup
	/// clone is a separate object and outlives the destroyed enemy.
	/// </summary>
	void death() {

		GameObject clone = (GameObject) Instantiate (scoreView, transform.position, Quaternion.identity);
		TextMesh text = clone.GetComponentInChildren<TextMesh>();


		text.text = Score.ToString();

	
		GC.Points(Score,Coins);

		GC.kill_enemy();

		Destroy (gameObject);
	

	}


	/// <summary>
	/// The enemy's own tag selects which LP removal method runs; player contact spawns DeadBody[1]
	/// and a bullet spawns DeadBody[0], so DeadBody needs at least two entries.
	/// </summary>
	private void OnTriggerEnter(Collider coll) {
		if (gameObject.tag == "SF") {


			if (coll.gameObject.tag == "Player") {

				Instantiate (DeadBody[1],transform.position,transform.rotation);
                // Without braces this if guards only the LP call, so death still runs in demo
                // mode; gameObject.name must parse as an int, or int.Parse throws before death is
                // reached.
                if (PlayerPrefs.GetString("Demo") != "yes")

                LP.deletePosEnemySF(int.Parse(gameObject.name));
				death();

			}
			if (coll.gameObject.tag == "PlayerBullet") {

				Instantiate (DeadBody[0],transform.position,transform.rotation);
                if (PlayerPrefs.GetString("Demo") != "yes")

                LP.deletePosEnemySF(int.Parse(gameObject.name));
				death();


			}

		}
		if (gameObject.tag == "SSF") {
			if (coll.gameObject.tag == "Player") {
				Instantiate (DeadBody[1],transform.position,transform.rotation);
                if (PlayerPrefs.GetString("Demo") != "yes")

                LP.deletePosEnemySSF(int.Parse(gameObject.name));
				death();
			}
			if (coll.gameObject.tag == "PlayerBullet") {
				Instantiate (DeadBody[0],transform.position,transform.rotation);
                if (PlayerPrefs.GetString("Demo") != "yes")

                LP.deletePosEnemySSF(int.Parse(gameObject.name));
				death();


			}
		}
		if (gameObject.tag == "SDF") {
			if (coll.gameObject.tag == "Player") {
				Instantiate (DeadBody[1],transform.position,transform.rotation);
                if (PlayerPrefs.GetString("Demo") != "yes")

                LP.deletePosEnemySDF(int.Parse(gameObject.name));
				death();
			}
			if (coll.gameObject.tag == "PlayerBullet") {
				Instantiate (DeadBody[0],transform.position,transform.rotation);
                if (PlayerPrefs.GetString("Demo") != "yes")

                LP.deletePosEnemySDF(int.Parse(gameObject.name));
				death();
			}
		}
	}






}
