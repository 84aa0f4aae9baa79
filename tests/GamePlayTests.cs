/*
 * Exercises the gameplay scene: vehicle choice and HUD at start, the countdown and release,
 * driving, steering by button, key and tilt, and crashes. It also covers health and shield damage,
 * the failed and pause menus, and continues at a rising price. Play.Game writes "type key value"
 * PlayerPrefs settings before entering gameplay. Play.Gc exposes the GameController whose fields
 * the tests read. The car is held, with isDeadPlayer true, until just after five seconds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests
{
    [Fact]
    public void StartOfPlayActivatesTheEquippedCarCountsDownAndFillsTheHud()
    {
        // Only the JEEP is unlocked while APV is equipped, so APV must be the active car and the
        // controller's pc.
        Play.Game("string vehiclePurchaseJEEP unlocked", "string vehiclePurchaseAPV equip", "string weaponPurchaseBP equip");
        Assert.True(Play.Find("APV").activeSelf);
        Assert.False(Play.Find("JEEP").activeSelf);
        Assert.False(Play.Find("TANK").activeSelf);
        Assert.Same(Play.Get<PlayerController>("APV"), Play.Gc.pc);
        Assert.Equal("1", Play.Text("Level"));
        Assert.Equal("0", Play.Text("Coins"));
        Assert.Equal("0", Play.Text("Score"));
        Assert.Equal("+0", Play.Text("Shield"));
        Assert.Equal(1f, Play.Get<Image>("HealthBar").fillAmount);
        // With BP equipped, the gun and bomb buttons are shown and the rocket button is hidden.
        Assert.True(Play.Shown("ShootGun"));
        Assert.False(Play.Shown("ShootRocket"));
        Assert.True(Play.Shown("ShootBomb"));
        // The timer reads "2" at 1.2 seconds, "3" at 2.2 and "Go!" at 3.2. The car stays held
        // until after 5.2 seconds, when the timer hides.
        Play.Run("seconds 1.2");
        Assert.Equal("2", Play.Text("StartTimer"));
        Play.Run("seconds 1");
        Assert.Equal("3", Play.Text("StartTimer"));
        Play.Run("seconds 1");
        Assert.Equal("Go!", Play.Text("StartTimer"));
        Assert.True(PlayerController.isDeadPlayer);
        Play.Run("seconds 2");
        Assert.False(PlayerController.isDeadPlayer);
        Assert.False(Play.Shown("StartTimer"));
    }

    [Fact]
    public void NothingMovesBeforeTheReleaseThenTheCarDrivesAlongMinusZSteersAndFires()
    {
        Play.Game("string weaponPurchaseRL equip");
        Transform car = Play.Find("JEEP").transform;
        // Fire and steer input during the first 3 seconds must neither move the car nor spawn
        // bullets.
        Play.Run("send GameController gun true", "send GameController left true", "seconds 3");
        Assert.Equal(0f, car.position.z);
        Assert.DoesNotContain(Engine.Live(), g => g.name == "bullet(Clone)");
        Play.Run("send GameController gun false", "send GameController left false", "seconds 2.1");
        float z = car.position.z;
        // Six frames must move the car 20 × 0.1 = 2 units toward negative z, to 2 decimals.
        Play.Run("frames 6");
        Assert.Equal(z - 20 * 0.1f, car.position.z, 2);
        Play.Run("send GameController gun true", "frames 30", "send GameController gun false");
        GameObject[] bullets = Engine.Live().Where(g => g.name == "bullet(Clone)").ToArray();
        // Thirty frames of fire give 2 or 3 bullets. The first bullet's only force points along
        // negative z with no x part.
        Assert.InRange(bullets.Length, 2, 3);
        Vector3 force = bullets[0].GetComponent<Rigidbody>().forces.Single();
        Assert.True(force.z < 0 && System.Math.Abs(force.x) < 1e-3);
        // Holding the rocket button for 2.1 seconds fires exactly two rockets.
        Play.Run("send GameController rocket true", "seconds 2.1", "send GameController rocket false");
        Assert.Equal(2, Engine.Live().Count(g => g.name == "rocket(Clone)"));
        Play.Run("send GameController left true", "frames 10", "send GameController left false");
        float yaw = car.rotation.eulerAngles.y;
        Assert.NotEqual(0f, yaw);
        // Holding RightArrow for 4 frames adds 10 degrees of yaw. Mathf.Repeat wraps the expected
        // value into 0 to 360, matching eulerAngles.
        Play.Run("hold RightArrow", "frames 4", "release RightArrow");
        Assert.Equal(Mathf.Repeat(yaw + 10, 360), car.rotation.eulerAngles.y, 1);
    }

    [Fact]
    public void TiltSteersAndTheWheelsStayStraightInTheDeadZone()
    {
        Play.Game("string controls tilt");
        Assert.False(Play.Shown("SteerButtons"));
        // Tilt 0.05 is inside the dead zone, so the wheel's local x axis keeps a z part of 0.
        Play.Run("seconds 5.1", "tilt 0.05", "frames 1");
        Transform wheel = Play.Find("Wheel_FL").transform;
        Assert.Equal(0f, (wheel.localRotation * new Vector3(1, 0, 0)).z, 3);
        Play.Run("tilt -0.5", "frames 2");
        // Tilt −0.5 turns the wheel 25 degrees one way and +0.5 the other way. One frame at +0.5
        // adds 2.5 degrees of car yaw.
        Assert.Equal((float)System.Math.Sin(25 * Mathf.Deg2Rad), (wheel.localRotation * new Vector3(1, 0, 0)).z, 3);
        float yaw = Play.Find("JEEP").transform.rotation.eulerAngles.y;
        Play.Run("tilt 0.5", "frames 1");
        Assert.Equal(-(float)System.Math.Sin(25 * Mathf.Deg2Rad), (wheel.localRotation * new Vector3(1, 0, 0)).z, 3);
        Assert.Equal(yaw + 2.5f, Play.Find("JEEP").transform.rotation.eulerAngles.y, 1);
    }

    [Fact]
    public void OffTheRoadAlertsThenCrashesAndTheFailedMenuOpens()
    {
        Play.Game();
        // Entering Limits shows the alert and leaving hides it. Staying 3.1 seconds crashes the
        // car.
        Play.Run("seconds 5.1", "trigger JEEP Limits", "frames 1");
        Assert.True(Play.Shown("Alert"));
        Play.Run("leave JEEP Limits");
        Assert.False(Play.Shown("Alert"));
        Play.Run("trigger JEEP Limits", "seconds 3.1");
        Assert.True(PlayerController.isDeadPlayer);
        Assert.True(Play.Shown("DestroyFire"));
        Animator shaker = Play.Get<Animator>("CameraShaker");
        Assert.True(shaker.enabled);
        Assert.Contains("shake", shaker.triggers);
        // The crash detaches the hood and gives it mass 0.2 and a convex collider.
        GameObject hood = Play.Find("Hood");
        Assert.Null(hood.transform.parent);
        Assert.Equal(0.2f, hood.GetComponent<Rigidbody>().mass);
        Assert.True(hood.GetComponent<MeshCollider>().convex);
        Assert.False(Play.Shown("FailedMenu"));
        // The failed menu appears 2 seconds after the crash, and time stops a second later.
        Play.Run("seconds 2");
        Assert.True(Play.Shown("FailedMenu"));
        Play.Run("seconds 1");
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void DeadZonesAndTrucksCrashAndFencesArePushedAway()
    {
        Play.Game();
        // Hitting the fence pushes it with (0, 0, −20). It is removed between 4.9 and 5.1 seconds
        // later.
        Play.Run("seconds 5.1", "collide JEEP fence_01");
        Assert.Equal(new Vector3(0, 0, -20), Play.Get<Rigidbody>("fence_01").forces[0]);
        Play.Run("seconds 4.9");
        Assert.Contains(Engine.Live(), g => g.name == "fence_01");
        Play.Run("seconds 0.2");
        Assert.DoesNotContain(Engine.Live(), g => g.name == "fence_01");
        Play.Run("trigger JEEP Dead", "frames 1");
        Assert.True(Play.Shown("DestroyFire"));

        Play.Game();
        GameObject truck = Play.One("TRUCK");
        LevelProgression lp = Object.FindObjectOfType<LevelProgression>();
        // TruckList holds exactly the live truck's index.
        Assert.Equal(new[] { int.Parse(truck.name) }, lp.TruckList);
        string output = Play.Run("seconds 5.1", "collide JEEP TRUCK#" + truck.name, "frames 1");
        // The log must lack "no receiver", showing the collision message found a handler on the
        // truck.
        Assert.DoesNotContain("no receiver", output);
        Assert.True(Play.Shown("DestroyFire"));
        Assert.False(truck);
        Assert.Equal(lp.TruckList.Single().ToString(), Play.One("TRUCK").name);
    }

    [Fact]
    public void DamageLowersHealthUntilTheFailedMenuOpensWithTheRunsResults()
    {
        Play.Game("int TopScore 50");
        Play.Run("seconds 65");
        // Sixty-five seconds of play shows as "1:05".
        Assert.Equal("1:05", Play.Text("GameTime"));
        float health = Play.Gc.myHealth - 40;
        Play.Run("send GameController healthCalculate 40");
        // Health text uses the "00.0" format, and the bar fill is health divided by 100.
        Assert.Equal(health.ToString("00.0"), Play.Text("Health"));
        Assert.Equal(health / 100, Play.Get<Image>("HealthBar").fillAmount, 3);
        // With 150 points, damage of 70, 1 and 1 drains health to "00" while the failed menu stays
        // hidden until the delay passes.
        Play.Run("send GameController Points 150", "send GameController healthCalculate 70", "send GameController healthCalculate 1",
                 "send GameController healthCalculate 1");
        Assert.Equal("00", Play.Text("Health"));
        Assert.False(Play.Shown("FailedMenu"));
        string output = Play.Run("seconds 2.1");
        // After 2.1 seconds the Game Over screen line appears once. The preset top score of 50
        // stays shown, and a continue is offered for 100 coins.
        Assert.Single(output.Split('\n'), line => line.Contains("screen Game Over"));
        Assert.True(Play.Shown("FailedMenu"));
        Assert.Equal("50", Play.Text("FailedMenu/TopScore"));
        Assert.Equal("1150", Play.Text("PocketCoins"));
        Assert.False(Play.Shown("NewTopScore"));
        Assert.True(Play.Shown("Continue"));
        Assert.Equal("100", Play.Text("SpendCoins"));
    }

    [Fact]
    public void AShieldTakesTheDamageFirstAndANewTopScoreShowsTheSticker()
    {
        Play.Game();
        string shield = Play.One("shield").name;
        // The shield absorbs damage first, so a 0.5 hit shows "+49.5".
        Play.Run("trigger JEEP shield#" + shield, "send GameController healthCalculate 0.5");
        Assert.Equal("+49.5", Play.Text("Shield"));
        // After 50 and then 0.5 more, the shield reads "+0" while health still shows "100". A 100
        // hit then brings health to "00.0".
        Play.Run("send GameController healthCalculate 50", "send GameController healthCalculate 0.5");
        Assert.Equal("+0", Play.Text("Shield"));
        Assert.Equal("100", Play.Text("Health"));
        Play.Run("send GameController healthCalculate 100");
        Assert.Equal("00.0", Play.Text("Health"));
        // Points is called directly for 300. The following death shows the new top-score sticker
        // with 300 and offers no continue.
        Play.Get<GameController>("GameController").Points(300, 0);
        Play.Run("send GameController healthCalculate 1", "seconds 2.1");
        Assert.True(Play.Shown("NewTopScore"));
        Assert.Equal("300", Play.Text("FailedMenu/TopScore"));
        Assert.False(Play.Shown("Continue"));
    }

    [Fact]
    public void PauseFreezesAndItsButtonsResumeRetryGoHomeAndQuit()
    {
        Play.Game();
        // Pause stops time, shows the pause menu and hides the controls. Resume undoes all three.
        Play.Run("send GameController Buttons pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Play.Shown("PauseMenu"));
        Assert.False(Play.Shown("Controls"));
        Play.Run("send GameController Buttons resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Play.Shown("PauseMenu"));
        // Escape followed by retry shows an interstitial ad and reloads scene 2 with the pause
        // menu hidden.
        string output = Play.Run("key Escape", "send GameController Buttons retry", "frames 2");
        Assert.Contains("[Unity Ads stand-in] show", output);
        Assert.Contains("interstitial shown", output);
        Assert.Equal(2, Application.loadedLevel);
        Assert.False(Play.Shown("PauseMenu"));
        Play.Run("send GameController Buttons pause", "send GameController Buttons home", "frames 2");
        Assert.Equal(1, Application.loadedLevel);
        // From the main menu, "Others play" re-enters gameplay. Pausing and quitting there sets
        // Engine.quit.
        Play.Run("send Others play", "frames 2", "send GameController Buttons pause", "send GameController Buttons quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TheFailedMenusButtonsRetryGoHomeAndQuit()
    {
        Play.Game();
        // Retry from the failed menu reloads scene 2, hides the menu and restores time scale 1.
        // Home then loads scene 1.
        Play.Run("seconds 5.1", "trigger JEEP Dead", "seconds 2.1", "send GameController Buttons retry", "frames 2");
        Assert.Equal(2, Application.loadedLevel);
        Assert.False(Play.Shown("FailedMenu"));
        Assert.Equal(1f, Time.timeScale);
        Play.Run("seconds 5.1", "trigger JEEP Dead", "seconds 2.1", "send GameController Buttons home", "frames 2");
        Assert.Equal(1, Application.loadedLevel);
        Play.Run("send Others play", "frames 2", "seconds 5.1", "trigger JEEP Dead", "seconds 2.1", "send GameController Buttons quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ContinueSpendsTheRunsCoinsAndBringsTheRunBackAtARisingPrice()
    {
        Play.Game();
        // This run kills a soldier, adds 350 points, takes 30 damage, picks up the shield and dies
        // after 10 seconds.
        Play.Run("seconds 10", "trigger SSF#" + Play.One("SSF").name + " JEEP", "send GameController Points 350",
                 "send GameController healthCalculate 30", "trigger JEEP shield#" + Play.One("shield").name, "trigger JEEP Dead", "seconds 2.1");
        float health = Play.Gc.myHealth;
        // The first continue reloads scene 2 with coins "260" and score "100". The shield, health
        // and timer carry over.
        Play.Run("send GameController Buttons continue", "frames 2");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal("260", Play.Text("Coins"));
        Assert.Equal("100", Play.Text("Score"));
        Play.Run("send GameController healthCalculate 0.5");
        Assert.Equal("+49.5", Play.Text("Shield"));
        // A second kill brings the score to 200, which also becomes TopScore.
        Play.Run("trigger SSF#" + Play.One("SSF").name + " JEEP");
        Assert.Equal("200", Play.Text("Score"));
        Assert.Equal(200, PlayerPrefs.GetInt("TopScore"));
        Assert.Equal(health / 100, Play.Get<Image>("HealthBar").fillAmount, 3);
        Assert.True(Play.Gc.timer > 10);
        Play.Run("trigger JEEP Dead", "seconds 2.1");
        // The next continue costs 200, so coins go from 260 + 10 = 270 to 70. A third death offers
        // no continue.
        Assert.Equal("200", Play.Text("SpendCoins"));
        Play.Run("send GameController Buttons continue", "frames 2");
        Assert.Equal("70", Play.Text("Coins"));
        Play.Run("trigger JEEP Dead", "seconds 2.1");
        Assert.False(Play.Shown("Continue"));
        // Retry resets both coins and score to "0".
        Play.Run("send GameController Buttons retry", "frames 2");
        Assert.Equal("0", Play.Text("Coins"));
        Assert.Equal("0", Play.Text("Score"));
    }
}
