// Starts the game as a fresh process would, through the example's scenes and commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    static readonly string prefsFile = Path.GetTempFileName();

    static Play()
    {
        AppDomain.CurrentDomain.ProcessExit += (s, e) => File.Delete(prefsFile);
        Scenes.Register();
        Environment.SetEnvironmentVariable("DOWNLOADS_ORIGIN", LevelDataServer.Start(Scenes.DataFolder()));
    }

    /// <summary>The scripts' and stand-ins' statics as at process start, the prefs file holding these lines (null: as the last run left it), then scene 0.</summary>
    public static void Start(params string[] prefs)
    {
        foreach (Type t in typeof(GameController).Assembly.GetTypes()
                     .Where(t => t.Namespace != "UnityEngine" && !t.IsDefined(typeof(CompilerGeneratedAttribute)) && !t.IsGenericTypeDefinition))
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .Where(f => !f.IsLiteral && !f.IsInitOnly))
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        // the field initializers that are not zero (the runtime does not run a type initializer twice)
        typeof(GameController).GetField("counter", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 1);
        UnityEngine.Advertisements.Advertisement.result = UnityEngine.Advertisements.ShowResult.Finished;
        Heyzap.HZIncentivizedAd.fill = true;
        Heyzap.HZIncentivizedAd.result = "incentivized_result_complete";
        UnityEngine.Random.InitState(7);
        if (prefs != null)
        {
            File.WriteAllLines(prefsFile, prefs);
            Environment.SetEnvironmentVariable("GAME_PREFS", prefsFile);
        }
        Engine.Start();
    }

    /// <summary>A start that goes from the loader to the main menu, with the level data downloaded.</summary>
    public static string Menu(params string[] prefs)
    {
        Start(new[] { "string Demo no" }.Concat(prefs).ToArray());
        string output = Run("frames 20");
        for (int i = 0; i < 300 && PlayerPrefs.GetString("xmlLoaded") != "Yes"; i++) output += Run("frames 1");
        return output;
    }

    /// <summary>From the main menu's Play into scene 2 with JEEP, LMG and DESERT equipped.</summary>
    public static string Game(params string[] prefs)
    {
        string output = Menu(new[] { "string vehiclePurchaseJEEP equip", "string weaponPurchaseLMG equip", "string ENVIRONMENTSPurchaseDESERT equip",
                                     "string Totorail Yes", "int CoinsInPocket 1000" }.Concat(prefs).ToArray());
        return output + Run("send Others play", "frames 2");
    }

    /// <summary>Runs example commands and returns what they printed.</summary>
    public static string Run(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string c in commands) Host.Exec(c);
        }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    public static GameObject Find(string spec) { return Host.Find(spec); }
    public static bool Shown(string spec) { return Host.Find(spec).activeInHierarchy; }
    public static string Text(string spec) { return Get<UnityEngine.UI.Text>(spec).text; }
    public static GameController Gc { get { return Get<GameController>("GameController"); } }
    public static GameObject One(string tag) { return Engine.Live().First(g => g.tag == tag && g.activeInHierarchy); }
    public static T Get<T>(string spec) where T : Component { return Host.Find(spec).GetComponent<T>(); }
}
