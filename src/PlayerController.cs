/*
 * Drives a player vehicle that moves on its own along its local negative Z axis, steers from
 * device tilt, on-screen left/right input or arrow keys, and fires the weapons that the shop saved
 * as equipped. Start reads the saved settings, lights the muzzles through setWeapon and locks
 * input by setting the static isDeadPlayer flag. Update then runs a start countdown that clears
 * the flag, and after that it handles steering, wheel animation and firing each frame. The public
 * shoot and turn methods set the flags that Update reads, and they ignore input while isDeadPlayer
 * is set. Touching a "Dead" object or a truck, or staying in a "Limits" zone until deadTimer runs
 * out, starts the reset coroutine, which breaks the vehicle apart, calls the GameController and
 * finally freezes time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {
    /// <summary>
    /// Found by name in Start; reset uses it to start the controller's PlayerDeadOff coroutine.
    /// </summary>
    private GameController gc;
    /// <summary>
    /// Forward speed in units per second; FixedUpdate moves the car along its local negative Z by
    /// this amount.
    /// </summary>
    public float speed;
    /// <summary>
    /// Start overwrites any Inspector value: 5 for tilt steering, 130 for button steering.
    /// </summary>
    public float sensitivity;
    //front wheels
    public GameObject wheel_FL;
    public GameObject wheel_FR;

    //back wheels
    public GameObject wheel_RL;
    public GameObject wheel_RR;
	/// <summary>
	/// Spin angle in degrees for the front wheels. They get an absolute localRotation each frame,
	/// so the spin has to be kept here rather than added with Rotate.
	/// </summary>
	private float rotate ;
    public GameObject body;

    /// <summary>
    /// Pieces that reset unparents and hands to physics when the car crashes.
    /// </summary>
    public GameObject[] parts;

	// defining weapons
	public bool LMG ;
	public bool HMG ;
	public bool RL ;
    public bool URL;
    public bool BP;

	/// <summary>
	/// Muzzle slots by weapon: 0 for LMG and HMG, 1 for rockets, 2 for bombs, so the array needs
	/// three entries when every weapon is used.
	/// </summary>
	public GameObject[] muzzle ;
    public GameObject rocket;
    public GameObject  bullet;
    public GameObject  bomb;

    public GameObject aim;

	/// <summary>
	/// Slot used by the current shot; setWeapon and each firing branch in Update overwrite it.
	/// </summary>
	public int index;
	/// <summary>
	/// Seconds since the last shot, shared by every weapon branch in Update.
	/// </summary>
	private float counter ;

	/// <summary>
	/// Each gun and rocket branch sets its own value after its check, so the first shot after a
	/// weapon change is timed with the previous weapon's delay. Bombs set theirs before the check.
	/// </summary>
	public float fireDelay;

	public GameObject muzzleFireEffect ;

    public Animator CameraShaker;

    private bool isLeft;
    private bool isRight;
    private bool isShootGun;
    /// <summary>
    /// True when the saved "controls" setting is "tilt"; then device tilt steers and the on-screen
    /// buttons are hidden.
    /// </summary>
    private  bool tilt ;
    private bool isShootRocket;
    private bool isShootBomb;

    public GameObject btnControls ;

    private RaycastHit hit ;
    /// <summary>
    /// Set while inside a "Limits" trigger; Update counts deadTimer down only then.
    /// </summary>
    bool isAlert ;
    /// <summary>
    /// Guards reset so the crash sequence runs once per life, however many handlers start it.
    /// </summary>
    bool isCrashed ;
    /// <summary>
    /// Static, so every instance shares it. It doubles as the input lock during the start
    /// countdown, not only as the death flag.
    /// </summary>
    public static bool isDeadPlayer = false;
    public AudioClip EngineStart;
    public AudioClip Accidentsound;
    public AudioClip firing;
    public AudioClip missileFireSound;
    public GameObject alert ;
    /// <summary>
    /// Seconds left before a crash once inside a "Limits" zone; OnTriggerEnter sets it to 3 on each
    /// entry.
    /// </summary>
    public float deadTimer ;
    public GameObject DestroyFire;
    public string[] weapons ;

    // Use this for initialization
    void Start () {
        // Trigger and collision callbacks need a Rigidbody on one side. One added here has gravity
        // off, so only Translate moves the car.
        if (!GetComponent<Rigidbody>()) {
            gameObject.AddComponent<Rigidbody>();
            GetComponent<Rigidbody>().useGravity = false;
        }

        setWeapon();

        DestroyFire.SetActive(false);

        GetComponent<Collider>().enabled = true;

        // Undoes the freeze that reset sets at the end of a crash, so a reloaded scene runs again.
        Time.timeScale = 1f;

        gc = GameObject.Find("GameController").GetComponent<GameController>();
        GetComponent<AudioSource>().PlayOneShot(EngineStart);
        // Any value other than "tilt", including a missing key, gives button steering with
        // sensitivity 130.
        if (PlayerPrefs.GetString("controls") == "tilt")
        {
            tilt = true;
            sensitivity = 5;
            btnControls.SetActive(false);
        }
        else if (PlayerPrefs.GetString("controls") == "leftright")
        {
            tilt = false;
            sensitivity = 130;

            btnControls.SetActive(true);
        }
        else
        {
            tilt = false;
            sensitivity = 130;

            btnControls.SetActive(true);
        }

        // Locks movement, steering and shooting until the countdown in Update clears the flag.
        isDeadPlayer = true;
        print(isDeadPlayer);
        print(PlayerPrefs.GetString("Demo"));
    }

    /// <summary>
    /// Reads the shop's saved "equip" strings and shows the matching muzzle. Guns use slot 0,
    /// rockets slot 1 and bombs slot 2. Index ends on the last weapon checked, and each weapon
    /// sets its own slot again in Update before it fires.
    /// </summary>
    void setWeapon()
    {
        // Outside demo mode the saved shop state decides the weapons; in demo mode the Inspector
        // values of the weapon bools stand.
        if (PlayerPrefs.GetString("Demo") != "yes")
        {
            // The else-if makes LMG win when both guns are equipped. If neither key reads "equip",
            // LMG and HMG keep their Inspector values; the same holds for RL and URL below.
            if (PlayerPrefs.GetString("weaponPurchaseLMG") == "equip")
            {
                LMG = true;
                HMG = false;

                index = 0;
                muzzle[index].SetActive(true);
            }
            else if (PlayerPrefs.GetString("weaponPurchaseHMG") == "equip")
            {
                LMG = false;
                HMG = true;

                index = 0;
                muzzle[index].SetActive(true);

            }
            if (PlayerPrefs.GetString("weaponPurchaseRL") == "equip")
            {
                RL = true;
                URL = false;

                index = 1;
                muzzle[index].SetActive(true);
            }
            else if (PlayerPrefs.GetString("weaponPurchaseURL") == "equip")
            {
                RL = false;
                URL = true;

                index = 1;
                muzzle[index].SetActive(true);

            }
            // BP is only ever set to true here, never cleared.
            if (PlayerPrefs.GetString("weaponPurchaseBP") == "equip")
            {
                BP = true;

            }

        }

        // This second pass lights the muzzles from the bools, which covers demo mode too. It runs
        // in the order LMG, HMG, URL, RL, BP, so a set BP leaves index at 2.
        if (LMG)
        {

            index = 0;
            muzzle[index].SetActive(true);
        }
        if (HMG)
        {

            index = 0;
            muzzle[index].SetActive(true);
        }
        if (URL)
        {

            index = 1;
            muzzle[index].SetActive(true);
        }
        if (RL)
        {

            index = 1;
            muzzle[index].SetActive(true);
        }
        if (BP)
        {

            index = 2;
            muzzle[index].SetActive(true);
        } 
    }
    /// <summary>
    /// Fixed-time countdown: locks input, shows "Go!" after three seconds, then unlocks input and
    /// hides the label one second later.
    /// </summary>
    IEnumerator gameStart ()
    {
        isDeadPlayer = true; 
        yield return new WaitForSeconds(3);
        startTimer.text = "Go!";
        yield return new WaitForSeconds(1);
        isDeadPlayer = false;
        startTimer.gameObject.SetActive(false);
    } 
    /// <summary>
    /// Takes true to start and false to stop firing; while the player is locked the flag is forced
    /// false.
    /// </summary>
    public void shootGun (bool s)
    {

        if (isDeadPlayer)
        {
            s = false;
        }
        
		isShootGun  = s ;
		// Stopping hides the muzzle flash at once instead of waiting for the next Update.
		if (!isShootGun) {
			if (muzzleFireEffect != null) {
				muzzleFireEffect.SetActive (false);
			}
		}
	} 
	/// <summary>
	/// Same lock and flash handling as shootGun, for the rocket trigger.
	/// </summary>
	public void shootRocket  (bool s)
	{
        if (isDeadPlayer)
        {
            s = false;
        }

        isShootRocket = s ;
		if (!isShootRocket) {
			if (muzzleFireEffect != null) {
				muzzleFireEffect.SetActive (false);
			}
		}
	}
   	/// <summary>
   	/// Same lock and flash handling as shootGun, for the bomb trigger.
   	/// </summary>
   	public void shootBomb  (bool s)
	{
        if (isDeadPlayer)
        {
            s = false;
        }

        isShootBomb = s ;
		if (!isShootBomb) {
			if (muzzleFireEffect != null) {
				muzzleFireEffect.SetActive (false);
			}
		}
	}  public void Left  (bool l)
    {

        // Turning input is also dropped while locked, so the car cannot steer during the countdown
        // or after a crash.
        if (isDeadPlayer)
        {
            l = false;
        }

        isLeft = l ;
    }
    public void Right(bool r)
    {
        if (isDeadPlayer)
        {
            r = false;
        }
        isRight = r;
    }

  
        /// <summary>
        /// Time.deltaTime returns the fixed step inside FixedUpdate, so the distance per second
        /// equals speed whatever the frame rate.
        /// </summary>
        void FixedUpdate()
    {
        if (isDeadPlayer)
        {
            return ;
        }
        transform.Translate(new Vector3(0, 0, -speed * Time.deltaTime));
        
        }

    /// <summary>
    /// Demo-mode start gate. The countdown in Update runs only while it is true and clears it when
    /// done.
    /// </summary>
    public static bool isSarted = false ;
    private float deltaTime = 0.0f;
	/// <summary>
	/// Countdown clock in seconds, accumulated in Update.
	/// </summary>
	private float timer ;
	/// <summary>
	/// Set once the non-demo countdown finishes so it never restarts; after that a true
	/// isDeadPlayer just stops Update.
	/// </summary>
	private bool isGameStartted ;

    public Text startTimer ;
    // Update is called once per frame
    void Update () {
        // In demo mode the countdown waits for isSarted. While that is false, Update goes on past
        // this block even though isDeadPlayer is true.
        if (PlayerPrefs.GetString("Demo") == "yes")
        {
            if (isSarted == true)
            {
                if (isDeadPlayer == true)
                {
                    timer += Time.deltaTime;
                    startTimer.text = Mathf.FloorToInt(timer+1).ToString();

                    // The label shows floor(timer + 1): 1, 2 and 3 during the first three seconds,
                    // then "Go!" until timer reaches 5. The timer >= 4 branch is reached only at 5
                    // or more, because the first test catches 4 to 5.
                    if (timer > 3 && timer < 5)
                    {
                        startTimer.text = "Go!";
                    }
                    else if (timer >= 4)
                    {
                        isSarted = false;
                        isDeadPlayer = false;
                        startTimer.gameObject.SetActive(false);
                    }
                    return;
                }
            }
        }
        else
        {
            // Outside demo mode any true isDeadPlayer ends Update here, both during the countdown
            // and after a crash.
            if (isDeadPlayer == true)
            {
                if (isGameStartted == false)
                {
                    timer += Time.deltaTime;
                    startTimer.text = Mathf.FloorToInt(timer + 1).ToString();

                    if (timer > 3 && timer < 5)
                    {
                        startTimer.text = "Go!";
                    }
                    else if (timer >= 4)
                    {
                        isDeadPlayer = false;
                        isGameStartted = true;
                        startTimer.gameObject.SetActive(false);
                    }
                }
                return;
            }
        }

        // GameObject.Find returns only active objects, so this stops the car only while either
        // menu is shown.
        if (GameObject.Find("PauseMenu") || GameObject.Find("FailedMenu"))
        {
            return;
        }

        
        //wheels rotation
        wheel_RL.transform.Rotate(new Vector3(50, 0, 0));
        
        // Rear wheels spin 50 degrees per frame, so their speed follows the frame rate.
        wheel_RR.transform.Rotate(new Vector3(50, 0, 0));

		// Front wheel spin is -3000 degrees per second, about -50 per frame at 60 fps. The wrap at
		// -20000 keeps the float small.
		rotate += -3000 * Time.deltaTime;

        if (rotate < -20000)
        {
            rotate = 0;
        }


        // At zero the car crashes. Later frames may call StartCoroutine again, but reset's
        // isCrashed check stops repeats.
        if (isAlert)
        {
            
            deadTimer -= Time.deltaTime; 
            if (deadTimer <= 0)
            {
                isDeadPlayer = true;
                StartCoroutine(reset());
            }
        }

        if (tilt)
        {
            // Turns every frame by tilt times sensitivity, e.g. 0.3 * 5 = 1.5 degrees per frame.
            // The ±0.1 dead zone below affects only the wheel and body visuals, not this turn.
            transform.Rotate(new Vector3(0, Input.acceleration.x  * sensitivity, 0));
            if (Input.acceleration.x < -0.1f)
            {
                // Front wheels yaw by tilt times 50, e.g. -0.3 gives -15 degrees, and keep their
                // spin angle.
                wheel_FL.transform.localRotation = Quaternion.Euler(new Vector3(rotate, Input.acceleration.x * 50, 0));
                // LerpAngle starts from 0 each frame, so the lean depends on frame time. At 60 fps
                // t is 0.25 and the body leans 2.5 degrees; frames of 1/15 s or longer give the
                // full 10.
                body.transform.localRotation = Quaternion.Euler(0, 0,
                        Mathf.LerpAngle(0, 10, Time.deltaTime * 15));
                wheel_FR.transform.localRotation = Quaternion.Euler(new Vector3(rotate, Input.acceleration.x * 50, 0));
            }
            else if (Input.acceleration.x > 0.1f)
            {
                wheel_FL.transform.localRotation = Quaternion.Euler(new Vector3(rotate, Input.acceleration.x * 50, 0));
                wheel_FR.transform.localRotation = Quaternion.Euler(new Vector3(rotate, Input.acceleration.x * 50, 0));

                body.transform.localRotation =Quaternion.Euler(0, 0, 
                        Mathf.LerpAngle(0, -10, Time.deltaTime * 15));
            }
            else
            {

                wheel_FL.transform.localRotation = Quaternion.Euler(new Vector3(rotate, 0, 0));
                wheel_FR.transform.localRotation = Quaternion.Euler(new Vector3(rotate, 0, 0));


                body.transform.localRotation = Quaternion.Euler(0, 0,
                        Mathf.LerpAngle(0, 0, Time.deltaTime * 15));
            }
        } else if (isLeft)
        {
            body.transform.localRotation = Quaternion.Euler(0, 0,
                  Mathf.LerpAngle(0, 10, Time.deltaTime * 15));
            print("Left");
            // With min 0 and max -1, Mathf.Clamp returns 0 when rotation.z, a quaternion
            // component, is below 0 and -1 otherwise. A left turn is therefore -sensitivity *
            // deltaTime degrees, about -2.2 at 130 and 60 fps, or no turn.
            float LeftSpeed = Mathf.Clamp(transform.rotation.z, 0, -1) * sensitivity * Time.deltaTime;
            transform.Rotate(new Vector3(0, LeftSpeed, 0));

            
            wheel_FL.transform.localRotation = Quaternion.Euler(new Vector3(rotate, -30, 0));
            wheel_FR.transform.localRotation = Quaternion.Euler(new Vector3(rotate, -30, 0));
        }
        else if (isRight)
        {
            body.transform.localRotation = Quaternion.Euler(0, 0, 
                Mathf.LerpAngle(0, -10, Time.deltaTime * 15));
            print("right");



            // With min 1 and max 0, Clamp returns 1 for any rotation.z below 1, so a right turn is
            // normally sensitivity * deltaTime degrees, about 2.2 at 130 and 60 fps.
            float rightSpeed = Mathf.Clamp(transform.rotation.z, 1, 0) * sensitivity * Time.deltaTime;
            transform.Rotate(new Vector3(0, rightSpeed, 0));

            wheel_FL.transform.localRotation = Quaternion.Euler(new Vector3(rotate, 30, 0));
            wheel_FR.transform.localRotation = Quaternion.Euler(new Vector3(rotate, 30, 0));
            // Replaces the lean set above with a fixed -3.5 degrees, since Lerp(0, -10, 0.35) does
            // not depend on frame time.
            body.transform.localRotation = Quaternion.Euler(0, 0, 
                Mathf.Lerp(0, -10, 0.35f));
        }
        else
        {
            body.transform.localRotation = Quaternion.Euler(0, 0,
                    Mathf.LerpAngle(0, 0, Time.deltaTime * 15));
            wheel_FL.transform.localRotation = Quaternion.Euler(new Vector3(rotate, 0, 0));
            wheel_FR.transform.localRotation = Quaternion.Euler(new Vector3(rotate, 0, 0));
        }


        // Fires when counter passes fireDelay, e.g. every 13th frame at 0.2 s and 60 fps. This
        // block stands apart from the if/else below, so it can fire in the same frame as a rocket
        // or bomb.
        if (LMG == true && isShootGun == true  ){
			index = 0;
			counter += Time.deltaTime;

			Vector3 t = aim.transform.position - muzzle[index].transform.position;


			if (counter > fireDelay) 
			{
                // Sound plays only when "sounds" is 0, which is also what PlayerPrefs returns for
                // a missing key.
                if(PlayerPrefs.GetInt("sounds") == 0)
                {
                    if(firing != null)
                    {
                        GetComponent<AudioSource>().PlayOneShot(firing);
                    }
                }

                if (muzzleFireEffect != null)
                {
                    muzzleFireEffect.SetActive(true);

                }
                GameObject go  = Instantiate( bullet, muzzle[index].transform.position, Quaternion.Euler (t)) as GameObject ;
				// Force is t * 500 with t not normalized, so the push grows with the muzzle-to-aim
				// distance.
				go.GetComponent<Rigidbody>().AddForce (t * 500);

				counter = 0;
			} 
			else 
			{
				if (muzzleFireEffect != null) {
					muzzleFireEffect.SetActive (false);
				}
			}
			fireDelay = 0.2f;
		}

		// Same timing with a 0.1 s delay, plus a ray check each frame. Its else branch holds the
		// rocket and bomb logic, so those fire only while the heavy gun is not firing.
		if (HMG == true && isShootGun == true)  {
			index = 0;
			counter += Time.deltaTime;

			Vector3 t = aim.transform.position - muzzle[index].transform.position;

			// The ray follows the bullets' direction t, from the muzzle toward the aim. Only
			// hits on layers 9 or 10 receive "deathRayCast", and they get it every frame the
			// trigger is held, not once per shot.
			if (Physics.Raycast (new Vector3(transform.position.x , transform.position.y +1 , transform.position.z), t,out hit)) {

                
                if (hit.collider.gameObject.layer == 9 || hit.collider.gameObject.layer == 10)
                {
                    hit.collider.gameObject.SendMessage("deathRayCast", SendMessageOptions.DontRequireReceiver);
                }
               
            }
			if (counter > fireDelay) {
                

                if (PlayerPrefs.GetInt("sounds") == 0)
                {
                    if (firing != null)
                    {
                        GetComponent<AudioSource>().PlayOneShot(firing);
                    }
                }

                if (muzzleFireEffect != null)
                {
                    muzzleFireEffect.SetActive(true);

                }

                GameObject go = Instantiate(bullet, muzzle[index].transform.position, Quaternion.Euler(t)) as GameObject;
				go.GetComponent<Rigidbody>().AddForce (t * 500);

				counter = 0;
			} else {
				if (muzzleFireEffect != null) {
					muzzleFireEffect.SetActive (false);
				}
			}
			fireDelay = 0.1f;
		} else {
        // Rockets come before bombs: the bomb branch runs only when no rocket is being fired this
        // frame.
        if (((URL  == true )|| RL== true) && isShootRocket == true) {
			index = 1;
			Vector3 t = aim.transform.position - muzzle [index].transform.position;
			counter += Time.deltaTime;

			if (counter > fireDelay) {
                if (PlayerPrefs.GetInt("sounds") == 0)
                {
                    if (missileFireSound != null)
                    {
                        GetComponent<AudioSource>().PlayOneShot(missileFireSound);
                    }
                }

                if (muzzleFireEffect != null)
                {
                    muzzleFireEffect.SetActive(true);

                }
                GameObject go = Instantiate(rocket, muzzle[index].transform.position, Quaternion.Euler(t)) as GameObject;
				// The rocket is turned to face the aim object; no force is added here.
				go.transform.LookAt (aim.transform);
				counter = 0;
			} else {
				if (muzzleFireEffect != null) {
					muzzleFireEffect.SetActive (false);
				}
			}
			// One second between rockets, applied from the next check on.
			fireDelay = 1;

			} else
			{
			if (BP == true && isShootBomb == true) {
				index = 2;
				// Setting the delay before the check makes even the first bomb wait a full second
				// of held trigger.
				fireDelay = 1;
				counter += Time.deltaTime;
				if (counter > fireDelay ) 
				{
                    if (PlayerPrefs.GetInt("sounds") == 0)
                    {
                        if (firing != null)
                        {
                            GetComponent<AudioSource>().PlayOneShot(firing);
                        }
                    }

                    if (muzzleFireEffect != null)
                    {
                        muzzleFireEffect.SetActive(true);

                    }
                    // Dropped at the muzzle with no rotation and no force.
                    GameObject go = Instantiate(bomb, muzzle[index].transform.position, Quaternion.identity) as GameObject ;
					counter = 0;
				} 
				else 
				{
					if (muzzleFireEffect != null) {
						muzzleFireEffect.SetActive (false);
					}
				}
			}
		

			}
		}
        //rotation by input keys

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            // Keyboard steering runs after the touch and tilt steering and adds to it. Turning 2.5
            // degrees per frame around a downward axis yaws the car left.
            transform.RotateAround(transform.position, new Vector3(0, -2f, 0), 2.5f);
            body.transform.localRotation = Quaternion.Euler(0, 0, 
                Mathf.LerpAngle(0, 10, Time.deltaTime * 15));
        }

        else if (Input.GetKey(KeyCode.RightArrow))
        {
            body.transform.localRotation = Quaternion.Euler(0, 0,
                Mathf.LerpAngle(0, -10, Time.deltaTime * 15));

            transform.RotateAround(transform.position, new Vector3(0, 2f, 0), 2.5f);

        }
        else
        {
            // With no arrow key held this sets the body lean to 0 for the frame, replacing
            // whatever lean the touch or tilt steering set above.
            body.transform.localRotation = Quaternion.Euler(0, 0, 
                Mathf.LerpAngle(0, 0, Time.deltaTime * 15));
        }
    }

    /// <summary>
    /// Crash sequence: detaches each part that has no Rigidbody yet and gives it physics and a
    /// push. It runs once a life: a later call finds isCrashed set and does nothing. After three
    /// real seconds the whole game is frozen with timeScale 0.
    /// </summary>
    IEnumerator reset()
    {
        if (isCrashed) yield break;
        isCrashed = true;
        CameraShaker.enabled = true;
        GetComponent<AudioSource>().PlayOneShot(Accidentsound);
        if (alert.gameObject.activeInHierarchy)
        {
            alert.gameObject.SetActive(false);
        }
        for (int i = 0; i < parts.Length; i++)
        {
            // Parts that already have a Rigidbody are skipped, so no part gets a second one.
            if (!parts[i].GetComponent<Rigidbody>())
            {
                // Unparenting lets each piece move on its own. The collider is made convex because
                // Unity needs convex mesh colliders on non-kinematic Rigidbodies.
                parts[i].transform.parent = null;
                parts[i].AddComponent<MeshCollider>();
                parts[i].AddComponent<Rigidbody>();
                parts[i].GetComponent<MeshCollider>().convex = true;
                // Fixed spin and a light mass of 0.2, then an explosion force of 25 centred on the
                // piece itself, with radius 50.
                parts[i].GetComponent<Rigidbody>().AddTorque(10, 20, 10);
                parts[i].GetComponent<Rigidbody>().mass = 0.2f;
                parts[i].GetComponent<Rigidbody>().AddExplosionForce(25, parts[i].transform.position, 50);
            }
        }

        CameraShaker.SetTrigger("shake");
        DestroyFire.SetActive(true);
        StartCoroutine(gc.PlayerDeadOff());
        yield return new WaitForSeconds(3);

        // Freezes physics and scaled time for the whole game; Start sets timeScale back to 1.
        Time.timeScale = 0;

    }
	/// <summary>
	/// Guarded entry for outside callers, so repeated kills start only one crash sequence. The
	/// trigger and collision handlers below do not check the flag; reset itself runs only once.
	/// </summary>
	public void PlayerDead()
	{
        if (isDeadPlayer)
        {
            return;
        }

        isDeadPlayer = true;
		StartCoroutine(reset());
	} 

	void OnTriggerEnter(Collider coll){

		if (coll.gameObject.tag == "Dead") {
            isDeadPlayer = true;
            StartCoroutine (reset ());
		}
        // Entering a "Limits" trigger starts a three-second warning; entering again restarts it at
        // 3.
        if (coll.gameObject.tag == "Limits")
        {
            deadTimer = 3;
            isAlert = true;
            alert.gameObject.SetActive(true);
        }
	}

    void OnTriggerExit(Collider coll)
    {

        // Leaving the zone in time cancels the countdown; deadTimer keeps its value until the next
        // entry sets it to 3.
        if (coll.gameObject.tag == "Limits")
        {
            isAlert = false;
            alert.gameObject.SetActive(false);
        }
    }

   

    void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag == "Dead")
        {
            
            isDeadPlayer = true;
            StartCoroutine(reset());
        }

        // The truck gets "DestroyTruck" and the player crashes too. With default options,
        // SendMessage logs an error if nothing receives it.
        if (coll.gameObject.tag == "TRUCK")
        {
            coll.gameObject.SendMessage("DestroyTruck");
            isDeadPlayer = true;
            StartCoroutine(reset());
        }
        // Matched by object name, not tag. The fence needs a Rigidbody; it is pushed along the
        // car's travel direction (-forward) and down, then removed after 5 seconds.
        if (coll.gameObject.name == "fence_01")
        {
            coll.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * -20);
            coll.gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * -10);
            Destroy(coll.gameObject, 5);
            print("Fence_");
        }
    }
}
