/*
 * Sets up the app's ads and analytics from one persistent instance. It requests an AdMob banner
 * and interstitial, starts Heyzap, Unity Ads and Chartboost, and opens a Google Analytics session.
 * Other scripts call the public Show and Hide methods; the interstitial, banner and video ones
 * return early depending on the AdsFree preference, while the rewarded paths do not check it. A
 * completed rewarded video from Unity Ads or Heyzap adds 300 to the CoinsInPocket preference, and
 * every outcome is reported through AwardPanel and the CallBacks text, which GetReward closes.
 * AdMob events are only logged, except an interstitial close, which loads the next interstitial.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;
using Heyzap;

using UnityEngine.Advertisements;
using ChartboostSDK;

using UnityEngine.UI;
using Facebook.MiniJSON;
using System.Linq;
public class GoogleMobileAdsImplement : MonoBehaviour
{

	/// <summary>
	/// Created once in RequestBanner. ShowBanner uses it without a null check, so ShowBanner must
	/// not run before Start.
	/// </summary>
	private BannerView bannerView;
	private InterstitialAd interstitial;
	
	public GameObject googleAnalyticsObj;
	public GameObject AwardPanel;
	public Text CallBacks;
	/// <summary>
	/// Hex colour passed to AdMob as the color_bg extra on each request.
	/// </summary>
	public string adBackgroundColor = "9B30FF";
	/// <summary>
	/// Static, so it outlives scene loads and records that the first instance has claimed the role.
	/// </summary>
	private static bool objCreated  = false;

	void Awake ()
	{
		// The first instance survives scene loads, and any later copy destroys itself.
		if (objCreated == false)
		{
			DontDestroyOnLoad(gameObject);
			objCreated = true;
		}
		else
		{
			Destroy(gameObject);
		}
	}



	
//Unity Ads
public void ShowUnityAds ()
	{
		if(PlayerPrefs.GetString("AdsFree")=="Yes"){ return; }
				Advertisement.Show(); // call this when you want to show an ad
	}
        

	// Chartboost interstitial

	public void ShowChartboost ()
	{

		if(PlayerPrefs.GetString("AdsFree")=="No"){ return; }
		Chartboost.showInterstitial(CBLocation.Default);
		// Caches the next interstitial right after showing one, so the following call has one
		// ready.
		Chartboost.cacheInterstitial(CBLocation.Default);
		Debug.Log ("Show Chartboost");
	}

	// Use this for initialization
	void Start ()
	{
	//Admob
			RequestInterstitial();
			// The banner is requested before the Show/Hide call below, because ShowBanner
			// dereferences bannerView.
			RequestBanner();
		
		  // Scene 2 starts by calling HideBanner, and every other scene calls ShowBanner.
		  if (Application.loadedLevel != 2)
		 { 
		 	ShowBanner();
		 }
		 else{
		 	HideBanner();
		 }
		//Heyzap
			HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", 0);
			// Pre-loads the Heyzap video and incentivized ads at start-up.
			HeyzappFetch();
		//Unity Ads
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);

		//Chartboost
		Chartboost.cacheInterstitial(CBLocation.Default);

	//Google Analytics
		if(googleAnalyticsObj != null)
			{
			// Runs only when an analytics object is assigned, and that object must carry a
			// GoogleAnalyticsV3 component.
			googleAnalyticsObj.GetComponent<GoogleAnalyticsV3>().StartSession();
			googleAnalyticsObj.GetComponent<GoogleAnalyticsV3>().LogScreen("Main Menu");
			}

	}





	/// Admob Interstitial
	public void ShowInterstitial ()
	{
			if(PlayerPrefs.GetString("AdsFree")=="No"){ return; }
			// If nothing has loaded yet, a new load is requested instead, so a later call can show
			// the ad.
			if(interstitial.IsLoaded()){
			print("Admob- Showing Interstitial Ad");
				interstitial.Show();
			}
			else{
			print("Admob- Interstitial is not ready yet.");// if interstitial ad is not load, might be no internet,request the ad .So this is useful for new player
				interstitial.LoadAd(createAdRequest() );}
	}
        
	/// Admob Banner

	
	public void ShowBanner ()
	{
		if(PlayerPrefs.GetString("AdsFree")=="No"){ return; }
			bannerView.Show();
	}
	
	public void HideBanner ()
	{
		if(PlayerPrefs.GetString("AdsFree")=="No"){ return; }
			print("Admob- Hide Banner Ad");
			// bannerView is null until Start has run, and other scripts, such as Example3D.play,
			// call this method.
			if(bannerView !=null){
			bannerView.Hide();
				}
			
	}
	///get reward from watching incentivized video ads of unity ads & Heyzap
	public void RandomIncentivizedAdsShow (){
		// The integer Range excludes 6, giving 0 to 5. A roll of 1, 2 or 3 picks Unity Ads (three
		// chances in six), and 0, 4 or 5 picks Heyzap.
		int rand =	UnityEngine.Random.Range(0,6);
		if(rand > 0 && rand <4 ){
			showUnityAdRewarded();
		}
		else{
			IncentivizedHeyApp();
		}
	}
	//show unity ads & check results
	public void showUnityAdRewarded ()
		{
		
			// The callback compares the ShowResult's name, and only Finished credits coins, adding
			// 300 to CoinsInPocket, which reads as 0 when unset. Each of the three outcomes opens
			// AwardPanel with its own message.
			Advertisement.Show("rewardedVideoZone", new ShowOptions {
				resultCallback = result => {
					if(result.ToString() == "Finished")
					{
						CallBacks.text = "Great! You have +300 Coins reward!";
						AwardPanel.SetActive(true);
						 PlayerPrefs.SetInt("CoinsInPocket", PlayerPrefs.GetInt("CoinsInPocket") + 300);
					}
					if(result.ToString() == "Skipped")
					{
						CallBacks.text = "Sorry ! You have Skipped video! Try again!";
						AwardPanel.SetActive(true);
					}
					if(result.ToString() == "Failed")
					{
						CallBacks.text ="Sorry ! Check your internet connection!";
						AwardPanel.SetActive(true);
					}
					
				}
			});
		
		}
        
	#region Perform a video interstitial in Heyzap

	//heyzap interstitial
	public void ShowHeyzApp(){
		if(PlayerPrefs.GetString("AdsFree")=="No"){ return; }
		print("heyzap");
		Heyzap.HZInterstitialAd.Show ();
	}

	//show ads video when video is available
	public void showHzVideoAds()
	{
		if(PlayerPrefs.GetString("AdsFree")=="No"){ return; }
		if (Heyzap.HZVideoAd.isAvailable())
		{
			Heyzap.HZVideoAd.Show();                    
		}
	}
	//fetch ads for pre-load
	public void HeyzappFetch(){
		Heyzap.HZVideoAd.Fetch();
		Heyzap.HZIncentivizedAd.Fetch();
	}
	//show video ads 
	public void HZVidoAdsShow(){
		if(PlayerPrefs.GetString("AdsFree")=="No"){ return; }
		if (Heyzap.HZVideoAd.isAvailable())
		{
			Heyzap.HZVideoAd.Show();                    
		}
	}
	#endregion

	#region Perform a video incentivized interstitial in Heyzap
	//show incentivized video & get reward
	public void IncentivizedHeyApp(){
		// When no incentivized ad is available, the connection message is shown instead. Either
		// way, a fresh fetch follows at the end.
		if (Heyzap.HZIncentivizedAd.isAvailable())
		{
		    Heyzap.HZIncentivizedAd.Show ();
			// The listener is installed after Show and replaced on every call. Completion adds 300
			// coins, while a failed fetch or an incomplete view only shows a message.
			HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag) {
			    if (adState.Equals ("fetched_failed"))
			    {
				
					CallBacks.text = "Sorry ! Check your internet connection";
			        AwardPanel.SetActive(true);

			    }
			    if (adState.Equals ("incentivized_result_complete"))
			    {
				
					AwardPanel.SetActive(true);
						CallBacks.text = "Great! You have +300 Coins reward!";
						AwardPanel.SetActive(true);
						 PlayerPrefs.SetInt("CoinsInPocket", PlayerPrefs.GetInt("CoinsInPocket") + 300);
			    }
			    if (adState.Equals ("incentivized_result_incomplete"))
			    {
					CallBacks.text = "Sorry ! You have Skipped video! Try again!";
						AwardPanel.SetActive(true);
					
			    }
			};
			HZIncentivizedAd.SetDisplayListener(listener);
 		}
		else 
		{
			CallBacks.text = "Sorry ! Check your internet connection";
			AwardPanel.SetActive(true);
		}
		
		// Refetches after every attempt, so the next reward request can find an ad.
		HeyzappFetch();
	}
	
	
	//call by button 
	public void GetReward(){
		
		// Closes the panel opened by the reward callbacks; the coins were already credited there.
		AwardPanel.SetActive(false);
	}

	#endregion
	
	
	#region Perform a banner interstitial in admob
	private void RequestBanner ()
		{
		
			string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";

		
			// A smart banner at the bottom of the screen. Its event handlers below only log.
			bannerView = new BannerView (adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
	
		
			bannerView.AdLoaded += HandleAdLoaded;
		bannerView.AdFailedToLoad += HandleAdFailedToLoad;
		bannerView.AdOpened += HandleAdOpened;
		bannerView.AdClosing += HandleAdClosing;
		bannerView.AdClosed += HandleAdClosed;
		bannerView.AdLeftApplication += HandleAdLeftApplication;

		bannerView.LoadAd (createAdRequest ());
		}
        #endregion
    
	#region Perform a interstitial interstitial in admob
	private void RequestInterstitial ()
		{
			string interstitialAdUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

		
			// A single interstitial object is kept and reloaded by ShowInterstitial and
			// HandleInterstitialClosed rather than recreated.
			interstitial = new InterstitialAd (interstitialAdUnitId);
	
		
			interstitial.AdLoaded += HandleInterstitialLoaded;
		interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.AdOpened += HandleInterstitialOpened;
		interstitial.AdClosing += HandleInterstitialClosing;
		interstitial.AdClosed += HandleInterstitialClosed;
		interstitial.AdLeftApplication += HandleInterstitialLeftApplication;

		interstitial.LoadAd (createAdRequest ());
		}
        #endregion

	// Returns an ad request with custom ad targeting.
	private AdRequest createAdRequest ()
		{
		// A new request is built for every load. It registers the simulator and one device as test
		// devices and adds a keyword, targeting values, the non-child-directed flag and the
		// color_bg extra.
		return new AdRequest.Builder ()

		.AddTestDevice (AdRequest.TestDeviceSimulator)
		
		.AddTestDevice ("0123456789ABCDEF0123456789ABCDEF")
		
		.AddKeyword ("game")
		
		.SetGender (Gender.Male)
		
		.SetBirthday (new DateTime (1985, 1, 1))
		
		.TagForChildDirectedTreatment (false)
		
		.AddExtra ("color_bg", adBackgroundColor)
		.Build ();
		}

	#region banner callback handlers
	public void HandleAdLoaded (object sender, EventArgs args)
	{
		print ("Admob- HandleAdLoaded event received.");
	}

	public void HandleAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		print ("Admob- HandleFailedToReceiveAd event received with message: " + args.Message);
	}

	public void HandleAdOpened (object sender, EventArgs args)
	{
		print ("Admob- HandleAdOpened event received");
	}

	void HandleAdClosing (object sender, EventArgs args)
	{
		print ("Admob- HandleAdClosing event received");
	}
        
	public void HandleAdClosed (object sender, EventArgs args)
	{
		print ("Admob- HandleAdClosed event received");
	}

	public void HandleAdLeftApplication (object sender, EventArgs args)
	{
		print ("Admob- HandleAdLeftApplication event received");
	}
        #endregion
    
	#region interstitial callback handlers

	public void HandleInterstitialLoaded (object sender, EventArgs args)
	{
		print ("Admob- HandleInterstitialLoaded event received.");
	}

	public void HandleInterstitialFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		print ("Admob- HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}

	public void HandleInterstitialOpened (object sender, EventArgs args)
	{
		print ("Admob- HandleInterstitialOpened event received");
	}

	void HandleInterstitialClosing (object sender, EventArgs args)
	{
		print ("Admob- HandleInterstitialClosing event received");
	}

	public void HandleInterstitialClosed (object sender, EventArgs args)
	{
		print ("Admob- HandleInterstitialClosed event received");
		// Loads the next interstitial as soon as one closes, so ShowInterstitial can find one
		// ready.
		interstitial.LoadAd (createAdRequest ());
	}

	public void HandleInterstitialLeftApplication (object sender, EventArgs args)
	{
		print ("Admob- HandleInterstitialLeftApplication event received");
	}
        #endregion


}
