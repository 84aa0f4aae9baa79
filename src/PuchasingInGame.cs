/*
 * Runs the in-game shop for weapons, vehicles and environments and keeps all of its state in
 * PlayerPrefs. The coin balance sits under "CoinsInPocket", and each item has one string keyed by
 * a prefix plus its button's object name. Start seeds missing item keys with "locked". The buy
 * methods compare the price on the button's child Text with the balance, subtract it and write
 * "unlocked", and FixedUpdate hides buttons whose item is unlocked or equipped in the selected
 * slot. enableShop and disableShop switch which panel is shown, and PlayerController reads the
 * weapon keys when it looks for "equip".
 */
using UnityEngine;
using UnityEngine.UI;


public class PuchasingInGame : MonoBehaviour {

    /// <summary>
    /// enableShop replaces it with the SwipeControl found under the shop just opened.
    /// </summary>
    public SwipeControl swiper;

    public Text Coins;

    public GameObject[] shops;


    public GameObject MainMenu;


    


      // Weapons

    [Header("\t\tWeapon Shop")]
    public GameObject WeaponShop;
    /// <summary>
    /// Index in Weapons of the selected slot; a button whose key is "equip" is hidden only at this
    /// index.
    /// </summary>
    public int weaponValue;
    /// <summary>
    /// Button object names must match the key suffix, e.g. a button named LMG maps to
    /// "weaponPurchaseLMG".
    /// </summary>
    public Button[] Weapons;

    //Vehicle

    [Header("\t\tVehicle Shop")]
    public int vehicleValue;
    public GameObject VehicleShop;
    public Button[] Vehicle;


    // ENVIRONMENT

    [Header("\t\tEnvironment Shop")]
    public GameObject EnvironmentShop;
    public int environmentValue;
    public Button[] ENVIRONMENTS;

    // coins

    [Header("\t\t coins Shop")]
    public GameObject CoinsShop;
    public int coinValue;
    public Button[] COINSPACKS;


    /// <summary>
    /// Last button found by name in buyWeapons(string); kept between calls.
    /// </summary>
    private GameObject temp ;
    private GameObject tempVehicle;
    private GameObject tempENVIRONMENT;

    void Awake()
    {
     
    }


    // Use this for initialization
    void Start () {
        // Shows the saved balance; a missing key reads as 0.
        Coins.text      =  PlayerPrefs.GetInt("CoinsInPocket").ToString();

       

        // HasKey checks keep any saved state; only keys never written get "locked".
        if (!PlayerPrefs.HasKey("weaponPurchaseLMG"))
        {
            PlayerPrefs.SetString("weaponPurchaseLMG", "locked");
        }
        if (!PlayerPrefs.HasKey("weaponPurchaseHMG"))
        {
            PlayerPrefs.SetString("weaponPurchaseHMG","locked");
        }
        if (!PlayerPrefs.HasKey("weaponPurchaseURL"))
        {
            PlayerPrefs.SetString("weaponPurchaseURL", "locked");
        }
        if (!PlayerPrefs.HasKey("weaponPurchaseRL"))
        {
            PlayerPrefs.SetString("weaponPurchaseRL", "locked");
        }
        if (!PlayerPrefs.HasKey("weaponPurchaseBP"))
        {
            PlayerPrefs.SetString("weaponPurchaseBP", "locked");
        }


        

        if (!PlayerPrefs.HasKey("vehiclePurchaseJEEP"))
        {
            PlayerPrefs.SetString("vehiclePurchaseJEEP", "locked");
        }
        if (!PlayerPrefs.HasKey("vehiclePurchaseAPV"))
        {
            PlayerPrefs.SetString("vehiclePurchaseAPV", "locked");
        }
        if (!PlayerPrefs.HasKey("vehiclePurchaseTANK"))
        {
            PlayerPrefs.SetString("vehiclePurchaseTANK", "locked");
        }


        if (!PlayerPrefs.HasKey("ENVIRONMENTSPurchaseDESERT"))
        {
            PlayerPrefs.SetString("ENVIRONMENTSPurchaseDESERT", "locked");
        }
        if (!PlayerPrefs.HasKey("ENVIRONMENTSPurchaseJUNGLE"))
        {
            PlayerPrefs.SetString("ENVIRONMENTSPurchaseJUNGLE", "locked");
        }
        if (!PlayerPrefs.HasKey("ENVIRONMENTSPurchaseCITY"))
        {
            PlayerPrefs.SetString("ENVIRONMENTSPurchaseCITY", "locked");
        }

        if (!PlayerPrefs.HasKey("Tutorial"))
        {
            PlayerPrefs.SetString("Tutorial", "No");
        }
    }

   

