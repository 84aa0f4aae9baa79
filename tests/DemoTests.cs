/*
 * Drives demo mode end to end through the Play harness. Each test first calls Demo(), which
 * launches the game and requires scene index 3. It then sends button messages, triggers and timed
 * steps as script commands. The tests check object activity, HUD text, PlayerPrefs keys and
 * Time.timeScale. Play.Run returns the captured log, which some tests concatenate and search for
 * sound lines or exceptions.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DemoTests
{
    /// <summary>
    /// Launches from a fresh start and waits 20 frames. The assertion stops every caller early if
    /// startup does not land on scene index 3.
    /// </summary>
    static void Demo()
    {
        Play.Start();
        Play.Run("frames 20");
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void NothingMovesUntilTheDemoButtonThenTheCountdownReleasesTheCar()
    {
        Demo();
        Transform car = Play.Find("JEEP").transform;
        // Firing and waiting 6 seconds before the demo button is pressed must leave the car at z 0
        // and spawn no bullet clone, so input is ignored until the demo starts.
        Play.Run("send GameController gun true", "seconds 6");
        Assert.Equal(0f, car.position.z);
        Assert.DoesNotContain(Engine.Live(), g => g.name == "bullet(Clone)");
        // One frame after the demo press, the Demo object is hidden and the countdown reads "1".
        Play.Run("send GameController ButtonActions demo", "frames 1");
        Assert.False(Play.Find("Demo").activeSelf);
        Assert.Equal("1", Play.Text("StartTimer"));
        // "Go!" shows 3.1 seconds after the press. Two more seconds release the car, so firing
        // then spawns bullets and the car has moved toward negative z.
        Play.Run("seconds 3.1");
        Assert.Equal("Go!", Play.Text("StartTimer"));
        Play.Run("seconds 2", "send GameController gun true", "frames 30");
        Assert.True(car.position.z < 0);
        Assert.Contains(Engine.Live(), g => g.name == "bullet(Clone)");
    }

    [Fact]
    public void OffTheRoadTheDemoCarCrashesOnce()
    {
        Demo();
        // The 5.1 seconds cover the countdown and the release before the car enters Limits, and
        // the 3.5 seconds let the crash play out. Assert.Single over the log lines proves the
        // accident sound plays exactly once.
        string output = Play.Run("send GameController ButtonActions demo", "seconds 5.1", "trigger JEEP Limits", "seconds 3.5");
        Assert.Single(output.Split('\n'), line => line.Contains("[sound] JEEP: accident"));
        Assert.True(Play.Shown("DestroyFire"));
    }

    [Fact]
    public void KillsScoreOnTheHudButTheDemoKeepsNoPocketCoinsTopScoreOrLevel()
    {
        Demo();
        // One run-over soldier plus one rocket hit on a chopper gives 600 score and 60 coins on
        // the HUD. No pocket-coin or top-score key may be written, and Levels stays 1.
        Play.Run("send GameController ButtonActions demo", "seconds 5.1", "trigger Soldier1 JEEP", "send GameController rocket true", "seconds 1.1",
                 "send GameController rocket false", "trigger rocket(Clone) Chopper1");
        Assert.Equal("600", Play.Text("Score"));
        Assert.Equal("60", Play.Text("Coins"));
        Assert.False(PlayerPrefs.HasKey("CoinsInPocket"));
        Assert.False(PlayerPrefs.HasKey("TopScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("Levels"));
    }

    [Fact]
    public void At2500PointsTheControlsHideThePopUpShowsAndTimeStops()
    {
        Demo();
        Play.Run("send GameController ButtonActions demo", "seconds 5.1");
        // After five soldiers and three choppers the Controls are still shown. Only the fourth
        // chopper's explosion crosses the mark named by the test.
        foreach (string soldier in new[] { "Soldier1", "Soldier2", "Soldier3", "Soldier4", "Soldier5" }) Play.Run("trigger " + soldier + " JEEP");
        foreach (string chopper in new[] { "Chopper1", "Chopper2", "Chopper3" }) Play.Run("send " + chopper + " OnExplode");
        Assert.True(Play.Find("Controls").activeSelf);
        Play.Run("send Chopper4 OnExplode");
        Assert.False(Play.Find("Controls").activeSelf);
        Assert.True(Play.Find("PopUpNext").activeSelf);
        // Time.timeScale is still 1 at 0.9 seconds and 0 at 1.1 seconds, so time stops about one
        // second after the pop-up appears.
        Play.Run("seconds 0.9");
        Assert.Equal(1f, Time.timeScale);
        Play.Run("seconds 0.2");
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void PauseAndHomeFromTheDemoOpenAWorkingMainMenu()
    {
        Demo();
        // Demo, pause and home in one run, then two frames for the scene load. The main menu must
        // show a top score of 0 and time running again.
        string output = Play.Run("send GameController ButtonActions demo", "send GameController Buttons pause", "send GameController Buttons home", "frames 2");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal("Top Score : 0", Play.Text("TopScore"));
        Assert.Equal(1f, Time.timeScale);
        // Escape opens the exit dialog. After the "no" and "exit" buttons it is still active, and
        // the gathered output must hold no exception.
        output += Play.Run("key Escape");
        Assert.True(Play.Find("ExitDialog").activeSelf);
        output += Play.Run("send GameController ButtonActions no", "send GameController ButtonActions exit");
        Assert.True(Play.Find("ExitDialog").activeSelf);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void ThePopUpsButtonStartsTheFullGameAndTheNextLaunchSkipsTheDemo()
    {
        Demo();
        // Before any frame passes, startDemo must already show Loading and write 9000 pocket coins
        // and Demo "no".
        Play.Run("send GameController startDemo");
        Assert.True(Play.Find("Loading").activeSelf);
        Assert.Equal(9000, PlayerPrefs.GetInt("CoinsInPocket"));
        Assert.Equal("no", PlayerPrefs.GetString("Demo"));
        Play.Run("frames 2");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal("9000", Play.Text("EarnedCoins"));
        Play.Run("send GameController ButtonActions yes");
        // A relaunch with null that lands on scene 1 instead of 3 shows the saved Demo flag skips
        // the demo.
        Play.Start(null);
        Play.Run("frames 20");
        Assert.Equal(1, Application.loadedLevel);
    }
}
