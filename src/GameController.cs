/*
 * Runs the main menu, the gameplay scene and the scene loaded while the "Demo" pref is "yes" from
 * one component, branching on Application.loadedLevel (1 is the main menu, 2 is gameplay, 3 is the
 * "Demo" scene). Run state passes through PlayerPrefs: score, coins, health, shield and clock are
 * saved as they change, so a paid continue can reload the scene and Start can restore them while
 * the static isTry is set. Awake picks the equipped vehicle and its PlayerController before Start
 * finds LevelProgression and the ad component. From then on, HUD buttons forward input to pc,
 * Points feeds upgradation for level ups, and damage goes through healthCalculate, which ends the
 * run in PlayerDeadOff.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{

    //Main Menu Section
    [Header("	Player Vehicles")]
    public GameObject[] vehicle;

    [Header("	UI Main")]
    public Toggle Tsound, Tmusic;
    public GameObject loading;
    public float timer;
    public Text EarnedCoins;
    public Text TopScore;
    public GameObject shopingsystems;
    /// <summary>
    /// Static, so it survives the scene reload that a continue performs. Start reads it to choose
    /// between restoring the saved run and starting fresh, then clears it.
    /// </summary>
    public static bool isTry;

    //GamePlay Section
    [Header("	UI Game Play")]
    public Text Coins, Score, Health, GameTime;
    public Image healthBar;
    public GameObject ShootGun, ShootRocket, ShootBomb, leftMove, rightMove;
    public Text myLevel;
    public GameObject controlers;
    public Text spendCoins;
    /// <summary>
    /// Panels are picked by index and the same indices mean different panels per scene. In
    /// gameplay, 1 opens on pause, 2 opens at death and 4 shows the continue price. In the main
    /// menu, 0 is hidden while the shop is open, 1 opens from settings and 2 from exit.
    /// </summary>
    public GameObject[] menues;
    public Text topScoreInGame;
    public GameObject sticker;
    /// <summary>
    /// Set in Points the first time this run's score beats the stored top score; topScore uses it
    /// to show the sticker on the game over panel.
    /// </summary>
    private bool isTopScore = false;
    public Text coinInGame;
    public int myScore, myCoins;
    /// <summary>
    /// Health runs on a 0 to 100 scale, and the bar fill is myHealth / 100, so 75 fills three
    /// quarters of the bar.
    /// </summary>
    public float myHealth = 100;
    /// <summary>
    /// While the "shield" pref is "yes", hits drain this value and leave health untouched; see
    /// healthCalculate.
    /// </summary>
    public float shieldValue;
    public Text shieldText;
    public string myGun;


    public GameObject myVehicle;
    public PlayerController pc;
    public LevelProgression LP;
    public GoogleMobileAdsImplement GA;
    public GoogleAnalyticsV3 googleAnalyticsObj;
    /// <summary>
    /// Set when the game over begins; it freezes the run clock in Update.
    /// </summary>
    bool stopTimer = false;

    public GameObject popUpNext;
    public GameObject demo ;
    /// <summary>
    /// In gameplay outside demo mode, only vehicles whose purchase pref is "equip" stay active, and
    /// pc takes the PlayerController of such a vehicle. If several are equipped, the last one in
    /// the array wins; if none is, pc keeps its Inspector value. This runs before Start, so pc is
    /// set before any HUD button can act.
    /// </summary>
    void Awake()
    {
        musicSetting();

        if (Application.loadedLevel == 2)
        {
            if (PlayerPrefs.GetString("Demo") != "yes")
            {
                for (int i = 0; i < vehicle.Length; i++)
                {
                    if (PlayerPrefs.GetString("vehiclePurchase" + vehicle[i].name) == "equip")
                    {
                        vehicle[i].SetActive(true);
                        pc = vehicle[i].GetComponent<PlayerController>();
                    }
                    else
                    {
                        vehicle[i].SetActive(false);
                    }
                }
            }
            if (googleAnalyticsObj != null)
            {
                googleAnalyticsObj.GetComponent<GoogleAnalyticsV3>().LogScreen("GamePlay");
            }
        }

    }
    /// <summary>
    /// Continue price multiplier: a continue costs counter * 100 coins, so the first costs 100 and
    /// the second 200. It is static, so it keeps counting across the reloads a continue makes;
    /// Start resets it to 1 only on a fresh run.
    /// </summary>
    static int counter = 1;
    // Use this for initialization
    void Start()
    {
        //""""""""""""""""""""""""""""""For Mobile Screen Always On"""""""""""""""""""""""""""""""
        Screen.sleepTimeout = -1;
        // Retries, continues and menu changes all load whole scenes, and this frees assets the
        // previous scene left behind.
        Resources.UnloadUnusedAssets();
        if (Application.loadedLevel == 1 || Application.loadedLevel == 2)
        {
            // In the main menu and gameplay, LP and GA are found at runtime, so those scenes must
            // contain a LevelProgression and a GoogleMobileAdsImplement or this throws.
            LP = FindObjectOfType<LevelProgression>().GetComponent<LevelProgression>();
            GA = FindObjectOfType<GoogleMobileAdsImplement>().GetComponent<GoogleMobileAdsImplement>();
        }

        if (!PlayerPrefs.HasKey("Levels"))
        {
            // New players start on level 1. upgradation raises this value, and it persists between
            // runs.
            PlayerPrefs.SetInt("Levels", 1);
        }


        ///=============================Main Menu==========================
        if (Application.loadedLevel == 1)
        {
            if (EarnedCoins)
            {
                EarnedCoins.text = (PlayerPrefs.GetInt("CoinsInPocket")).ToString();
            }
            GA.ShowBanner();
        }


        //================================Game Play=======================
        if (Application.loadedLevel == 2)
        {
            if (PlayerPrefs.GetString("Demo") != "yes")
            {
                LP.OnReplay();
                GA.HideBanner();
            }
            //Player Killes The car
            if (PlayerPrefs.GetInt("kill_enemy") == 0)
            {
                // GetInt returns 0 for a missing key, so these four checks only write an explicit
                // 0 and never change a count already stored.
                PlayerPrefs.SetInt("kill_enemy", 0);
            }

            // killes ACD
            if (PlayerPrefs.GetInt("kill_acd") == 0)
            {
                PlayerPrefs.SetInt("kill_acd", 0);
            }

            //killes Truck
            if (PlayerPrefs.GetInt("kill_truck") == 0)
            {
                PlayerPrefs.SetInt("kill_truck", 0);
            }

            // Player collis with Terrorists cars
            if (PlayerPrefs.GetInt("kill_tc") == 0)
            {
                PlayerPrefs.SetInt("kill_tc", 0);
            }

            hudSettings();
            // A continue reloads the scene with isTry set, and the run resumes from the values
            // saved as they changed. Score, coins, health, shield and clock therefore pick up
            // where the death left them.
            if (isTry == true)
            {
                isTry = false;
                myCoins = PlayerPrefs.GetInt("myCoins");
                Coins.text = myCoins.ToString();
                myScore = PlayerPrefs.GetInt("myScore");
                Score.text = PlayerPrefs.GetInt("myScore").ToString();
                myHealth = PlayerPrefs.GetFloat("myHealth");
                // The shield left at the death comes back from the int "shieldValue" that pickups
                // and hits save.
                shieldValue = PlayerPrefs.GetInt("shieldValue");
                shieldText.text = "+" + PlayerPrefs.GetInt("shieldValue").ToString();
                print("health save  : " + PlayerPrefs.GetFloat("myHealth"));
                healthBar.fillAmount = myHealth / 100f;
                timer = PlayerPrefs.GetFloat("myTime");
            }
            else
            {
                // A fresh run first zeroes the saved run values, then reads them back into the
                // fields and HUD and resets the continue price through counter.
                PlayerPrefs.SetInt("myCoins", 0);
                PlayerPrefs.SetInt("myScore", 0);
                PlayerPrefs.SetFloat("myHealth", 100f);
                PlayerPrefs.SetFloat("myTime", 0f);
                PlayerPrefs.SetFloat("shieldValue", 0f);
                timer = PlayerPrefs.GetFloat("myTime");
                myCoins = PlayerPrefs.GetInt("myCoins");
                Coins.text = myCoins.ToString();
                shieldText.text = "+" + PlayerPrefs.GetInt("shieldValue").ToString();
                Score.text = PlayerPrefs.GetInt("myScore").ToString();
                myHealth = PlayerPrefs.GetFloat("myHealth");
                print("health save  : " + PlayerPrefs.GetFloat("myHealth"));
                healthBar.fillAmount = myHealth / 100f;
                counter = 1;
            }
        }
        //============================End=========================

        if (TopScore)
            TopScore.text = "Top Score : " + PlayerPrefs.GetInt("TopScore").ToString();

        if (PlayerPrefs.GetInt("controlCounter") == 0)
        {
            PlayerPrefs.SetInt("controlCounter", 0);
        }

        // Pause and demoEnd set timeScale to 0, and that value outlasts a scene load, so every
        // scene that runs this Start begins unpaused.
        Time.timeScale = 1;
    }
    /// <summary>
    /// Shows a fire button only when a weapon of its kind is equipped: the gun button for LMG or
    /// HMG, the rocket button for RL or URL, and the bomb button for BP. In demo mode the buttons
    /// and the level label keep their scene state.
    /// </summary>
    void hudSettings()
    {
        if (PlayerPrefs.GetString("Demo") != "yes")
        {
            myLevel.text = PlayerPrefs.GetInt("Levels").ToString();
            if (PlayerPrefs.GetString("weaponPurchaseLMG") == "equip")
            {
                ShootGun.SetActive(true);
            }
            else if (PlayerPrefs.GetString("weaponPurchaseHMG") == "equip")
            {
                ShootGun.SetActive(true);
            }
            else
            {
                ShootGun.SetActive(false);
            }

            if (PlayerPrefs.GetString("weaponPurchaseRL") == "equip")
            {
                ShootRocket.SetActive(true);
            }
            else if (PlayerPrefs.GetString("weaponPurchaseURL") == "equip")
            {
                ShootRocket.SetActive(true);
            }
            else
            {
                ShootRocket.SetActive(false);
            }

            if (PlayerPrefs.GetString("weaponPurchaseBP") == "equip")
            {
                ShootBomb.SetActive(true);
            }
            else
            {
                ShootBomb.SetActive(false);
            }
        }
    }

    #region "Ui Controler "

    /// <summary>
    /// These five handlers pass their bool straight to the matching PlayerController method on pc.
    /// They therefore depend on Awake having found an equipped vehicle, or on pc being set in the
    /// Inspector.
    /// </summary>
    public void gun(bool g)
    {
        pc.shootGun(g);

    }

    public void rocket(bool r)
    {
        pc.shootRocket(r);
    }

    public void bomb(bool b)
    {
        pc.shootBomb(b);
    }

    public void left(bool l)
    {
        pc.Left(l);
    }

    public void right(bool r)
    {
        pc.Right(r);
    }



    #endregion "Ui Controler "
    // Update is called once per frame
    void Update()
    {
        // In gameplay, Escape freezes time and opens the pause panel. GameObject.Find sees only
        // active objects, so an open pause or failed panel blocks a second pause.
        if (Input.GetKeyDown(KeyCode.Escape) && Application.loadedLevel == 2)
        {
            if (GameObject.Find("PauseMenu") || GameObject.Find("FailedMenu"))
            {
                return;
            }
            clickSetting();
            Time.timeScale = 0;
            menues[1].SetActive(true);
            controlers.SetActive(false);
            if (PlayerPrefs.GetString("Demo") != "yes")
            {
                if (googleAnalyticsObj != null)
                {
                    googleAnalyticsObj.GetComponent<GoogleAnalyticsV3>().LogScreen("Pause Menu");
                    GA.ShowUnityAds();
                }
            }
        }
        else if (Application.loadedLevel == 1 && Input.GetKeyUp(KeyCode.Escape))
        {
            // In the main menu, Escape closes the exit prompt first, then settings; with neither
            // open it opens the exit prompt. Pressing it twice therefore asks to exit and then
            // cancels.
            if (menues[2].activeInHierarchy)
            {
                menues[2].SetActive(false);

            }
            else if (menues[1].activeInHierarchy)
            {
                menues[1].SetActive(false);
            }
            else
            {
                menues[2].SetActive(true);
                GA.ShowUnityAds();
            }
            clickSetting();
        }

        //==============================================================
        if (Application.loadedLevel == 1)
        {
            if (EarnedCoins)
            {
                EarnedCoins.text = (PlayerPrefs.GetInt("CoinsInPocket")).ToString();
            }

            // The toggles are resynced from prefs every frame. A stored 1 means muted, so a toggle
            // shows on for 0 or a missing key.
            if (PlayerPrefs.GetInt("music") == 1)
            {
                Tmusic.isOn = false;
            }
            else
            {
                Tmusic.isOn = true;
            }

            if (PlayerPrefs.GetInt("sounds") == 1)
            {
                Tsound.isOn = false;
            }
            else
            {
                Tsound.isOn = true;
            }
        }
        else if (Application.loadedLevel == 2)
        {
            // The clock stops once a game over begins. Example: timer 125.7 gives minutes 2 and
            // secs 5, shown as 2:05. The time is saved every frame so that a continue resumes from
            // the moment of death.
            if (!stopTimer)
            {
                timer += Time.deltaTime;
                int minutes = Mathf.FloorToInt(timer / 60f);
                int secs = Mathf.FloorToInt(timer - (minutes * 60));
                GameTime.text = string.Format("{0:0}:{1:00}", minutes, secs);
                PlayerPrefs.SetFloat("myTime", timer);
            }
        }
    }

    #region "Score & Coins Auto Save & Point Mathods "

    /// <summary>
    /// Fills the game over panel with the stored top score and total coins; the sticker shows only
    /// if this run set a new top score.
    /// </summary>
    void topScore()
    {
        topScoreInGame.text = (PlayerPrefs.GetInt("TopScore")).ToString();
        coinInGame.text = (PlayerPrefs.GetInt("CoinsInPocket")).ToString();
        if (isTopScore)
        {
            sticker.SetActive(true);
        }
        else
        {
            sticker.SetActive(false);
        }
    }

    /// <summary>
    /// Plays a random clip unless the sounds pref is 1. Random.Range with ints excludes the upper
    /// bound, so every index is valid, but EnemyKillSound needs at least one clip.
    /// </summary>
    public void kill_enemy()
    {
        if (PlayerPrefs.GetInt("sounds") == 1)
        {
            return;
        }
        GetComponent<AudioSource>().PlayOneShot(EnemyKillSound[UnityEngine.Random.Range(0, EnemyKillSound.Length)]);

    }

    public void kill_ACD()
    {
    }

    public void kill_TCD()
    {
    }

    public void kill_Truck()
    {
    }

    /// <summary>
    /// Adds to the run totals and saves them at once. Outside demo mode, the top score rises as
    /// soon as the run passes it, and upgradation may raise the level. In scene 3, reaching 2500
    /// starts demoEnd.
    /// </summary>
    public void Points(int score, int coins)
    {
        myScore += score;
        PlayerPrefs.SetInt("myScore", myScore);
        Score.text = (myScore).ToString();
        if (PlayerPrefs.GetString("Demo") != "yes")
        {
            if (PlayerPrefs.GetInt("TopScore") < PlayerPrefs.GetInt("myScore"))
            {
                PlayerPrefs.SetInt("TopScore", PlayerPrefs.GetInt("myScore"));
                isTopScore = true;
            }
            upgradation();
        }


        myCoins += coins;
        Coins.text = (myCoins).ToString();
        PlayerPrefs.SetInt("myCoins", myCoins);
        if (PlayerPrefs.GetString("Demo") != "yes")
        {
            // Only the coins from this call are added, so gaining 10 and then 10 more adds 20.
            PlayerPrefs.SetInt("CoinsInPocket", PlayerPrefs.GetInt("CoinsInPocket") + coins);
        }
        if (Application.loadedLevel == 3)
        {
            if (myScore >= 2500)
            {
                StartCoroutine(demoEnd());
            }
        }
    }
    /// <summary>
    /// Hides the controls and shows the next popup, then freezes time after one second.
    /// WaitForSeconds counts scaled time, so the wait can finish only because timeScale is still 1
    /// at this point.
    /// </summary>
    IEnumerator demoEnd()
    {
        controlers.SetActive(false);
        popUpNext.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        Time.timeScale = 0;
    }
    /// <summary>
    /// Pickup variant: it adds coins only, with no score, and plays the pickup sound unless the
    /// sounds pref is 1.
    /// </summary>
    public void Points(int coins)
    {
        myCoins += coins;
        Coins.text = (myCoins).ToString();
        PlayerPrefs.SetInt("myCoins", myCoins);
        if (PlayerPrefs.GetString("Demo") != "yes")
        {
            PlayerPrefs.SetInt("CoinsInPocket", PlayerPrefs.GetInt("CoinsInPocket") + coins);
        }
        if (PlayerPrefs.GetInt("sounds") == 1)
        {
            return;
        }
        GetComponent<AudioSource>().PlayOneShot(boxPickup);
    }

    /// <summary>
    /// Replaces the shield value instead of adding to it, so a pickup of 50 while 10 remain leaves
    /// 50. It also turns on the "shield" flag that makes healthCalculate drain the shield instead
    /// of health.
    /// </summary>
    public void Points(string msg, int shield)
    {
        shieldValue = shield;
        PlayerPrefs.SetInt("shieldValue", shield);
        print("shiled" + shield);
        shieldText.text = "+" + Mathf.FloorToInt(shieldValue).ToString();
        PlayerPrefs.SetString("shield", "yes");
        if (PlayerPrefs.GetInt("sounds") == 1)
        {
            return;
        }
        GetComponent<AudioSource>().PlayOneShot(boxPickup);
    }

    /// <summary>
    /// Raises the level by at most one per call, because the else-if chain stops at the first
    /// match. The score needed depends on the current level: 2000 from level 1, 12000 from 2, 28000
    /// from 3, 43000 from 4 and 56000 from 5; from level 6 on nothing changes. Example: a jump from
    /// 1900 to 13000 reaches level 2 in this call and level 3 on the next Points call.
    /// </summary>
    void upgradation()
    {
        if (PlayerPrefs.GetInt("Levels") == 1)
        {

            if (myScore >= 2000)
            {
                PlayerPrefs.SetInt("Levels", PlayerPrefs.GetInt("Levels") + 1);
                myLevel.text = PlayerPrefs.GetInt("Levels").ToString();
                LP.LevelDesigning();
                LP.CoinsSpawning();

            }
        }
        else if (PlayerPrefs.GetInt("Levels") == 2)
        {
            if (myScore >= 12000)
            {
                PlayerPrefs.SetInt("Levels", PlayerPrefs.GetInt("Levels") + 1);
                myLevel.text = PlayerPrefs.GetInt("Levels").ToString();
                LP.LevelDesigning();
                LP.CoinsSpawning();
            }
        }
        else if (PlayerPrefs.GetInt("Levels") == 3)
        {
            if (myScore >= 28000)
            {
                PlayerPrefs.SetInt("Levels", PlayerPrefs.GetInt("Levels") + 1);
                myLevel.text = PlayerPrefs.GetInt("Levels").ToString();
                LP.LevelDesigning();
                LP.CoinsSpawning();
            }
        }
        else if (PlayerPrefs.GetInt("Levels") == 4)
        {
            if (myScore >= 43000)
            {
                PlayerPrefs.SetInt("Levels", PlayerPrefs.GetInt("Levels") + 1);
                myLevel.text = PlayerPrefs.GetInt("Levels").ToString();
                LP.LevelDesigning();
                LP.CoinsSpawning();
            }
        }
        else if (PlayerPrefs.GetInt("Levels") == 5)
        {
            if (myScore >= 56000)
            {
                PlayerPrefs.SetInt("Levels", PlayerPrefs.GetInt("Levels") + 1);
                myLevel.text = PlayerPrefs.GetInt("Levels").ToString();
                LP.LevelDesigning();
                LP.CoinsSpawning();
            }
        }
    }
    #endregion "Score & Coins Auto Save & Point Mathods "

    /// <summary>
    /// Entry point for deaths reported from outside; repeated calls return at once through the
    /// guard in PlayerDeadOff.
    /// </summary>
    public void PlayerDead()
    {
        StartCoroutine(PlayerDeadOff());
    }

    public IEnumerator PlayerDeadOff()
    {
        // The game over runs once a run: a later hit or crash finds stopTimer set.
        if (stopTimer) yield break;
        // Controls are hidden before the two second wait, so input stops at the moment of death.
        controlers.SetActive(false);

        stopTimer = true;
        yield return new WaitForSeconds(2.0f);

        if (PlayerPrefs.GetString("Demo") != "yes")
        {
            topScore();
            if (googleAnalyticsObj != null)
            {
                googleAnalyticsObj.GetComponent<GoogleAnalyticsV3>().LogScreen("Game Over");
            }
        }


        menues[2].SetActive(true);
        if (PlayerPrefs.GetString("Demo") != "yes")
        {
            // A continue is offered only when the run's coins strictly exceed the price. With
            // counter 1, exactly 100 coins shows no offer, while 101 does.
            if (myCoins > counter * 100)
            {
                menues[4].SetActive(true);
                spendCoins.text = (counter * 100).ToString();
            }
            else
            {
                isTry = false;
            }
            print("myCoins : " + myCoins + "  CounterValue : " + counter * 5 + " Try : " + isTry);
        }
    }

    /// <summary>
    /// While the shield flag is on, every hit goes to shieldValue and health is untouched. The flag
    /// turns off only on the hit that finds the shield at 0 or below, and that hit is absorbed too.
    /// Example: with shield 5 and hits of 8 then 4, the first hit leaves -3, the second clears the
    /// flag, and the next hit reaches health.
    /// </summary>
    public void healthCalculate(float dmg)
    {
        if (PlayerPrefs.GetString("shield") == "yes")
        {
            if (shieldValue <= 0)
            {
                shieldText.text = "+" + "0";
                PlayerPrefs.SetString("shield", "no");
            }
            else
            {
                shieldValue -= dmg;
                shieldText.text = "+" + shieldValue.ToString("00.0");
                // Saved floored as an int, which Start reads back on a continue; 12.5 is stored as
                // 12.
                PlayerPrefs.SetInt("shieldValue", Mathf.FloorToInt(shieldValue));
            }
            return;
        }
        // Death is checked before damage is subtracted, so the player dies on the first hit after
        // health drops to 0 or below. A later hit finds the game over already running.
        if (myHealth <= 0)
        {
            Health.text = "00";
            StartCoroutine(PlayerDeadOff());
        }
        else
        {
            myHealth -= dmg;
            healthBar.fillAmount = myHealth / 100f;
            Health.text = (myHealth).ToString("00.0");
            PlayerPrefs.SetFloat("myHealth", myHealth);
        }
    }

    /// <summary>
    /// Sets the main menu coin stock to 9000, switches the "Demo" pref to "no" so that later
    /// launches load scene 1, and loads the main menu.
    /// </summary>
    public void startDemo()
    {
        loading.SetActive(true);
        PlayerPrefs.SetInt("CoinsInPocket", 9000);
        PlayerPrefs.SetString("Demo", "no");
        Application.LoadLevel(1);
    }

    #region "Campaign Pause & Home,Gameover & Buttons.."
    /// <summary>
    /// Dispatches HUD and panel buttons by name, judging which panel is open from the active
    /// objects GameObject.Find can see. The panel checks run one after another, so a name is
    /// handled by every open panel that has a branch for it.
    /// </summary>
    public void Buttons(string name)
    {
        clickSetting();
        if (GameObject.Find("Hud"))
        {

            if (name == "pause")
            {
                if (GameObject.Find("PauseMenu") || GameObject.Find("FailedMenu")|| GameObject.Find("Demo"))
                {
                    return;
                }
                Time.timeScale = 0;
                menues[1].SetActive(true);
                controlers.SetActive(false);
                if (PlayerPrefs.GetString("Demo") != "yes")
                {
                    HZvideoAndHzInter();
                    if (googleAnalyticsObj != null)
                    {
                        googleAnalyticsObj.GetComponent<GoogleAnalyticsV3>().LogScreen("Pause Menu");
                    }
                }
            }
        }

        if (GameObject.Find("PauseMenu"))
        {
            if (name == "resume")
            {
                Time.timeScale = 1;
                menues[1].SetActive(false);
                controlers.SetActive(true);
            }
            else if (name == "retry")
            {
                loading.SetActive(true);
                if (PlayerPrefs.GetString("Demo") != "yes")
                    GA.ShowInterstitial();
                // Retry reloads the scene without setting isTry, so Start begins a fresh run.
                Application.LoadLevel(Application.loadedLevel);
            }
            else if (name == "home")
            {
                loading.SetActive(true);
                if (PlayerPrefs.GetString("Demo") != "yes")
                    GA.ShowInterstitial();
                Application.LoadLevel("MainMenu");
            }
            else if (name == "quit")
            {
                loading.SetActive(true);
                Application.Quit();
            }
        }

        if (GameObject.Find("FailedMenu"))
        {
            if (name == "retry")
            {
                loading.SetActive(true);
                if (PlayerPrefs.GetString("Demo") != "yes")
                    GA.ShowInterstitial();
                Application.LoadLevel(Application.loadedLevel);

            }
            else if (name == "home")
            {
                loading.SetActive(true);

                if (PlayerPrefs.GetString("Demo") != "yes")
                    GA.ShowInterstitial();
                Application.LoadLevel("MainMenu");
            }
            else if (name == "quit")
            {
                loading.SetActive(true);
                Application.Quit();
            }
        }

        if (GameObject.Find("Continue"))
        {
            if (name == "continue")
            {
                // The run's coins and CoinsInPocket drop by counter * 100, the price shown.
                // counter is then increased, so the next continue costs more.
                myCoins -= counter * 100;
                Coins.text = (myCoins).ToString();
                // Start reads this after the reload below and restores the saved run instead of
                // resetting it.
                isTry = true;
                PlayerPrefs.SetInt("myCoins", myCoins);
                PlayerPrefs.SetInt("CoinsInPocket", PlayerPrefs.GetInt("CoinsInPocket") - (counter * 100));
                counter++;
                menues[4].SetActive(false);
                menues[2].SetActive(false);
                if (PlayerPrefs.GetString("Demo") != "yes")
                    GA.ShowInterstitial();
                Application.LoadLevel(Application.loadedLevel);
            }
        }

    }
    #endregion "Campaign Pause & Home Buttons.."

    //Main Menu All Musics And Checkboxes..
    #region "Main Menu Muisc Setting Checks.."
    void musicSetting()
    {
        // Only 1 mutes and only 0 unmutes; any other stored value leaves the music source as it
        // is.
        if (PlayerPrefs.GetInt("music") == 1)
        {
            musics.mute = true;
        }
        else if (PlayerPrefs.GetInt("music") == 0)
        {
            musics.mute = false;
        }
    }

    /// <summary>
    /// Click sound used by the button handlers, skipped when the sounds pref is 1.
    /// </summary>
    public void clickSetting()
    {
        if (PlayerPrefs.GetInt("sounds") == 1)
        {
            return;
        }
        GetComponent<AudioSource>().PlayOneShot(click);
    }
    public AudioClip click, boxPickup;
    public AudioClip[] EnemyKillSound;
    public AudioSource musics;
    #endregion "Main Menu Muisc Setting Checks.."

    //Main Menu Controlers & Settings..
    #region "Main Menu Stuffs.."
    //All Main Menu Buttons...
    public void controls(string name)
    {
        // Stores the chosen control scheme as a string and closes panel 2.
        PlayerPrefs.SetString("controls", name);
        menues[2].SetActive(false);
    }

    /// <summary>
    /// Main menu dispatcher. Sound and music flip their pref between 0 and 1; the music choice is
    /// applied at once through musicSetting, while the sounds pref is read each time a sound would
    /// play.
    /// </summary>
    public void ButtonActions(string name)
    {
        clickSetting();
        if (name == "store")
        {
            menues[1].SetActive(false);
            // SendMessage calls enableShop by name on the shop object's components; "back" sends
            // an empty name.
            shopingsystems.SendMessage("enableShop", "WeaponSystem");
            menues[0].SetActive(false);
            if (googleAnalyticsObj != null)
            {
                googleAnalyticsObj.GetComponent<GoogleAnalyticsV3>().LogScreen("Store");
            }
        }
        else if (name == "settings")
        {
            menues[1].SetActive(true);
        }
        else if (name == "exit")
        {
            print("exit btn");
            GA.ShowHeyzApp();
            menues[2].SetActive(true);
        }
        else if (name == "Rewaredvideo")
        {
            print("Rewaredvideo btn");
           UnityAndHzAds();
        }
        else if (name == "rate")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + "YOUR_APP_ID");
        }
        else if (name == "more")
        {
            Application.OpenURL("https://play.google.com/store/apps/dev?id=" + "YOUR_DEVELOPER_ID");
        }
        else if (name == "share")
        {
        }
        else if (name == "back")
        {
            shopingsystems.SendMessage("enableShop", string.Empty);
            menues[0].SetActive(true);
        }
        else if (name == "yes")
        {
            Application.Quit();
        }
        else if (name == "no")
        {
            menues[2].SetActive(false);
        }
        else if (name == "demo")
        {
            PlayerController.isSarted = true;
            demo.SetActive(false);

        }
        else if (name == "setoff")
        {
            menues[1].SetActive(false);
        }
        else if (name == "sound")
        {
            if (PlayerPrefs.GetInt("sounds") == 0)
            {
                PlayerPrefs.SetInt("sounds", 1);
            }
            else
            {
                PlayerPrefs.SetInt("sounds", 0);
            }
        }
        else if (name == "music")
        {
            if (PlayerPrefs.GetInt("music") == 0)
            {
                PlayerPrefs.SetInt("music", 1);
            }
            else
            {
                PlayerPrefs.SetInt("music", 0);
            }
            musicSetting();
        }
    }

    /// <summary>
    /// Remembers which animation played last, so each dropDown call alternates; the first call
    /// plays hideMenu.
    /// </summary>
    bool down;
    public void dropDown(Animator anim)
    {
        if (down == false)
        {
            down = true;


            anim.Play("hideMenu");
        }
        else
        {
            down = false;


            anim.Play("dropmenu");
        }
    }

    public void shops(string name)
    {
        if (name != null)
        {
            menues[0].SetActive(false);
            shopingsystems.GetComponent<PuchasingInGame>().enableShop(name);
        }
    }
    int randId,randIdHz;

    public void UnityAndHzAds()
    {
        // Random.Range(0, 2) with ints returns 0 or 1, so each rewarded ad source is chosen about
        // half the time.
        randId = UnityEngine.Random.Range(0, 2);
        if (randId == 0)
        {
            print("Rewaredvideo btn unity");
            GA.showUnityAdRewarded();

        }
        else
        {
            print("Rewaredvideo btn HZ");
            GA.IncentivizedHeyApp();
            
        }
    }

    public void HZvideoAndHzInter()
    {
        // The same even split between the two ad calls used on pause.
        randIdHz = UnityEngine.Random.Range(0, 2);
        if (randIdHz == 0)
        {
            print(" hz Inter");
            GA.ShowHeyzApp();

        }
        else
        {
            print("video HZ");
            GA.showHzVideoAds();
            
        }
    }
    #endregion "Main Menu Stuffs.."
}
