// The four scenes, built in code as their scene files would hold them: objects, names, tags,
// components and inspector values. Prefabs are built once, taken out of the scene, and used by
// Instantiate.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each of the four scenes in code, registering a builder for each of indexes 0 to 3 with
/// Engine.AddScene. Obj creates a named object, optionally tagged, parented, placed and switched
/// off. Add attaches a component and then fills its fields, as inspector values would be. Templates
/// pass through Engine.Prefab, and the object it returns is stored in a script field. The menu and
/// play scenes share helpers: Carousel and Items build swipe lists with buy buttons, and PlayCanvas
/// gathers HUD and menu references in a PlayUi that PlayFields and Vehicle wire into GameController
/// and PlayerController.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene(0, "Loader", Loader);
        Engine.AddScene(1, "MainMenu", MainMenu);
        Engine.AddScene(2, "GamePlay", GamePlay);
        Engine.AddScene(3, "Demo", Demo);
    }

    /// <summary>The repo's data/ folder, looked for above the program and the working folder.</summary>
    public static string DataFolder()
    {
        // The program's own folder is tried first, then the working folder, each climbing to the
        // file system root. The first folder with data/LevelProgression.xml wins, and the
        // exception comes only when neither climb finds one.
        foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "data", "LevelProgression.xml"))) return Path.Combine(d.FullName, "data");
        throw new DirectoryNotFoundException("data/LevelProgression.xml");
    }

    static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (tag != null) go.tag = tag;
        // The parent is set before the position, so x, y and z are local to the parent; for a root
        // object they are world coordinates.
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        // Activity is set last; objects made with active: false, such as menus and sub-shops,
        // start hidden, and Find still reaches them when nothing active matches.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go, Action<T> set = null) where T : Component, new()
    {
        T c = go.AddComponent<T>();
        if (set != null) set(c);
        return c;
    }

    static GameObject Prefab(GameObject go) { return Engine.Prefab(go); }
    static Text Txt(string name, GameObject parent, string text = "") { return Add<Text>(Obj(name, parent), t => t.text = text); }
    static AudioClip Clip(string name) { return new AudioClip(name); }

    /// <summary>A button, with its label on a child Text (a buy button's label is its price).</summary>
    static GameObject Btn(string name, GameObject parent, string label = null, bool active = true)
    {
        // The label is a child named Text, so a button's label is reached by the path NAME/Text.
        GameObject b = Obj(name, parent, active: active);
        Add<Button>(b);
        if (label != null) Txt("Text", b, label);
        return b;
    }

    static void Loader()
    {
        // The nested Obj call makes slider a child of Canvas, and the loading bar starts empty.
        Image slider = Add<Image>(Obj("slider", Obj("Canvas")), i => i.fillAmount = 0);
        Add<GameMenu>(Obj("GameMenu"), m => m.slider = slider);
    }

    static void MainMenu()
    {
        GoogleAnalyticsV3 analytics = Add<GoogleAnalyticsV3>(Obj("GoogleAnalytics"));
        GameObject ads = Obj("GoogleMobileAdsImplement");
        // The award panel sits under AdsCanvas, a child of the ads object, and starts hidden; its
        // CallBacks text and GetReward button are built inside it.
        GameObject award = Obj("AwardPanel", Obj("AdsCanvas", ads), active: false);
        Add<GoogleMobileAdsImplement>(ads, g =>
        {
            g.AwardPanel = award;
            g.CallBacks = Txt("CallBacks", award);
            g.googleAnalyticsObj = analytics.gameObject;
        });
        Btn("GetReward", award);
        Progression();
        Add<testing>(Obj("testing"));

        GameObject canvas = Obj("Canvas");
        GameObject main = Obj("MainMenu", canvas);
        Text coins = Txt("EarnedCoins", main), top = Txt("TopScore", main);
        Add<Animator>(Obj("DropMenu", main));
        GameObject settings = Obj("Settings", canvas, active: false);
        Toggle sound = Add<Toggle>(Obj("Sound", settings)), music = Add<Toggle>(Obj("Music", settings));
        GameObject exit = Obj("ExitDialog", canvas, active: false);
        Btn("Yes", exit);
        Btn("No", exit);
        GameObject loading = Obj("Loading", canvas, active: false);
        // The shop is built before the Others carousel. Only Others gets the loading object and
        // the coin text, and it has no equip buttons.
        GameObject shop = Shop(canvas, main);
        Carousel("Others", main, new[] { "DESERT", "JUNGLE", "CITY" }, false, loading, coins.gameObject);
        Btn("Play", main);
        AudioSource musicSource = Add<AudioSource>(Obj("BackgroundMusic"));

        GameObject gc = Obj("GameController", tag: "GameController");
        Add<AudioSource>(gc);
        Add<GameController>(gc, c =>
        {
            c.EarnedCoins = coins; c.TopScore = top; c.Tsound = sound; c.Tmusic = music;
            // The menu array is ordered main menu, settings, exit dialog.
            c.menues = new[] { main, settings, exit };
            c.shopingsystems = shop; c.loading = loading; c.musics = musicSource;
            c.click = Clip("click"); c.boxPickup = Clip("boxPickup"); c.googleAnalyticsObj = analytics;
        });
    }

    static GameObject Shop(GameObject canvas, GameObject main)
    {
        GameObject root = Obj("shopingsystems", canvas);
        PuchasingInGame p = Add<PuchasingInGame>(root);
        p.Coins = Txt("ShopCoins", root);
        p.MainMenu = main;
        p.WeaponShop = Obj("WeaponSystem", root, active: false);
        // Prices pair with items by position: LMG 500, HMG 2000, RL 1500, URL 3000, BP 2500.
        p.Weapons = Items(Carousel("weaponPurchase", p.WeaponShop, new[] { "LMG", "HMG", "RL", "URL", "BP" }, true, null, null),
                          "500", "2000", "1500", "3000", "2500");
        p.VehicleShop = Obj("VehicleSystem", root, active: false);
        p.Vehicle = Items(Carousel("vehiclePurchase", p.VehicleShop, new[] { "JEEP", "APV", "TANK" }, true, null, null), "1000", "3000", "5000");
        p.EnvironmentShop = Obj("EnvironmentSystem", root, active: false);
        p.ENVIRONMENTS = Items(Carousel("ENVIRONMENTSPurchase", p.EnvironmentShop, new[] { "DESERT", "JUNGLE", "CITY" }, true, null, null),
                               "500", "2000", "3000");
        p.CoinsShop = Obj("CoinsSystem", root, active: false);
        // The coin shop gets an empty button array, and its carousel is built for swiping only,
        // with no buy or equip buttons.
        p.COINSPACKS = new Button[0];
        Carousel("coinPurchase", p.CoinsShop, new[] { "Pack1000", "Pack5000", "Pack10000" }, false, null, null);
        // Order of shops: weapons, vehicles, environments, coins.
        p.shops = new[] { p.WeaponShop, p.VehicleShop, p.EnvironmentShop, p.CoinsShop };
        return root;
    }

    /// <summary>A buy button named after each item, in that item's UI entry, its price on a child Text.</summary>
    static Button[] Items(Example3D carousel, params string[] prices)
    {
        // prices[i] goes to the i-th UI entry, so at least as many prices as entries are needed;
        // each buy button is named after its entry and starts active.
        return carousel.UI.Select((entry, i) => Btn(entry.name, entry, prices[i]).GetComponent<Button>()).ToArray();
    }

    static Example3D Carousel(string name, GameObject parent, string[] items, bool equip, GameObject loading, GameObject coins)
    {
        // Each carousel carries SwipeControl and two holders: Models for the 3D items, each at
        // local y 900, and Panels for their UI entries. There is one of each per item name, in the
        // same order.
        GameObject go = Obj(name, parent);
        SwipeControl swipe = Add<SwipeControl>(go);
        GameObject models = Obj("Models", go), panels = Obj("Panels", go);
        return Add<Example3D>(go, e =>
        {
            e.swipeCtrl = swipe;
            e.obj = items.Select(item => Obj(item, models, y: 900)).ToArray();
            e.UI = items.Select(item => Obj(item, panels)).ToArray();
            e.loading = loading; e.Coins = coins;
            e.StartSize = 0; e.EndSize = 0.5f; e.StartValueSize = 1; e.MinPosY = 0; e.MaxPosY = 1;
            // Only shop carousels get Equip and Equiped buttons, both hidden at first and labelled
            // with their own names.
            if (equip)
            {
                e.Equip = Btn("Equip", go, "Equip", false);
                e.Equiped = Btn("Equiped", go, "Equiped", false);
            }
        });
    }

    static void Progression()
    {
        // Each template is made once through Prefab and kept in a LevelProgression field; the
        // truck's collider and Truck script are added to the object Prefab returned.
        Add<LevelProgression>(Obj("LevelProgression"), lp =>
        {
            lp.Enemy_SoldierStaticFiring = Prefab(Soldier("SSF", Enemy.Enemies.Firing, Enemy.EnemiesBehavior.Static, Enemy.EnemiesMovement.Idle));
            lp.Enemy_SoldierFollowing = Prefab(Soldier("SF", Enemy.Enemies.NON_firing, Enemy.EnemiesBehavior.Dynamic, Enemy.EnemiesMovement.Run));
            lp.Enemy_SoldierDynamicFiring = Prefab(Soldier("SDF", Enemy.Enemies.Firing, Enemy.EnemiesBehavior.Dynamic, Enemy.EnemiesMovement.Walk));
            lp.Enemy_TransportChopperDynamic = Prefab(Chopper("TCD", ChoperSystem.choperTypes.TransportChoper, ChoperSystem.behaviour.Dynamic));
            lp.Enemy_TransportChopperStatic = Prefab(Chopper("TCS", ChoperSystem.choperTypes.TransportChoper, ChoperSystem.behaviour.Static));
            lp.Enemy_AttackChopperDynamic = Prefab(Chopper("ACDF", ChoperSystem.choperTypes.AttackChoper, ChoperSystem.behaviour.Dynamic));
            lp.Enemy_Truck = Prefab(Obj("Truck", tag: "TRUCK"));
            Add<BoxCollider>(lp.Enemy_Truck);
            Add<Truck>(lp.Enemy_Truck);
            lp.Pickup_Coins = Prefab(Pickup("coins", PickupsPowerUps.PickUps.CoinsBox));
            lp.Pickup_Shield = Prefab(Pickup("shield", PickupsPowerUps.PickUps.ShieldBox));
            // The health pickup keeps the Untagged tag, while the coin and shield pickups are
            // tagged coins and shield.
            lp.Pickup_Health = Prefab(Pickup("Untagged", PickupsPowerUps.PickUps.HealthBox));
            // size is 6 and each count array has six entries; health pickups count 0 in every
            // entry, and everything else counts 1.
            lp.size = 6;
            lp.SoldierStaticFiring_count = new[] { 1, 1, 1, 1, 1, 1 };
            lp.SoldierDynamicFiring_count = new[] { 1, 1, 1, 1, 1, 1 };
            lp.SoldierFollowing_count = new[] { 1, 1, 1, 1, 1, 1 };
            lp.TransportChopperStatic_count = new[] { 1, 1, 1, 1, 1, 1 };
            lp.TransportChopperDynamic_count = new[] { 1, 1, 1, 1, 1, 1 };
            lp.AttackChopperDynamic_count = new[] { 1, 1, 1, 1, 1, 1 };
            lp.Truck_count = new[] { 1, 1, 1, 1, 1, 1 };
            lp.coinCount = new[] { 1, 1, 1, 1, 1, 1 };
            lp.healthCount = new[] { 0, 0, 0, 0, 0, 0 };
            lp.shieldCount = new[] { 1, 1, 1, 1, 1, 1 };
        });
    }

    static GameObject Soldier(string tag, Enemy.Enemies type, Enemy.EnemiesBehavior behave, Enemy.EnemiesMovement movement)
    {
        // The tag passed in, SSF, SF or SDF, matches the suffix of the sp_ spawn point tags made
        // in GamePlay.
        GameObject go = Obj("Soldier", tag: tag);
        Add<BoxCollider>(go, c => c.isTrigger = true);
        Add<Animator>(go);
        Add<NavMeshAgent>(go);
        Add<AudioSource>(go);
        GameObject flash = Obj("MuzzleFlash", go, y: 1.5f);
        // The score popup is a separate root object, not a child of the soldier, with a TextMesh
        // child and a Destroy time of 1; it becomes the template in Enemy.scoreView.
        GameObject scoreView = Obj("ScoreView");
        Add<Destroy>(scoreView, d => d.time = 1);
        Add<TextMesh>(Obj("Text", scoreView));
        Add<Enemy>(go, e =>
        {
            e.myObj = go; e.EnemyType = type; e.Behave = behave; e.Movement = movement;
            e.fireDelay = 1.5f; e.unitRange = 60; e.Score = 100; e.Coins = 10; e.WeaponAnimInt = 1;
            // DeadBody index 0 is the shot body and index 1 the run-over body.
            e.DeadBody = new[] { Prefab(DeadBody("DeadBodyShot")), Prefab(DeadBody("DeadBodyRunOver")) };
            e.scoreView = Prefab(scoreView);
            e.FireSound = Clip("soldierFire");
            e.muzzleFireEffect = flash;
            // Three offsets of 5 units: (5, 0, 0), (0, 0, 5) and (-5, 0, 0).
            e.points = new[] { new Vector3(5, 0, 0), new Vector3(0, 0, 5), new Vector3(-5, 0, 0) };
        });
        return go;
    }

    static GameObject DeadBody(string name)
    {
        GameObject go = Obj(name);
        Add<Animator>(go);
        Add<Death>(go);
        Add<Destroy>(go, d => d.time = 5);
        return go;
    }

    static GameObject Chopper(string tag, ChoperSystem.choperTypes type, ChoperSystem.behaviour movement)
    {
        GameObject go = Obj("Chopper", tag: tag);
        Add<BoxCollider>(go);
        Add<AudioSource>(go);
        GameObject flash = Obj("MuzzleFlash", go);
        Add<ChoperSystem>(go, c =>
        {
            // A chopper is worth 500 score and 50 coins against a soldier's 100 and 10, with range
            // 150 against the soldier's unitRange of 60.
            c.Choper = type; c.Movement = movement; c.score = 500; c.coins = 50; c.fireDelay = 2; c.range = 150;
            // Four unit offsets around the origin: +Z, +X, -Z, -X.
            c.points = new[] { new Vector3(0, 0, 1), new Vector3(1, 0, 0), new Vector3(0, 0, -1), new Vector3(-1, 0, 0) };
            c.deadbody = Prefab(Wreck());
            c.muzzleFireEffect = flash;
            c.FireSound = Clip("chopperFire");
        });
        return go;
    }

    /// <summary>A helicopter's wreck: parts that break away, and an explosion effect.</summary>
    static GameObject Wreck()
    {
        GameObject go = Obj("ChopperWreck");
        GameObject[] parts = new[] { "Rotor", "Tail", "Cabin" }.Select(n => Obj(n, go)).ToArray();
        foreach (GameObject part in parts) Add<MeshRenderer>(part);
        // The explosion is its own root object and becomes a template; the wreck keeps only that
        // reference, in Distruction.explosion.
        GameObject explosion = Obj("Explosion");
        Add<EffectSettings>(explosion);
        GameObject flash = Obj("Flash", explosion), scorch = Obj("Scorch", explosion);
        // The flash and scorch materials are named so Inspect shows them with their render queue;
        // the scorch's FixShaderQueue has AddQueue 2, and the flash's keeps the default.
        Add<MeshRenderer>(flash, r => r.sharedMaterial = new Material("ExplosionFlash"));
        Add<FixShaderQueue>(flash);
        Add<Projector>(scorch, p => p.material = new Material("ScorchDecal"));
        Add<FixShaderQueue>(scorch, f => f.AddQueue = 2);
        GameObject spark = Obj("Spark", explosion);
        Add<OnStartSendCollision>(spark);
        Add<Destroy>(spark, d => d.time = 2);
        Add<Distruction>(go, d =>
        {
            d.parts = parts;
            d.explosion = Prefab(explosion);
        });
        return go;
    }

    static GameObject Pickup(string tag, PickupsPowerUps.PickUps kind)
    {
        // A pickup is named after its kind, e.g. CoinsBox, and tagged by the caller.
        GameObject go = Obj(kind.ToString(), tag: tag);
        Add<BoxCollider>(go, c => c.isTrigger = true);
        Add<MeshRenderer>(go);
        Add<ParticleSystem>(Obj("Particles", go));
        Add<PickupsPowerUps>(go, p =>
        {
            p.PickUpType = kind; p.coinPack = 50; p.healthPack = 100; p.shieldPack = 50;
        });
        return go;
    }

    /// <summary>The HUD, the controls and the menus of the gameplay and demo scenes.</summary>
    class PlayUi
    {
        /// <summary>
        /// PlayCanvas fills these references and PlayFields and Vehicle read them, so one PlayUi
        /// wires a scene's controller and all its cars to the same HUD.
        /// </summary>
        public Text coins, score, health, time, level, shield, timer, topScore, pocket, price;
        public Image bar;
        public GameObject hud, alert, controls, gun, rocket, bomb, steer, left, right, pause, failed, sticker, cont, loading;
    }

    static PlayUi PlayCanvas()
    {
        PlayUi u = new PlayUi();
        GameObject canvas = Obj("Canvas");
        u.hud = Obj("Hud", canvas);
        // HUD texts start at 0 coins and score, 100 health, 0:00 time, level 1, +0 shield and a
        // start timer of 1.
        u.coins = Txt("Coins", u.hud, "0"); u.score = Txt("Score", u.hud, "0"); u.health = Txt("Health", u.hud, "100");
        u.time = Txt("GameTime", u.hud, "0:00"); u.level = Txt("Level", u.hud, "1"); u.shield = Txt("Shield", u.hud, "+0");
        u.timer = Txt("StartTimer", u.hud, "1");
        u.bar = Add<Image>(Obj("HealthBar", u.hud));
        u.alert = Obj("Alert", u.hud, active: false);
        u.controls = Obj("Controls", canvas);
        u.gun = Btn("ShootGun", u.controls); u.rocket = Btn("ShootRocket", u.controls); u.bomb = Btn("ShootBomb", u.controls);
        u.steer = Obj("SteerButtons", u.controls);
        u.left = Btn("Left", u.steer); u.right = Btn("Right", u.steer);
        // Pause, failed, continue and loading menus start hidden; the failed menu holds the top
        // score, the pocket coins and a hidden NewTopScore sticker.
        u.pause = Obj("PauseMenu", canvas, active: false);
        u.failed = Obj("FailedMenu", canvas, active: false);
        u.topScore = Txt("TopScore", u.failed); u.pocket = Txt("PocketCoins", u.failed);
        u.sticker = Obj("NewTopScore", u.failed, active: false);
        u.cont = Obj("Continue", canvas, active: false);
        u.price = Txt("SpendCoins", u.cont);
        u.loading = Obj("Loading", canvas, active: false);
        return u;
    }

    static void PlayFields(GameController c, PlayUi u, GameObject[] cars)
    {
        // The first car's PlayerController becomes pc, so cars needs at least one element; both
        // play scenes put JEEP first.
        c.vehicle = cars; c.pc = cars[0].GetComponent<PlayerController>();
        c.Coins = u.coins; c.Score = u.score; c.Health = u.health; c.GameTime = u.time; c.healthBar = u.bar;
        c.ShootGun = u.gun; c.ShootRocket = u.rocket; c.ShootBomb = u.bomb; c.leftMove = u.left; c.rightMove = u.right;
        c.myLevel = u.level; c.controlers = u.controls; c.spendCoins = u.price;
        // The menu array is ordered HUD, pause, failed, loading, continue.
        c.menues = new[] { u.hud, u.pause, u.failed, u.loading, u.cont };
        c.topScoreInGame = u.topScore; c.sticker = u.sticker; c.coinInGame = u.pocket; c.shieldText = u.shield; c.loading = u.loading;
        // Each call makes a new BackgroundMusic root object with its own AudioSource.
        c.musics = Add<AudioSource>(Obj("BackgroundMusic"));
        c.click = Clip("click"); c.boxPickup = Clip("boxPickup"); c.EnemyKillSound = new[] { Clip("kill1"), Clip("kill2") };
    }

    static GameObject Vehicle(string name, bool active, PlayUi u, GameObject bullet, GameObject rocket, GameObject bomb)
    {
        // Vehicles are tagged Player, and only the one passed active true starts visible.
        GameObject v = Obj(name, tag: "Player", active: active);
        Add<BoxCollider>(v);
        Add<AudioSource>(v);
        GameObject body = Obj("Body", v);
        GameObject[] wheels = new[] { "Wheel_FL", "Wheel_FR", "Wheel_RL", "Wheel_RR" }.Select(w => Obj(w, body)).ToArray();
        GameObject[] parts = new[] { "Hood", "Doors", "Roof", "Bumper" }.Select(p => Add<MeshRenderer>(Obj(p, body)).gameObject).ToArray();
        // Muzzles, flash and aim sit on -Z, the direction the road runs. Muzzles and flash start
        // inactive 2 and 2.5 units out, and the aim point is 40 units out.
        GameObject[] muzzles = new[] { "GunMuzzle", "RocketMuzzle", "BombMuzzle" }.Select(m => Obj(m, v, active: false, y: 1, z: -2)).ToArray();
        GameObject flash = Obj("MuzzleFlash", v, active: false, y: 1, z: -2.5f);
        GameObject aim = Obj("Aim", v, y: 1, z: -40);
        // The camera shaker's Animator starts disabled.
        Animator shaker = Add<Animator>(Obj("CameraShaker", v), a => a.enabled = false);
        GameObject fire = Obj("DestroyFire", v);
        Add<PlayerController>(v, p =>
        {
            p.speed = 20; p.fireDelay = 0.2f;
            p.wheel_FL = wheels[0]; p.wheel_FR = wheels[1]; p.wheel_RL = wheels[2]; p.wheel_RR = wheels[3];
            p.body = body; p.parts = parts; p.muzzle = muzzles; p.muzzleFireEffect = flash; p.aim = aim;
            p.bullet = bullet; p.rocket = rocket; p.bomb = bomb;
            p.CameraShaker = shaker; p.btnControls = u.steer; p.alert = u.alert; p.DestroyFire = fire; p.startTimer = u.timer;
            p.EngineStart = Clip("engineStart"); p.Accidentsound = Clip("accident"); p.firing = Clip("firing"); p.missileFireSound = Clip("missile");
            // The same names, in the same order, as the weapon shop carousel.
            p.weapons = new[] { "LMG", "HMG", "RL", "URL", "BP" };
        });
        return v;
    }

    static GameObject Shot(string name)
    {
        GameObject go = Obj(name, tag: "PlayerBullet");
        Add<BoxCollider>(go, c => c.isTrigger = true);
        // Only the bomb falls under gravity, and only the rocket gets a Rocket script moving it at
        // 60 units a second; all three shots are tagged PlayerBullet and carry a Destroy time of
        // 3.
        Add<Rigidbody>(go, r => r.useGravity = name == "bomb");
        Add<Destroy>(go, d => d.time = 3);
        if (name == "rocket") Add<Rocket>(go, r => r.speed = 60);
        return Prefab(go);
    }

    static GameObject[] Cars(PlayUi u, params string[] names)
    {
        // One set of shot templates is shared by every car in the scene; only JEEP starts active.
        GameObject bullet = Shot("bullet"), rocket = Shot("rocket"), bomb = Shot("bomb");
        return names.Select(n => Vehicle(n, n == "JEEP", u, bullet, rocket, bomb)).ToArray();
    }

    static void GamePlay()
    {
        GoogleAnalyticsV3 analytics = Add<GoogleAnalyticsV3>(Obj("GoogleAnalytics"));
        PlayUi u = PlayCanvas();
        GameObject level = Obj("Level");
        foreach (string part in new[] { "Road", "Rocks", "Trees" })
        {
            GameObject p = Obj(part, level);
            Add<MeshRenderer>(p);
            Add<MeshFilter>(p);
        }
        // MeshCombined goes on the Level parent, whose Road, Rocks and Trees children each carry a
        // MeshRenderer and a MeshFilter.
        Add<MeshCombined>(level);
        // Limits is a trigger at x 12, and Dead is a trigger 1000 units down the road at z -1000.
        Add<BoxCollider>(Obj("Limits", tag: "Limits", x: 12), c => c.isTrigger = true);
        Add<BoxCollider>(Obj("Dead", tag: "Dead", z: -1000), c => c.isTrigger = true);
        GameObject fence = Obj("fence_01", x: 10, z: -30);
        Add<BoxCollider>(fence);
        Add<Rigidbody>(fence);
        // Soldier, truck, coin and shield points lie on the ground, while chopper points are at y
        // 40; coin points have x 0, so they all stay on the centre line.
        SpawnPoints("sp_SF", 4, 6); SpawnPoints("sp_SSF", 4, 8); SpawnPoints("sp_SDF", 3, 10);
        SpawnPoints("sp_TCS", 2, 0, 40); SpawnPoints("sp_TCD", 2, 20, 40); SpawnPoints("sp_ACDF", 3, 30, 40);
        SpawnPoints("sp_Truck", 2, 3); SpawnPoints("sp_c", 6, 0); SpawnPoints("sp_s", 3, 2);
        GameObject[] cars = Cars(u, "JEEP", "APV", "TANK");
        GameObject gc = Obj("GameController", tag: "GameController");
        Add<AudioSource>(gc);
        Add<GameController>(gc, c =>
        {
            PlayFields(c, u, cars);
            c.googleAnalyticsObj = analytics;
        });
    }

    /// <summary>Spawn points along the road ahead (-Z), alternating sides.</summary>
    static void SpawnPoints(string tag, int count, float x, float y = 0)
    {
        // For ("sp_SF", 4, 6) this makes sp_SF_0 at (6, 0, -80), sp_SF_1 at (-6, 0, -140), sp_SF_2
        // at (6, 0, -200) and sp_SF_3 at (-6, 0, -260).
        for (int i = 0; i < count; i++)
            Obj(tag + "_" + i, tag: tag, x: i % 2 == 0 ? x : -x, y: y, z: -80 - 60 * i);
    }

    static GameObject Place(GameObject go, string name, float x, float z)
    {
        go.name = name;
        // Only world x and z change; the object's own y is kept, so a soldier stays at 0.
        go.transform.position = new Vector3(x, go.transform.position.y, z);
        return go;
    }

    static void Demo()
    {
        PlayUi u = PlayCanvas();
        // Demo and PopUpNext hang under the canvas that holds Hud, and PopUpNext starts hidden.
        GameObject demo = Obj("Demo", u.hud.transform.parent.gameObject);
        Btn("StartDemo", demo, "Start");
        GameObject popUp = Obj("PopUpNext", u.hud.transform.parent.gameObject, active: false);
        Btn("Next", popUp, "Play the full game");
        Add<BoxCollider>(Obj("Limits", tag: "Limits", x: 12), c => c.isTrigger = true);
        // The demo has a single car, with LMG and RL switched on directly in its controller.
        GameObject[] cars = Cars(u, "JEEP");
        PlayerController pc = cars[0].GetComponent<PlayerController>();
        pc.LMG = true;
        pc.RL = true;
        // Even i gives a static SSF at x 8, odd i a dynamic SDF at x -8, and z = -100 - 80i, so
        // the five soldiers run from z -100 to z -420. These are live objects, not templates.
        for (int i = 0; i < 5; i++)
            Place(Soldier(i % 2 == 0 ? "SSF" : "SDF", Enemy.Enemies.Firing, i % 2 == 0 ? Enemy.EnemiesBehavior.Static : Enemy.EnemiesBehavior.Dynamic,
                          Enemy.EnemiesMovement.Walk), "Soldier" + (i + 1), i % 2 == 0 ? 8 : -8, -100 - 80 * i);
        // The first two are attack choppers and the last two transport choppers, alternating x 30
        // and -30 at z -200, -350, -500 and -650.
        for (int i = 0; i < 4; i++)
            Place(Chopper(i < 2 ? "ACDF" : "TCD", i < 2 ? ChoperSystem.choperTypes.AttackChoper : ChoperSystem.choperTypes.TransportChoper,
                          ChoperSystem.behaviour.Dynamic), "Chopper" + (i + 1), i % 2 == 0 ? 30 : -30, -200 - 150 * i);
        GameObject gc = Obj("GameController", tag: "GameController");
        Add<AudioSource>(gc);
        // popUpNext and demo are assigned only in this scene; GamePlay assigns the analytics
        // object instead.
        Add<GameController>(gc, c =>
        {
            PlayFields(c, u, cars);
            c.popUpNext = popUp; c.demo = demo;
        });
    }
}
