/*
 * Lays out a horizontal carousel of items driven by a SwipeControl and keeps the store state in
 * step with the selection. Start sizes the swipe range to the obj array and tells the
 * PuchasingInGame component which index is picked. Every frame, Update places and scales each item
 * from the control's smoothed value, toggles the matching UI panel and the Equip/Equiped buttons
 * from PlayerPrefs, and pushes the selected index to the purchase component again. This
 * GameObject's name decides which purchase field is written and whether equip state is shown. play
 * and Equiping are public entry points that read and write the same PlayerPrefs keys, each built
 * from this object's name plus a UI item's name.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;


public class Example3D : MonoBehaviour
{
	public SwipeControl swipeCtrl;
	/// <summary>
	/// Carousel items, one per swipe step. Their count sets the swipe range, and there must be at
	/// least two, because Start divides by Length - 1.
	/// </summary>
	public GameObject[] obj;
	/// <summary>
	/// Panels indexed like obj. Only the one at swipeCtrl.currentValue is active, and each panel's
	/// name forms part of its PlayerPrefs key.
	/// </summary>
	public GameObject[] UI;
	public PuchasingInGame purchase;
	public GameObject loading;
	public GameObject Coins;
	public GameObject Equip;
	public GameObject Equiped;

	/// <summary>
	/// Set in Start to minXPos - maxXPos. Update multiplies it by swipeSmoothFactor to get the gap
	/// between neighbouring items.
	/// </summary>
	public float xDist;
	public float xDistFactor;
	public float rememberYPos;
	float posX;
	float posY;
	float scale;
	float scaleY;
	float scaleZ;
	//current selected item position
	public float Vpos;
	//defaults size
	public float StartSize;
	//end size of item
	public float EndSize;
	//default size for start item position
	public float StartValueSize ;
	//default y of vehicle, weapon & env position
	public float MinPosY;
	
	//max size y position at current selected position vehicle,weapon & env
	public float MaxPosY;
	
	//limit to change (x)position
	public float minXPos;//start position of x, set in Start
	
	public float maxXPos = 115;//end position of x
	
	
	
	// directional offset factor
	public float swipeSmoothFactor = 1f;
	
void Start ()
	{
		// Items rest at mid-screen height. The integer division drops the half pixel on odd
		// heights.
		Vpos = Screen.height/2;
		
		minXPos =Screen.width /2;//start position of x
	// A PuchasingInGame must exist in the scene, or the GetComponent call on the null result
	// throws.
	purchase = FindObjectOfType<PuchasingInGame>().GetComponent<PuchasingInGame>();
	
	xDist = minXPos - maxXPos;//x range distance
	xDistFactor = 1f / xDist;//determine of x factor

		if (swipeCtrl == null) {
			swipeCtrl = GetComponent<SwipeControl> ();
		}

		// The GameObject's name selects which purchase field tracks this carousel, and other names
		// write none. Update repeats the same branch every frame.
		if(this.gameObject.name == "vehiclePurchase"){
			purchase.vehicleValue=swipeCtrl.currentValue;
		
		}
		else if (this.gameObject.name =="weaponPurchase"){
			purchase.weaponValue = swipeCtrl.currentValue;
		}
		else if (this.gameObject.name =="ENVIRONMENTSPurchase"){
			purchase.environmentValue = swipeCtrl.currentValue;
		}
		else if (this.gameObject.name =="coinPurchase"){
			purchase.coinValue = swipeCtrl.currentValue;
		}
		// skipAutoSetup is set before the explicit Setup call below, which comes only after
		// maxValue and partWidth are filled in.
		swipeCtrl.skipAutoSetup = true;
		swipeCtrl.SetMouseRect (new Rect (0,0,Screen.width,Screen.height));
		
		//set the max value for swipe control
		swipeCtrl.maxValue = obj.Length - 1;

		//helps SwipeControl to set it's range
		swipeCtrl.partWidth = Screen.width / swipeCtrl.maxValue;

		swipeCtrl.Setup ();

		// how smooth will be object position transitions
		swipeSmoothFactor = 1f / swipeCtrl.maxValue;

		//store the initial y position
		rememberYPos = obj [0].transform.position.y; 
		
	}
	void Update ()
	{
		//Apply the position and size for all elementes of array
		for (int i = 0; i < obj.Length; i++) {
			
			// Each item sits xDist*swipeSmoothFactor pixels after the previous one, and the strip
			// shifts by the same step per unit of smoothValue, so the item whose index equals
			// smoothValue lands on minXPos. Example: width 800 and four items give minXPos 400,
			// xDist 285, factor 1/3 and a step of 95. With smoothValue 1, item 1 is at 400 and
			// item 2 at 495.
			posX = (minXPos + i*(xDist*swipeSmoothFactor))-swipeCtrl.smoothValue*swipeSmoothFactor*(xDist);

			//If the defaults within range, position calculate by the following the formula
			posY = (Vpos - Mathf.Clamp(Mathf.Abs(i - swipeCtrl.smoothValue),MinPosY,MaxPosY));
		
			// Height and scale both fall with the item's distance from the smoothed selection,
			// with the drop bounded by MinPosY..MaxPosY and StartSize..EndSize. Example: with
			// StartValueSize 1, StartSize 0 and EndSize 0.5, a distance of 2 gives scale 0.5 and a
			// distance of 0.3 gives 0.7.
			scale = StartValueSize - Mathf.Clamp(Mathf.Abs(i - swipeCtrl.smoothValue),StartSize,EndSize);
		//apply value
			obj[i].transform.position = new Vector3( posX, posY, obj[i].transform.position.z);
			// The z scale is fixed at 0.1, so only x and y follow the computed size.
			obj[i].transform.localScale = new Vector3(scale, scale ,0.1f);
			
			
		}// display select ui
	
		// The coin and "Others" carousels only switch panels. Every other name also shows equip
		// state.
		if(this.gameObject.name =="Others" || this.gameObject.name =="coinPurchase"){
			for(int i = 0; i < UI.Length;i++){
				
				if(i == swipeCtrl.currentValue){
					
					UI[i].SetActive(true);

				}
				else{
					UI[i].SetActive(false);
				}
			}
		}else{
			for(int i = 0; i < UI.Length;i++){
					if(i == swipeCtrl.currentValue){
						UI[i].SetActive(true);
						// A value of "unlocked" shows the Equip button, "equip" shows Equiped, and
						// any other value, including a missing key, hides both.
						if(PlayerPrefs.GetString(this.gameObject.name+UI[i].name) == "unlocked") 
							{
								Equip.SetActive(true);
								Equiped.SetActive(false);
									
								
							}else if (PlayerPrefs.GetString(this.gameObject.name+UI[i].name) == "equip"){
										Equiped.SetActive(true);
										
										Equip.SetActive(false);
										
								}else{
									Equiped.SetActive(false);
								
									Equip.SetActive(false);
								}
							
					}
					else{
		
					UI[i].SetActive(false);
				}
		

		
		
		}
			
		}
		// Pushes the live selection to the purchase component every frame, matching the assignment
		// made in Start.
		if(this.gameObject.name == "vehiclePurchase"){
			purchase.vehicleValue=swipeCtrl.currentValue;
		
		}
		else if (this.gameObject.name =="weaponPurchase"){
			purchase.weaponValue = swipeCtrl.currentValue;
		}
		else if (this.gameObject.name =="ENVIRONMENTSPurchase"){
			purchase.environmentValue = swipeCtrl.currentValue;
		}
		else if (this.gameObject.name =="coinPurchase"){
			purchase.coinValue = swipeCtrl.currentValue;
		}
	}

	/// <summary>
	/// Acts only in scene index 1; in any other scene this method does nothing.
	/// </summary>
	public void play(){
		if(Application.loadedLevel == 1){
			// When Demo is not "yes", the first carousel item requires the JEEP vehicle, the LMG
			// weapon and the DESERT environment to be equipped, checked in that order. The first
			// one missing opens its shop through a "shops" message to the GameController-tagged
			// object. Once Totorail reads "Yes", all three checks are passed over.
			if(PlayerPrefs.GetString("Demo") != "yes"){
			if(swipeCtrl.currentValue == 0){
				if(PlayerPrefs.GetString("vehiclePurchaseJEEP")!= "equip" && PlayerPrefs.GetString("Totorail") != "Yes"){
					Debug.Log("please! unlock & equip Vehicle from the store" + obj[swipeCtrl.currentValue].gameObject.name);
					GameObject.FindWithTag("GameController").SendMessage("shops", "VehicleSystem");
					return;
				}
				else if(PlayerPrefs.GetString("weaponPurchaseLMG")!= "equip"&& PlayerPrefs.GetString("Totorail") != "Yes")
				{
					GameObject.FindWithTag("GameController").SendMessage("shops", "WeaponSystem");
					Debug.Log("please! unlock & equip Weapons from the store");
					return;
				}
				else if(PlayerPrefs.GetString("ENVIRONMENTSPurchaseDESERT")!= "equip"&& PlayerPrefs.GetString("Totorail") != "Yes")
				{
					Debug.Log("please! unlock & equip ENVIRONMENTS from the store");
                    GameObject.FindWithTag("GameController").SendMessage("shops", "EnvironmentSystem");
					return;
				}
				
				
				else{
					
					// Recorded before leaving, so later starts from item 0 skip the three equip
					// checks.
					PlayerPrefs.SetString("Totorail", "Yes");
					loading.SetActive(true);
					Coins.SetActive(false);

					// The banner is hidden and a Unity ad shown before scene 2 loads. A
					// GoogleMobileAdsImplement must exist, or this line throws.
					GoogleMobileAdsImplement adsImplement = FindObjectOfType<GoogleMobileAdsImplement>().GetComponent<GoogleMobileAdsImplement>();
					//destroy banner
					adsImplement.HideBanner();
					//show unity Ads
					adsImplement.ShowUnityAds();

										Application.LoadLevel(2);
				}
			}else{
				// Other items are environments keyed by their obj name, and they must be equipped
				// before scene 2 loads.
				if(PlayerPrefs.GetString("ENVIRONMENTSPurchase" +obj[swipeCtrl.currentValue].gameObject.name) != "equip")
					{	Debug.Log("please! unlock & equip ENVIRONMENTS from the store");
					GameObject.FindWithTag("GameController").SendMessage("shops", "EnvironmentSystem");
					return;}
				else{
					GoogleMobileAdsImplement adsImplement = FindObjectOfType<GoogleMobileAdsImplement>().GetComponent<GoogleMobileAdsImplement>();
					//destroy banner
					adsImplement.HideBanner();
					//show unity Ads
					adsImplement.ShowUnityAds();
					loading.SetActive(true);
					Coins.SetActive(false);
					Application.LoadLevel(2);
				}
			}
			}
			else{
				
				// Demo mode hands over to GameController.startDemo without loading a scene.
				GameController g = FindObjectOfType<GameController>().GetComponent<GameController>();
				g.startDemo();
				Coins.SetActive(false);

			}
		}
	}
	
	/// <summary>
	/// Equips the selected item only if its key reads "unlocked", so locked items keep their state.
	/// Coin and "Others" carousels are untouched.
	/// </summary>
	public void Equiping(){
		Debug.Log("m here");
		if(this.gameObject.name == "vehiclePurchase"){
			
			if(PlayerPrefs.GetString(this.gameObject.name+UI[swipeCtrl.currentValue].name) == "unlocked")
			{	
				PlayerPrefs.SetString(this.gameObject.name+UI[swipeCtrl.currentValue].name, "equip");
					Debug.Log(PlayerPrefs.GetString(this.gameObject.name+UI[swipeCtrl.currentValue].name));
			}
			// Every other owned item, whether unlocked or equipped, is set back to "unlocked".
			// Locked items, whose keys hold neither value, stay as they are.
			for(int i =0 ; i < UI.Length;i++){
				if(i != swipeCtrl.currentValue){
					if(PlayerPrefs.GetString(this.gameObject.name+UI[i].name) == "unlocked" || PlayerPrefs.GetString(this.gameObject.name+UI[i].name) == "equip")
					{
						PlayerPrefs.SetString(this.gameObject.name+UI[i].name, "unlocked");
					}
				}
			}
		}
		else if(this.gameObject.name == "weaponPurchase"){

			// Weapons are equipped in pairs that exclude each other, LMG with HMG and RL with URL,
			// so equipping one demotes only its partner. Example: with LMG at "equip" and HMG at
			// "unlocked", equipping HMG leaves HMG at "equip" and LMG at "unlocked".
			if(UI[swipeCtrl.currentValue].name == "LMG")
			{

				if(PlayerPrefs.GetString(this.gameObject.name+UI[swipeCtrl.currentValue].name) == "unlocked")
				{	
				PlayerPrefs.SetString(this.gameObject.name+UI[swipeCtrl.currentValue].name, "equip");
					if(PlayerPrefs.GetString(this.gameObject.name+"HMG") == "unlocked" || PlayerPrefs.GetString(this.gameObject.name+"HMG") == "equip")
						{
							PlayerPrefs.SetString(this.gameObject.name+"HMG", "unlocked");

						}
				}



			}else if(UI[swipeCtrl.currentValue].name == "HMG"){
				
				if(PlayerPrefs.GetString(this.gameObject.name+UI[swipeCtrl.currentValue].name) == "unlocked")
				{	
					PlayerPrefs.SetString(this.gameObject.name+UI[swipeCtrl.currentValue].name, "equip");
					if(PlayerPrefs.GetString(this.gameObject.name+"LMG") == "unlocked" || PlayerPrefs.GetString(this.gameObject.name+"LMG") == "equip")
					{
						PlayerPrefs.SetString(this.gameObject.name+"LMG", "unlocked");

					}
				}

			}
			

			// This is a separate if rather than an else-if, but the names it tests never match LMG
			// or HMG, so at most one pair runs.
			if(UI[swipeCtrl.currentValue].name == "RL")
			{

				if(PlayerPrefs.GetString(this.gameObject.name+UI[swipeCtrl.currentValue].name) == "unlocked")
				{	
				PlayerPrefs.SetString(this.gameObject.name+UI[swipeCtrl.currentValue].name, "equip");
					if(PlayerPrefs.GetString(this.gameObject.name+"URL") == "unlocked" || PlayerPrefs.GetString(this.gameObject.name+"URL") == "equip")
						{
							PlayerPrefs.SetString(this.gameObject.name+"URL", "unlocked");

						}
				}



			}else if(UI[swipeCtrl.currentValue].name == "URL"){
				
				if(PlayerPrefs.GetString(this.gameObject.name+UI[swipeCtrl.currentValue].name) == "unlocked")
				{	
					PlayerPrefs.SetString(this.gameObject.name+UI[swipeCtrl.currentValue].name, "equip");
					if(PlayerPrefs.GetString(this.gameObject.name+"RL") == "unlocked" || PlayerPrefs.GetString(this.gameObject.name+"RL") == "equip")
					{
						PlayerPrefs.SetString(this.gameObject.name+"RL", "unlocked");

					}
				}

			}
		}
		else if(this.gameObject.name == "ENVIRONMENTSPurchase"){
			// Environments follow the vehicle rule: equipping one demotes every other owned
			// environment.
			if(PlayerPrefs.GetString(this.gameObject.name+UI[swipeCtrl.currentValue].name) == "unlocked")
			{	
				PlayerPrefs.SetString(this.gameObject.name+UI[swipeCtrl.currentValue].name, "equip");
					
			}
			for(int i =0 ; i < UI.Length;i++){
				if(i != swipeCtrl.currentValue){
					if(PlayerPrefs.GetString(this.gameObject.name+UI[i].name) == "unlocked" || PlayerPrefs.GetString(this.gameObject.name+UI[i].name) == "equip")
					{
						PlayerPrefs.SetString(this.gameObject.name+UI[i].name, "unlocked");
					}
				}
			}
			
		}
	}
	
}
