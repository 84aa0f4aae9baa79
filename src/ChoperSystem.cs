/*
 * Runs a helicopter enemy whose behaviour is set by its Choper type and Movement mode. Start finds
 * the player and GameController, plus LevelProgression outside demo mode. A dynamic transport
 * patrols, and RandomMove picks a new patrol point every 10 seconds. A dynamic attack helicopter
 * patrols the same way until the player is within range but at least 25 units away; then it turns
 * toward the player and fires on a timer, and when the player leaves that band it goes back to
 * patrolling. OnExplode awards points, leaves a wreck, updates LevelProgression and removes the
 * helicopter.
 */
using UnityEngine;
using System.Collections;
public class ChoperSystem : MonoBehaviour
{
    public enum choperTypes
    {
        Select,
        TransportChoper,
        AttackChoper
    }
    public enum behaviour
    {
        Select,
        Static,
        Dynamic
    }

    /// <summary>
    /// Only TransportChoper and AttackChoper with Dynamic movement do anything in Start or Update;
    /// any other pairing leaves the helicopter inert.
    /// </summary>
    public choperTypes Choper;
    public behaviour Movement;
    public GameObject player;
    public GameController GC;
	public LevelProgression LP;
    public int score;
    public int coins;
    public float fireDelay;
    public GameObject muzzleFireEffect;
    public GameObject deadbody;
    public AudioClip FireSound;
    public bool Alert;
    public float range;
    public Vector3[] points;
    /// <summary>
    /// Seconds counted toward the next shot while engaging; it resets to 0 each time a shot fires.
    /// </summary>
    private float counter = 0;
    public float dis;
    /// <summary>
    /// Index into points, advanced by RandomMove; dynamic helicopters read points[index] every
    /// frame, so points needs at least one entry.
    /// </summary>
    private int index;
    private Quaternion rotation;

    void Start()
    {
        player = GameObject.FindWithTag("Player");

        GC = FindObjectOfType<GameController>().GetComponent<GameController>();

		// LP is only looked up outside demo mode, and OnExplode uses it only under the same test.
		if (PlayerPrefs.GetString ("Demo") != "yes") {
            LP = FindObjectOfType<LevelProgression> ().GetComponent<LevelProgression> ();
		}

        switch (Choper)
        {
            case choperTypes.TransportChoper:
                switch (Movement)
                {
                    case behaviour.Dynamic:
                        Alert = true;
                        StartCoroutine(RandomMove());
                        break;
                }
                break;

            case choperTypes.AttackChoper:
                switch (Movement)
                {
                    case behaviour.Dynamic:
                        if (muzzleFireEffect != null)
                        {
                            muzzleFireEffect.SetActive(false);
                        }
                        break;
                }
                break;
        }
    }



    /// <summary>
    /// Every 10 seconds the patrol advances to the next point and wraps to 0 after the last. It
    /// starts itself again while Alert holds; an attack helicopter that starts engaging clears
    /// Alert and stops the loop at once.
    /// </summary>
    IEnumerator RandomMove()
    {

        if (Alert)
        {
            yield return new WaitForSeconds(10.0f);
            if (index < points.Length - 1)
            {
                index++;
            }
            else
            {
                index = 0;
            }

            StartCoroutine(RandomMove());
        }
    }


    void Update()
    {
        // While the static dead-player flag is set, every helicopter freezes in place.
        if (PlayerController.isDeadPlayer)
        {
            return;
        }

        switch (Choper)
        {
            case choperTypes.AttackChoper:
                switch (Movement)
                {
                    case behaviour.Dynamic:

                        dis = Vector3.Distance(transform.position, player.transform.position);
                        // The player must be in the band from 25 to range: with range 100, a
                        // distance of 60 engages, while 20 or 120 falls through to patrolling.
                        if (dis <= range && dis >= 25)
                        {
                            counter += Time.deltaTime;
                            // With fireDelay 0.5, the counter passes it after about half a second
                            // of engagement. Then one shot deals 0.1 through healthCalculate and
                            // the counter restarts.
                            if (counter > fireDelay)
                            {
                                GC.healthCalculate(0.1f);
                                // The sound plays only when the "sounds" preference is 0.
                                if (PlayerPrefs.GetInt("sounds") == 0)
                                {
                                    if (FireSound != null)
                                    {
                                        GetComponent<AudioSource>().PlayOneShot(FireSound);
                                    }
                                }
                                if (muzzleFireEffect != null)
                                {
                                    // The muzzle effect shows only on the frame a shot fires; the
                                    // else branch hides it on every other engaged frame.
                                    muzzleFireEffect.SetActive(true);
                                }
                                counter = 0;
                            }
                            else
                            {
                                if (muzzleFireEffect != null)
                                {
                                    muzzleFireEffect.SetActive(false);
                                }
                            }

                            rotation = Quaternion.LookRotation(player.transform.position - transform.position);

                            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 3.0f);

                            // Clearing Alert and stopping coroutines ends the patrol chain, so
                            // index stays put while the helicopter engages.
                            if (Alert)
                            {
                                Alert = false;
                                StopAllCoroutines();
                            }
                        }
                        else
                        {
                            // Alert records whether a patrol chain is running, so only one chain
                            // is started when the player leaves the band.
                            if (!Alert)
                            {
                                Alert = true;
                                StartCoroutine(RandomMove());
                            }
                            // transform.position cancels out, so the helicopter turns toward the
                            // direction points[index] rather than a world position, and it moves
                            // forward at 5 units per second.
                            rotation = Quaternion.LookRotation(transform.position + points[index] - transform.position);
                            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 2.0f);
                            transform.Translate(0, 0, Time.deltaTime * 5);
                        }


                        break;
                }

                break;

            case choperTypes.TransportChoper:
                switch (Movement)
                {
                    case behaviour.Dynamic:
                        rotation = Quaternion.LookRotation(transform.position + points[index] - transform.position);
                        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 2.0f);
                        // Transports fly twice as fast as patrolling attack helicopters.
                        transform.Translate(0, 0, Time.deltaTime * 10);
                        break;
                }
                break;
        }
    }

    void OnExplode()
    {
        GC.Points(score, coins);
        Instantiate(deadbody, transform.position, transform.rotation);
		if (PlayerPrefs.GetString ("Demo") != "yes") {
            // The tag picks which LevelProgression list to update. The object's name must parse as
            // an integer, or int.Parse throws before Destroy runs.
            if (this.gameObject.tag == "TCD")
            {
                LP.deletePosEnemyTCD(int.Parse(gameObject.name));
            }
            else if (this.gameObject.tag == "TCS")
            {
                LP.deletePosEnemyTCS(int.Parse(gameObject.name));
            }
            else if (this.gameObject.tag == "ACDF")
            {
                LP.deletePosEnemyACD(int.Parse(gameObject.name));
            }
		}

        Destroy(gameObject);
    }
    
}
