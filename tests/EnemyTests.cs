/*
 * Covers enemy spawning, AI movement, kills, pickups and level progression. Every spawned object
 * is named by the index of the spawn point it occupies. The tests parse those names to compare
 * positions and to match the index lists in LevelProgression, which shrink as points are used or
 * freed. Lp looks the component up on each access, and Tagged keeps only live objects that are
 * active in the hierarchy. Kills are checked for score, coins, pocket coins and a replacement
 * taken from a free point.
 */
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests
{
    static LevelProgression Lp { get { return Object.FindObjectOfType<LevelProgression>(); } }
    /// <summary>
    /// Objects inactive in the hierarchy are excluded, so disabled or destroyed-pending objects do
    /// not count toward placement.
    /// </summary>
    static GameObject[] Tagged(string tag) { return Engine.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

    /// <summary>Level 1's counts from data/LevelProgression.xml, each at its own spawn point named by index.</summary>
    [Fact]
    public void EnteringGamePlayPlacesEachKindAtDistinctSpawnPoints()
    {
        Play.Game();
        // Each tuple is the object tag, its spawn-point tag and the level 1 count. TCD expects
        // none at level 1.
        foreach (var (tag, point, count) in new[] { ("SF", "sp_SF", 1), ("SSF", "sp_SSF", 1), ("SDF", "sp_SDF", 1), ("TCS", "sp_TCS", 1), ("TCD", "sp_TCD", 0),
                                                    ("ACDF", "sp_ACDF", 1), ("TRUCK", "sp_Truck", 1), ("coins", "sp_c", 2), ("shield", "sp_s", 1) })
        {
            GameObject[] placed = Tagged(tag);
            Assert.Equal(count, placed.Length);
            // Distinct names prove no two objects share a spawn index.
            Assert.Equal(count, placed.Select(g => g.name).Distinct().Count());
            GameObject[] points = GameObject.FindGameObjectsWithTag(point);
            // The name is used as an index into the FindGameObjectsWithTag result, and the
            // object's position must equal that point's exactly.
            foreach (GameObject g in placed) Assert.Equal(points[int.Parse(g.name)].transform.position, g.transform.position);
        }
    }

    [Fact]
    public void ACountAboveTheSpawnPointsFillsEveryPoint()
    {
        // Writes a copy of the level data into a temporary folder with the sf count changed from 1
        // to 9.
        string folder = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(folder, "LevelProgression.xml"),
                          File.ReadAllText(Path.Combine(Scenes.DataFolder(), "LevelProgression.xml")).Replace("<sf>1</sf>", "<sf>9</sf>"));
        // Forces Play's static constructor to run now, before DOWNLOADS_ORIGIN is replaced below.
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Play).TypeHandle);
        string origin = System.Environment.GetEnvironmentVariable("DOWNLOADS_ORIGIN");
        // LevelDataServer.Start serves the folder and returns the origin. The previous value is
        // saved above and restored in finally.
        System.Environment.SetEnvironmentVariable("DOWNLOADS_ORIGIN", LevelDataServer.Start(folder));
        try
        {
            // A background thread with a 30-second join turns a hang into a failed assertion. It
            // also leaves the test process free to exit.
            Thread game = new Thread(() => Play.Game()) { IsBackground = true };
            game.Start();
            Assert.True(game.Join(30000), "entering gameplay hangs");
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("DOWNLOADS_ORIGIN", origin);
            Directory.Delete(folder, true);
        }
        // Asking for 9 soldiers where only 4 are placed means every available point is filled and
        // nothing blocks.
        Assert.Equal(4, Tagged("SF").Length);
    }

    [Fact]
    public void FiringSoldiersInRangeTurnAndShootAndFollowersChase()
    {
        Play.Game();
        Play.Run("seconds 5.1");
        Vector3 car = Play.Find("JEEP").transform.position;
        GameObject ssf = Play.One("SSF"), sf = Play.One("SF"), sdf = Play.One("SDF");
        // Offsets from the car place the static shooter in range and the follower behind the car.
        ssf.transform.position = car + new Vector3(10, 0, -10);
        sf.transform.position = car + new Vector3(-10, 0, -20);
        float health = Play.Gc.myHealth;
        string output = Play.Run("seconds 1.6");
        // Over 1.6 seconds of fire, health must drop by exactly 0.5, to 3 decimal places.
        Assert.Equal(health - 0.5f, Play.Gc.myHealth, 3);
        Assert.Contains("soldierFire", output);
        Assert.True(ssf.transform.rotation.eulerAngles.y != 0);
        Assert.Equal(true, ssf.GetComponent<Animator>().parameters["Shoot_b"]);
        // The follower's destination must be within 1 unit of the car, with Speed_f set to 1.
        Vector3 chased = sf.GetComponent<NavMeshAgent>().destination;
        Assert.True(Vector3.Distance(chased, Play.Find("JEEP").transform.position) < 1);
        Assert.Equal(1f, sf.GetComponent<Animator>().parameters["Speed_f"]);
        // Moved 500 units away, the follower's destination becomes its own position after one
        // frame, so it stops chasing.
        sf.transform.position = car + new Vector3(0, 0, -500);
        Play.Run("frames 1");
        Assert.Equal(sf.transform.position, sf.GetComponent<NavMeshAgent>().destination);
        Enemy walker = sdf.GetComponent<Enemy>();
        // The patrol destination is the current position plus points[index], and the index must
        // change within 3.1 seconds.
        Assert.Equal(sdf.transform.position + walker.points[walker.index], sdf.GetComponent<NavMeshAgent>().destination);
        int index = walker.index;
        Play.Run("seconds 3.1");
        Assert.NotEqual(index, walker.index);
        // Three times, the walker is brought into range for one frame and then sent 1000 units
        // away for 40 frames.
        for (int i = 0; i < 3; i++)
        {
            sdf.transform.position = Play.Find("JEEP").transform.position + new Vector3(10, 0, -10);
            Play.Run("frames 1");
            sdf.transform.position = Play.Find("JEEP").transform.position + new Vector3(0, 0, 1000);
            Play.Run("frames 40");
        }
        int steps = 0;
        // Over the next 540 frames the walker's index must advance exactly three times.
        for (int frame = 0; frame < 540; frame++)
        {
            index = walker.index;
            Play.Run("frames 1");
            if (walker.index != index) steps++;
        }
        Assert.Equal(3, steps);
    }

    [Fact]
    public void ABulletOrTheCarKillsASoldierForScoreAndCoinsAndItIsReplaced()
    {
        Play.Game();
        Play.Run("seconds 5.1", "send GameController gun true", "frames 20", "send GameController gun false");
        GameObject ssf = Play.One("SSF");
        // A bullet kill gives 100 score, 10 coins and 1010 pocket coins. It also leaves a shot
        // body, a score view reading "100" and a kill sound line.
        string output = Play.Run("trigger SSF#" + ssf.name + " bullet(Clone)", "frames 1");
        Assert.Contains(Engine.Live(), g => g.name == "DeadBodyShot(Clone)");
        Assert.Equal("100", Engine.Live().First(g => g.name == "ScoreView(Clone)").GetComponentInChildren<TextMesh>().text);
        Assert.Equal(100, Play.Gc.myScore);
        Assert.Equal(10, Play.Gc.myCoins);
        Assert.Equal(1010, PlayerPrefs.GetInt("CoinsInPocket"));
        Assert.Contains("[sound] GameController: kill", output);
        Assert.Single(Tagged("SSF"));
        // Assert.False on a GameObject uses Unity's implicit bool, which is false once the object
        // is destroyed.
        Assert.False(ssf);
        Assert.Single(Lp.SoldierStaticFiringList);
        // The replacement soldier takes the single index left in the list.
        Assert.Equal(Lp.SoldierStaticFiringList[0].ToString(), Play.One("SSF").name);
        // Running over the follower adds another 100 score, 200 in total, and 10 pocket coins,
        // 1020 in total.
        Play.Run("trigger SF#" + Play.One("SF").name + " JEEP", "frames 1");
        Assert.Contains(Engine.Live(), g => g.name == "DeadBodyRunOver(Clone)");
        Assert.Equal(200, Play.Gc.myScore);
        Assert.Equal(1020, PlayerPrefs.GetInt("CoinsInPocket"));
    }

    [Fact]
    public void OnceThePlayerIsDeadEveryEnemyStandsStill()
    {
        Play.Game();
        Play.Run("seconds 5.1");
        GameObject sf = Play.One("SF"), acdf = Play.One("ACDF");
        sf.transform.position = Play.Find("JEEP").transform.position + new Vector3(5, 0, -10);
        // After the Dead trigger, 30 frames later the follower's destination is its own position
        // and the chopper has not moved.
        Play.Run("trigger JEEP Dead", "frames 1");
        Vector3 chopper = acdf.transform.position;
        Play.Run("frames 30");
        Assert.Equal(sf.transform.position, sf.GetComponent<NavMeshAgent>().destination);
        Assert.Equal(chopper, acdf.transform.position);
    }

    [Fact]
    public void AttackHelicoptersShootBetween25AndRangeElsePatrolAndTransportsFly()
    {
        Play.Game();
        Play.Run("seconds 5.1");
        GameObject acdf = Play.One("ACDF"), tcs = Play.One("TCS");
        Vector3 car = Play.Find("JEEP").transform.position;
        // Thirty units up and forty back is inside firing range, so the chopper holds still and
        // deals 0.1 damage over 2.1 seconds.
        acdf.transform.position = car + new Vector3(0, 30, -40);
        float health = Play.Gc.myHealth;
        Play.Run("seconds 2.1");
        Assert.Equal(health - 0.1f, Play.Gc.myHealth, 3);
        Assert.Equal(car + new Vector3(0, 30, -40), acdf.transform.position);
        // Ten up and ten back is too close to fire, so within 10 frames the chopper moves off to
        // patrol, while the transport stays put.
        Vector3 near = Play.Find("JEEP").transform.position + new Vector3(0, 10, -10);
        acdf.transform.position = near;
        Play.Run("frames 10");
        Assert.NotEqual(near, acdf.transform.position);
        Vector3 transport = tcs.transform.position;
        Play.Run("frames 10");
        Assert.Equal(transport, tcs.transform.position);

        // A second game with Levels set to 2 and a retry reloads at level 2, where a TCD exists
        // and must move more than 4 units in 30 frames.
        Play.Game("string weaponPurchaseLMG unlocked");
        PlayerPrefs.SetInt("Levels", 2);
        Play.Run("send GameController Buttons pause", "send GameController Buttons retry", "frames 2", "seconds 5.1");
        GameObject tcd = Play.One("TCD");
        Vector3 start = tcd.transform.position;
        Play.Run("frames 30");
        Assert.True(Vector3.Distance(start, tcd.transform.position) > 4);
    }

    [Fact]
    public void ARocketFliesAndAHelicopterItHitsScoresLeavesAWreckAndIsReplaced()
    {
        Play.Game("string weaponPurchaseRL equip");
        // The rocket button is held for 1.1 seconds. The rocket then travels more than 9 units
        // toward negative z in 10 frames.
        Play.Run("seconds 5.1", "send GameController rocket true", "seconds 1.1", "send GameController rocket false");
        GameObject rocket = Play.Find("rocket(Clone)");
        Vector3 fired = rocket.transform.position;
        Play.Run("frames 10");
        Assert.True(fired.z - rocket.transform.position.z > 9);
        GameObject acdf = Play.One("ACDF");
        // A rocket hit scores 500 and 50 coins and destroys both the rocket and the chopper. It
        // leaves a wreck, and a replacement takes the only index left.
        Play.Run("trigger rocket(Clone) ACDF#" + acdf.name, "frames 1");
        Assert.Equal(500, Play.Gc.myScore);
        Assert.Equal(50, Play.Gc.myCoins);
        Assert.False(acdf);
        Assert.False(rocket);
        Assert.Contains(Engine.Live(), g => g.name == "ChopperWreck(Clone)");
        Assert.Single(Tagged("ACDF"));
        Assert.Equal(Lp.AttackChopperDynamicList.Single().ToString(), Play.One("ACDF").name);
    }

    [Fact]
    public void PickupsSpinGiveCoinsOrShieldAndFreeTheirOwnPoints()
    {
        Play.Game();
        GameObject coin = Play.One("coins");
        Quaternion turned = coin.transform.rotation;
        Play.Run("frames 3");
        // Three frames of spinning must change the rotation's quaternion y component.
        Assert.NotEqual(turned.y, coin.transform.rotation.y);
        int point = int.Parse(coin.name);
        // The coin gives 50 coins and 1050 pocket coins and removes its own index from CoinsList.
        Play.Run("trigger JEEP coins#" + coin.name, "frames 1");
        Assert.Equal(50, Play.Gc.myCoins);
        Assert.Equal(1050, PlayerPrefs.GetInt("CoinsInPocket"));
        Assert.DoesNotContain(point, Lp.CoinsList);
        Assert.False(coin);
        GameObject shield = Play.One("shield");
        // The shield sets shieldValue to 50 and the "shield" pref to "yes", without logging an
        // exception.
        string output = Play.Run("trigger JEEP shield#" + shield.name, "frames 1");
        Assert.Equal(50f, Play.Gc.shieldValue);
        Assert.Equal("yes", PlayerPrefs.GetString("shield"));
        Assert.DoesNotContain("Exception", output);
        Assert.False(shield);
        Assert.Empty(Lp.ShieldList);
        // The second coin empties both the live coins and CoinsList, with no replacement, and
        // brings pocket coins to 1100.
        Play.Run("trigger JEEP coins#" + Play.One("coins").name, "frames 1");
        Assert.Empty(Tagged("coins"));
        Assert.Empty(Lp.CoinsList);
        Assert.Equal(1100, PlayerPrefs.GetInt("CoinsInPocket"));
    }

    [Fact]
    public void AContinueRunPlacesNoPickups()
    {
        Play.Game();
        // The 300 points let the failed menu offer a continue. The continued run places no coins
        // or shields but still has one SF.
        Play.Run("send GameController Points 300", "seconds 5.1", "trigger JEEP Dead", "seconds 2.1", "send GameController Buttons continue", "frames 2");
        Assert.Empty(Tagged("coins"));
        Assert.Empty(Tagged("shield"));
        Assert.Single(Tagged("SF"));
    }

    [Fact]
    public void ScorePast2000RaisesTheLevelAndSpawnsUpToItsCounts()
    {
        Play.Game();
        // Four transport explosions raise Levels to 2, update the Level text and spawn up to level
        // 2's counts.
        for (int i = 0; i < 4; i++) Play.Run("send TCS#" + Play.One("TCS").name + " OnExplode", "frames 1");
        Assert.Equal(2, PlayerPrefs.GetInt("Levels"));
        Assert.Equal("2", Play.Get<Text>("Level").text);
        Assert.Equal(2, Tagged("SF").Length);
        Assert.Equal(2, Tagged("SSF").Length);
        Assert.Single(Tagged("TCD"));
        Assert.Single(Tagged("ACDF"));
        Assert.Equal(3, Tagged("coins").Length);
    }
}
