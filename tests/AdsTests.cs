/*
 * Drives the game's ad code through Play: each test starts with Play.Menu, optionally with a
 * starting pref line such as "int CoinsInPocket 100". It then sends messages to named scripts and
 * runs frames, seconds or triggers. It checks the text a run returns, the CoinsInPocket pref or
 * the award panel. Static fields set between runs choose how the ad services answer:
 * AdMobStandIn.LoadFailure, Advertisement.result, HZIncentivizedAd.result and fill. A test can use
 * them to force a failed load, a skipped or failed video, or an empty fill. PlayerPrefs is static
 * as well, so a value written directly, as AdsFree is, applies to the next run.
 */
using GoogleMobileAds.Common;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class AdsTests
{
    /// <summary>
    /// The reward message is read from the Text of the object named CallBacks. The panel check
    /// below uses activeSelf, so it follows the panel's own flag whatever state its parents are in.
    /// </summary>
    static string Award { get { return Play.Text("CallBacks"); } }
    static bool AwardShown { get { return Play.Find("AwardPanel").activeSelf; } }

    [Fact]
    public void StartRequestsAdMobAdsAndStartsEveryService()
    {
        // Starting the menu alone must request and show AdMob ads, raise both loaded events and
        // start the other services. Each line only has to occur somewhere in the output, in any
        // order.
        string output = Play.Menu();
        foreach (string line in new[] { "interstitial requested", "banner requested", "banner shown", "Admob- HandleAdLoaded event received.",
                                        "Admob- HandleInterstitialLoaded event received.", "[Heyzap stand-in] start", "[Unity Ads stand-in] initialize",
                                        "[Chartboost stand-in] cache interstitial Default", "[Analytics stand-in] session started",
                                        "[Analytics stand-in] screen Main Menu" })
            Assert.Contains(line, output);
    }

    [Fact]
    public void BannerAndInterstitialShowHideAndReload()
    {
        Play.Menu();
        Assert.Contains("banner hidden", Play.Run("send GoogleMobileAdsImplement HideBanner"));
        Assert.Contains("banner shown", Play.Run("send GoogleMobileAdsImplement ShowBanner"));
        string output = Play.Run("send GoogleMobileAdsImplement ShowInterstitial", "frames 2");
        Assert.Contains("Admob- Showing Interstitial Ad", output);
        Assert.Contains("Admob- HandleInterstitialOpened event received", output);
        Assert.Contains("Admob- HandleInterstitialClosed event received", output);
        // IndexOf finds the first request in this output, so the check fails if any interstitial
        // request comes before the close event.
        Assert.True(output.IndexOf("interstitial requested") > output.IndexOf("Closed event"));
        AdMobStandIn.LoadFailure = "No fill";
        // With loads failing, the request after the first show reports "No fill", so the second
        // show finds no interstitial ready.
        output = Play.Run("send GoogleMobileAdsImplement ShowInterstitial", "frames 1", "send GoogleMobileAdsImplement ShowInterstitial", "frames 1");
        Assert.Contains("HandleInterstitialFailedToLoad event received with message: No fill", output);
        Assert.Contains("Admob- Interstitial is not ready yet.", output);
    }

    [Fact]
    public void AFinishedUnityRewardedVideoAdds300AndGetRewardClosesThePanel()
    {
        Play.Menu("int CoinsInPocket 100");
        Play.Run("send GoogleMobileAdsImplement showUnityAdRewarded");
        // The reward lands a frame after the send. The panel is still hidden right after it, and
        // after one frame 100 + 300 = 400 coins are stored and the panel shows.
        Assert.False(AwardShown);
        Play.Run("frames 1");
        Assert.Equal(400, PlayerPrefs.GetInt("CoinsInPocket"));
        Assert.True(AwardShown);
        Assert.Equal("Great! You have +300 Coins reward!", Award);
        Play.Run("send GoogleMobileAdsImplement GetReward");
        Assert.False(AwardShown);
    }

    [Fact]
    public void ASkippedOrFailedUnityVideoGivesNothing()
    {
        Play.Menu("int CoinsInPocket 100");
        Advertisement.result = ShowResult.Skipped;
        Play.Run("send GoogleMobileAdsImplement showUnityAdRewarded", "frames 1");
        Assert.Equal("Sorry ! You have Skipped video! Try again!", Award);
        Advertisement.result = ShowResult.Failed;
        Play.Run("send GoogleMobileAdsImplement showUnityAdRewarded", "frames 1");
        Assert.Equal("Sorry ! Check your internet connection!", Award);
        // Neither the skipped nor the failed video changed the 100 coins set at the start.
        Assert.Equal(100, PlayerPrefs.GetInt("CoinsInPocket"));
    }

    [Fact]
    public void UnityInterstitialsStopWhenAdsFree()
    {
        Play.Menu();
        Assert.Contains("[Unity Ads stand-in] show", Play.Run("send GoogleMobileAdsImplement ShowUnityAds"));
        // Writing the AdsFree key directly between runs is enough to stop the next show.
        PlayerPrefs.SetString("AdsFree", "Yes");
        Assert.DoesNotContain("[Unity Ads stand-in] show", Play.Run("send GoogleMobileAdsImplement ShowUnityAds"));
    }

    [Fact]
    public void HeyzapIncentivizedVideoRewardsACompleteViewAndFetchesAgain()
    {
        Play.Menu("int CoinsInPocket 100");
        Play.Run("send GoogleMobileAdsImplement IncentivizedHeyApp", "frames 1");
        Assert.Equal(400, PlayerPrefs.GetInt("CoinsInPocket"));
        Assert.Equal("Great! You have +300 Coins reward!", Award);
        HZIncentivizedAd.result = "incentivized_result_incomplete";
        Play.Run("send GoogleMobileAdsImplement IncentivizedHeyApp", "frames 1");
        Assert.Equal("Sorry ! You have Skipped video! Try again!", Award);
        Assert.Equal(400, PlayerPrefs.GetInt("CoinsInPocket"));
    }

    [Fact]
    public void WithNoHeyzapAdTheConnectionTextShows()
    {
        Play.Menu();
        HZIncentivizedAd.fill = false;
        // The first no-fill call and GetReward, which hides the panel, run before the checked
        // call, so the second call must show the panel again. Its text has no closing "!", unlike
        // the Unity Ads failure text.
        Play.Run("send GoogleMobileAdsImplement IncentivizedHeyApp", "frames 1", "send GoogleMobileAdsImplement GetReward");
        string output = Play.Run("send GoogleMobileAdsImplement IncentivizedHeyApp", "frames 1");
        Assert.DoesNotContain("incentivized video shown", output);
        Assert.Equal("Sorry ! Check your internet connection", Award);
        Assert.True(AwardShown);
    }

    [Fact]
    public void RewardedButtonsPickUnityOrHeyzap()
    {
        Play.Menu();
        for (int i = 0; i < 6; i++)
        {
            string output = Play.Run("send GoogleMobileAdsImplement RandomIncentivizedAdsShow", "send GameController ButtonActions Rewaredvideo", "frames 1");
            // Whichever provider each of the two calls picks, exactly two videos must show between
            // them. Six rounds give the random choice several tries.
            Assert.Equal(2, Count(output, "show rewardedVideoZone") + Count(output, "incentivized video shown"));
        }
    }

    /// <summary>
    /// Counts non-overlapping occurrences as pieces minus one: Count("x ab ab", "ab") splits into
    /// "x ", " " and "", giving 2.
    /// </summary>
    static int Count(string s, string part) { return s.Split(part).Length - 1; }

    [Fact]
    public void HeyzapAndChartboostInterstitialsShow()
    {
        Play.Menu();
        string output = Play.Run("send GoogleMobileAdsImplement ShowHeyzApp", "send GoogleMobileAdsImplement showHzVideoAds",
                                 "send GoogleMobileAdsImplement HZVidoAdsShow", "send GoogleMobileAdsImplement ShowChartboost");
        Assert.Contains("[Heyzap stand-in] interstitial shown", output);
        Assert.Contains("[Heyzap stand-in] video shown", output);
        Assert.Contains("[Chartboost stand-in] show interstitial Default", output);
    }

    [Fact]
    public void GameControllerLogsItsScreens()
    {
        Play.Menu();
        Assert.Contains("screen Store", Play.Run("send GameController ButtonActions store"));
        string output = Play.Game();
        Assert.Contains("screen GamePlay", output);
        Assert.Contains("screen Pause Menu", Play.Run("send GameController Buttons pause"));
        // Resume, 5.1 seconds, the JEEP's Dead trigger and 2.1 more seconds all run in one call.
        // "screen Game Over" only has to appear somewhere in that output.
        Assert.Contains("screen Game Over", Play.Run("send GameController Buttons resume", "seconds 5.1", "trigger JEEP Dead", "seconds 2.1"));
    }
}
