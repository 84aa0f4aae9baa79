/*
 * Opens the main menu through Play.Menu with chosen prefs, then checks how the menu behaves. Texts
 * and toggles are read from prefs, and ButtonActions commands open panels, flip prefs and quit.
 * Escape closes open panels in a fixed order. The level-data download happens once and its objects
 * survive later scene reloads. A failed download leaves the scene's default counts in place.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests
{
    [Fact]
    public void LoadShowsCoinsTopScoreBannerAndTogglesFollowPrefs()
    {
        // Menu puts Demo no first and runs frames until xmlLoaded is Yes, so these prefs exist
        // before the menu reads them.
        string output = Play.Menu("int CoinsInPocket 1200", "int TopScore 3400", "int music 1");
        Assert.Equal("1200", Play.Get<Text>("EarnedCoins").text);
        Assert.Equal("Top Score : 3400", Play.Get<Text>("TopScore").text);
        Assert.Contains("banner shown", output);
        // A stored 1 turns a toggle off and an unset key leaves it on.
        Assert.False(Play.Get<Toggle>("Settings/Music").isOn);
        Assert.True(Play.Get<Toggle>("Settings/Sound").isOn);
        // Setting the pref directly and running one frame shows the toggle is read again after
        // load, not only at start.
        PlayerPrefs.SetInt("sounds", 1);
        Play.Run("frames 1");
        Assert.False(Play.Get<Toggle>("Settings/Sound").isOn);
    }

    [Fact]
    public void ButtonActionsOpenPanelsFlipPrefsAndQuit()
    {
        Play.Menu();
        // Opening Settings also prints the click sound for GameController.
        string output = Play.Run("send GameController ButtonActions settings");
        Assert.True(Play.Find("Settings").activeSelf);
        Assert.Contains("[sound] GameController: click", output);
        // Each of sound and music flips its pref from 0 to 1, and music 1 mutes BackgroundMusic.
        Play.Run("send GameController ButtonActions sound", "send GameController ButtonActions music");
        Assert.Equal(1, PlayerPrefs.GetInt("sounds"));
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.True(Play.Get<AudioSource>("BackgroundMusic").mute);
        // setoff closes Settings without the click that the other actions print.
        Assert.DoesNotContain("click", Play.Run("send GameController ButtonActions setoff"));
        Assert.False(Play.Find("Settings").activeSelf);
        Play.Run("send GameController ButtonActions exit");
        Assert.True(Play.Find("ExitDialog").activeSelf);
        Play.Run("send GameController ButtonActions no");
        Assert.False(Play.Find("ExitDialog").activeSelf);
        // The controls message stores its argument as the scheme and also closes the open
        // ExitDialog.
        Play.Run("send GameController ButtonActions exit", "send GameController controls tilt");
        Assert.Equal("tilt", PlayerPrefs.GetString("controls"));
        Assert.False(Play.Find("ExitDialog").activeSelf);
        // rate and more open Play Store pages through OpenURL, and Rewaredvideo only prints its
        // line.
        output = Play.Run("send GameController ButtonActions rate", "send GameController ButtonActions more", "send GameController ButtonActions Rewaredvideo");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", output);
        Assert.Contains("OpenURL https://play.google.com/store/apps/dev?id=", output);
        Assert.Contains("Rewaredvideo btn ", output);
        // Each dropDown call on DropMenu switches its animation, first to hideMenu and then back
        // to dropmenu.
        Play.Run("send GameController dropDown @DropMenu");
        Assert.Equal("hideMenu", Play.Get<Animator>("DropMenu").playing);
        Play.Run("send GameController dropDown @DropMenu");
        Assert.Equal("dropmenu", Play.Get<Animator>("DropMenu").playing);
        Play.Run("send GameController ButtonActions yes");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void EscapeClosesTheExitDialogThenSettingsElseOpensTheDialogWithAnAd()
    {
        Play.Menu();
        // With both Settings and ExitDialog open, one Escape closes only the dialog.
        Play.Run("send GameController ButtonActions settings", "send GameController ButtonActions exit", "key Escape");
        Assert.False(Play.Find("ExitDialog").activeSelf);
        Assert.True(Play.Find("Settings").activeSelf);
        Play.Run("key Escape");
        Assert.False(Play.Find("Settings").activeSelf);
        // With nothing open, Escape opens the exit dialog and shows an ad.
        string output = Play.Run("key Escape");
        Assert.True(Play.Find("ExitDialog").activeSelf);
        Assert.Contains("[Unity Ads stand-in] show", output);
    }

    [Fact]
    public void LevelDataDownloadsOnceAndQuitResetsTheFlag()
    {
        // The equipped starter set and Totorail Yes let play go straight to scene 2.
        string output = Play.Menu("string vehiclePurchaseJEEP equip", "string weaponPurchaseLMG equip",
                                  "string ENVIRONMENTSPurchaseDESERT equip", "string Totorail Yes");
        Assert.Contains("xml Loading..", output);
        LevelProgression lp = Object.FindObjectOfType<LevelProgression>();
        // These counts come from the served level data, and the failed-download test shows the
        // scene default of all ones.
        Assert.Equal(new[] { 2, 3, 3, 4, 5, 6 }, lp.coinCount);
        Assert.Equal(new[] { 1, 2, 2, 3, 3, 4 }, lp.SoldierFollowing_count);
        Assert.Equal(6, lp.size);
        GoogleMobileAdsImplement ads = Object.FindObjectOfType<GoogleMobileAdsImplement>();
        // play loads scene 2, and pause then home return to scene 1, which reloads the menu.
        Play.Run("send Others play", "frames 2", "send GameController Buttons pause", "send GameController Buttons home");
        output = Play.Run("frames 5");
        Assert.Equal(1, Application.loadedLevel);
        // On the second menu load neither the download nor the Heyzap start runs again. Only one
        // LevelProgression and one GoogleMobileAdsImplement exist, and they are the same instances
        // as before.
        Assert.DoesNotContain("xml Loading..", output);
        Assert.DoesNotContain("[Heyzap stand-in] start", output);
        Assert.Single(Engine.Live(), g => g.GetComponent<LevelProgression>() != null);
        Assert.Single(Engine.Live(), g => g.GetComponent<GoogleMobileAdsImplement>() != null);
        Assert.Same(lp, Object.FindObjectOfType<LevelProgression>());
        Assert.Same(ads, Object.FindObjectOfType<GoogleMobileAdsImplement>());
        Play.Run("send GameController ButtonActions yes");
        // Quitting through yes resets xmlLoaded to No.
        Assert.Equal("No", PlayerPrefs.GetString("xmlLoaded"));
    }

    [Fact]
    public void FailedDownloadKeepsTheScenesCounts()
    {
        string origin = System.Environment.GetEnvironmentVariable("DOWNLOADS_ORIGIN");
        // An origin on port 1 of localhost makes the download fail, and the finally block restores
        // the test server's origin for later tests.
        System.Environment.SetEnvironmentVariable("DOWNLOADS_ORIGIN", "http://127.0.0.1:1");
        string output;
        try
        {
            Play.Start("string Demo no");
            output = Play.Run("frames 20");
            // The failure arrives some frames later, so single frames run until it prints, up to
            // 300 of them.
            for (int i = 0; i < 300 && !output.Contains("Loading Failed"); i++) output += Play.Run("frames 1");
        }
        finally { System.Environment.SetEnvironmentVariable("DOWNLOADS_ORIGIN", origin); }
        Assert.Contains("Loading Failed", output);
        // The scene's own counts of one stay, and xmlLoaded remains No.
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 1 }, Object.FindObjectOfType<LevelProgression>().coinCount);
        Assert.Equal("No", PlayerPrefs.GetString("xmlLoaded"));
    }
}