    /// <summary>
    /// Runs every physics step and only hides buttons, never shows them again. With vehicleValue 1,
    /// button 1 is hidden if its key is "equip", while an "equip" button at another index stays
    /// visible; "unlocked" hides a button at any index.
    /// </summary>
    void FixedUpdate()
    {

        // vehicle button checks
        for (int i = 0; i < Vehicle.Length; i++)
        {
            // will disable Vehicle button
            if ((vehicleValue == i && PlayerPrefs.GetString("vehiclePurchase" + Vehicle[i].name) == "equip") ||
                PlayerPrefs.GetString("vehiclePurchase" + Vehicle[i].name) == "unlocked")
            {
                Vehicle[i].gameObject.SetActive(false);
            }
        }

        // weapon button checks
        for (int i = 0; i < Weapons.Length; i++)
        {
            // will disable Weapon button
            if (( weaponValue == i && PlayerPrefs.GetString("weaponPurchase" + Weapons[i].name) == "equip") ||
                PlayerPrefs.GetString("weaponPurchase" + Weapons[i].name ) == "unlocked")
            {
                Weapons[i].gameObject.SetActive(false);
            }
        }

        // environment button checks
        for (int i = 0; i < ENVIRONMENTS.Length; i++)
        {
            // will disable Environment button
            if ((environmentValue == i && PlayerPrefs.GetString("ENVIRONMENTSPurchase" + ENVIRONMENTS[i].name) == "equip") ||
                PlayerPrefs.GetString("ENVIRONMENTSPurchase" + ENVIRONMENTS[i].name) == "unlocked")
            {
                ENVIRONMENTS[i].gameObject.SetActive(false);
            }
        }
    }





    /// <summary>
    /// Opens the panel whose object name matches and closes all the others; swiper ends up taken
    /// from the last match.
    /// </summary>
    public void enableShop(string name)
    {
        foreach (var shop  in shops)
        {
            if (shop.name == name)
            {
                shop.SetActive(true);
                swiper = shop.GetComponentInChildren<SwipeControl>();
            }
            else
            {
                shop.SetActive(false);
            }
           
        }
    }

    public void disableShop()
    {
        foreach (var shop in shops)
        {
     
                shop.SetActive(false);
    
        }
        MainMenu.SetActive(true);
    }



    // weapon buy
    public void buyWeapons(GameObject  type)
    {
        // Until "Totorail" reads "Yes", only the LMG button can buy.
        if (PlayerPrefs.GetString("Totorail") != "Yes" &&
            type.name != "LMG" )
        {
            return;
        }

        // The price is parsed from the button's child Text, so the label must be a plain integer
        // or int.Parse throws. E.g. 500 coins and a label of 300 leave 200, mark the weapon
        // unlocked and hide the button; an equal balance is enough.
        if (PlayerPrefs.GetInt("CoinsInPocket") >= 
             int.Parse(type.GetComponentInChildren<Text>().text))
        {

            SubtractCoins(int.Parse(type.GetComponentInChildren<Text>().text));
            PlayerPrefs.SetString("weaponPurchase" + type.name , "unlocked");
            type.SetActive(false);
        }
        else
        {
        }
    } 
    
    /// <summary>
    /// Finds the button by name with no tutorial gate and does not hide it; FixedUpdate hides it
    /// once the key reads "unlocked". If no name matches, temp keeps what an earlier call stored.
    /// </summary>
    public void buyWeapons(string pName)
    {
        for (int i = 0; i < Weapons.Length; i++)
        {
            if (Weapons[i].gameObject.name ==  pName)
            {
                temp = Weapons[i].gameObject ;
            }
         }
        if (PlayerPrefs.GetInt("CoinsInPocket") >=
          int.Parse(temp.GetComponentInChildren<Text>().text))
        {

            SubtractCoins(int.Parse(temp.GetComponentInChildren<Text>().text));
            PlayerPrefs.SetString("weaponPurchase" + temp.name, "unlocked");
        }
        else
        {

        }
    }


