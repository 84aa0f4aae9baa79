/*
 * Checks effect scripts: timed self-destruction of spawned clones, dead-body animator flags, wreck
 * break-up, mesh combining, render-queue changes, collision forwarding and a list-trimming
 * component. Named returns the first live object with an exact name, or null if none exists, so a
 * Null assertion means the object was destroyed. Explode enters gameplay and sends OnExplode to
 * the one ACDF object. The "tag#name" form used in commands picks one object by tag and name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectTests
{
    static GameObject Named(string name) { return Engine.Live().FirstOrDefault(g => g.name == name); }

    static void Explode()
    {
        Play.Game();
        Play.Run("send ACDF#" + Play.One("ACDF").name + " OnExplode");
    }

    [Fact]
    public void DestroyRemovesItsObjectAfterItsTime()
    {
        Play.Game();
        // The score pop-up must exist at 0.9 seconds and be gone by 1.1. The run-over body
        // outlives it and is gone by 5.1 seconds in total.
        Play.Run("trigger SSF#" + Play.One("SSF").name + " JEEP", "seconds 0.9");
        Assert.NotNull(Named("ScoreView(Clone)"));
        Play.Run("seconds 0.2");
        Assert.Null(Named("ScoreView(Clone)"));
        Assert.NotNull(Named("DeadBodyRunOver(Clone)"));
        Play.Run("seconds 4");
        Assert.Null(Named("DeadBodyRunOver(Clone)"));
    }

    [Fact]
    public void DeathSetsTheDeadBodysAnimator()
    {
        Play.Game();
        Play.Run("trigger SSF#" + Play.One("SSF").name + " JEEP", "frames 1");
        Animator anim = Named("DeadBodyRunOver(Clone)").GetComponent<Animator>();
        Assert.Equal(true, anim.parameters["Grounded"]);
        Assert.Equal(true, anim.parameters["Death_b"]);
        // DeathType_int may be either 1 or 2, so only membership is checked.
        Assert.Contains((int)anim.parameters["DeathType_int"], new[] { 1, 2 });
    }

    [Fact]
    public void DistructionBreaksTheWreckApartAndClearsItAway()
    {
        Explode();
        Play.Run("frames 1");
        GameObject rotor = Named("Rotor");
        // The rotor must be unparented and given a convex collider, mass 0.25, exactly one torque
        // of (10, 20, 30) and one explosion force.
        Assert.Null(rotor.transform.parent);
        Assert.True(rotor.GetComponent<MeshCollider>().convex);
        Rigidbody body = rotor.GetComponent<Rigidbody>();
        Assert.Equal(0.25f, body.mass);
        Assert.Equal(new Vector3(10, 20, 30), body.torques.Single());
        Assert.Single(body.explosions);
        Assert.NotNull(Named("Explosion(Clone)"));
        // The rotor is gone after 3.1 seconds while the explosion clone lasts. The clone is gone
        // two seconds later.
        Play.Run("seconds 3.1");
        Assert.Null(Named("Rotor"));
        Assert.NotNull(Named("Explosion(Clone)"));
        Play.Run("seconds 2");
        Assert.Null(Named("Explosion(Clone)"));
    }

    [Fact]
    public void MeshCombinedHidesTheLevelsRenderersAndRemovesItsFilters()
    {
        Play.Game();
        GameObject level = Play.Find("Level");
        Assert.All(level.GetComponentsInChildren<MeshRenderer>(), r => Assert.False(r.enabled));
        Assert.Empty(level.GetComponentsInChildren<MeshFilter>());
    }

    [Fact]
    public void FixShaderQueueRaisesEachRenderersQueueOnceAndTheProjectorsLater()
    {
        Explode();
        // A second OnExplode gives two Flash objects, each at queue 2001 after two frames. The
        // Scorch projector is still at 2000 then, and every Scorch reaches 2002 only 0.1 seconds
        // later.
        Play.Run("send ACDF#" + Play.One("ACDF").name + " OnExplode", "frames 2");
        GameObject[] flashes = Engine.Live().Where(g => g.name == "Flash").ToArray();
        Assert.Equal(2, flashes.Length);
        Assert.All(flashes, f => Assert.Equal(2001, f.GetComponent<MeshRenderer>().sharedMaterial.renderQueue));
        Assert.Equal(2000, Named("Scorch").GetComponent<Projector>().material.renderQueue);
        Play.Run("seconds 0.1");
        Assert.All(Engine.Live().Where(g => g.name == "Scorch"), s => Assert.Equal(2002, s.GetComponent<Projector>().material.renderQueue));
    }

    [Fact]
    public void OnStartSendCollisionHandsACollisionToTheEffectAtStartAndReEnable()
    {
        Explode();
        Assert.Contains("EffectSettings Explosion(Clone): collision", Play.Run("frames 1"));
        int collisions = 0;
        // The handler is attached after the start-time collision, so it counts only re-enable
        // events. Toggling Spark off and on must raise exactly one.
        Named("Explosion(Clone)").GetComponent<EffectSettings>().CollisionEnter += (s, e) => collisions++;
        GameObject spark = Named("Spark");
        spark.SetActive(false);
        spark.SetActive(true);
        Assert.Equal(1, collisions);
    }

    [Fact]
    public void TestingRemoves25After3Seconds()
    {
        Play.Menu();
        testing list = Object.FindObjectOfType<testing>();
        // In the menu the component's list starts as 0 through 29. After 3 seconds only 25 is
        // removed, leaving 29 entries.
        Assert.Equal(Enumerable.Range(0, 30), list.mylist);
        Play.Run("seconds 3");
        Assert.DoesNotContain(25, list.mylist);
        Assert.Equal(29, list.mylist.Count);
    }
}