    // COINS ADD

    public void AddCoins(int cPack)
    {
        // Adds cPack to the saved balance and refreshes the label; a negative cPack lowers it.
        PlayerPrefs.SetInt("CoinsInPocket", PlayerPrefs.GetInt("CoinsInPocket") + cPack);
        Coins.text = PlayerPrefs.GetInt("CoinsInPocket").ToString();

    }
    public void SubtractCoins(int c)
    {

        // Does not check the balance itself. The buy methods compare before calling, so through
        // them the balance stays at zero or above.
        PlayerPrefs.SetInt("CoinsInPocket", PlayerPrefs.GetInt("CoinsInPocket") - c);
        Coins.text = PlayerPrefs.GetInt("CoinsInPocket").ToString();

    }

    // vehicle


    // vehicle buy
    public void buyVehicle(GameObject type)
    {
        // Same gate as the weapon buy, with JEEP the only vehicle open before the tutorial key
        // reads "Yes".
        if (PlayerPrefs.GetString("Totorail") != "Yes" &&
            type.name != "JEEP")
        {
            return;
        }

        if (PlayerPrefs.GetInt("CoinsInPocket") >=
             int.Parse(type.GetComponentInChildren<Text>().text))
        {

            SubtractCoins(int.Parse(type.GetComponentInChildren<Text>().text));

            PlayerPrefs.SetString("vehiclePurchase" + type.name, "unlocked");
            type.SetActive(false);
        }
        else
        {
        }
    }

    /// <summary>
    /// Same lookup as buyWeapons(string); tempVehicle keeps its earlier value when no name matches.
    /// </summary>
    public void buyVehicle(string pName)
    {
        for (int i = 0; i < Vehicle.Length; i++)
        {
            if (Vehicle[i].gameObject.name == pName)
            {
                tempVehicle = Vehicle[i].gameObject;
            }
        }
        if (PlayerPrefs.GetInt("CoinsInPocket") >=
          int.Parse(tempVehicle.GetComponentInChildren<Text>().text))
        {

            SubtractCoins(int.Parse(tempVehicle.GetComponentInChildren<Text>().text));

            PlayerPrefs.SetString("vehiclePurchase" + tempVehicle.name, "unlocked");
        }
        else
        {

        }
    }




    // environment buy
    public void buyENVIRONMENT(GameObject type)
    {
        // DESERT is the only environment open before the tutorial key reads "Yes".
        if (PlayerPrefs.GetString("Totorail") != "Yes" &&
            type.name != "DESERT")
        {
            return;
        }

        if (PlayerPrefs.GetInt("CoinsInPocket") >=
             int.Parse(type.GetComponentInChildren<Text>().text))
        {

            SubtractCoins(int.Parse(type.GetComponentInChildren<Text>().text));

            PlayerPrefs.SetString("ENVIRONMENTSPurchase" + type.name, "unlocked");
            type.SetActive(false);
        }
        else
        {
        }
    }
    /// <summary>
    /// Same lookup and purchase as the other string overloads, against ENVIRONMENTS.
    /// </summary>
    public void buyENVIRONMENT(string pName)
    {
        for (int i = 0; i < ENVIRONMENTS.Length; i++)
        {
            if (ENVIRONMENTS[i].gameObject.name == pName)
            {
                tempENVIRONMENT = ENVIRONMENTS[i].gameObject;
            }
        }
        if (PlayerPrefs.GetInt("CoinsInPocket") >=
          int.Parse(tempENVIRONMENT.GetComponentInChildren<Text>().text))
        {

            SubtractCoins(int.Parse(tempENVIRONMENT.GetComponentInChildren<Text>().text));

            PlayerPrefs.SetString("ENVIRONMENTSPurchase" + tempENVIRONMENT.name, "unlocked");
        }
        else
        {

        }
    }

    }
