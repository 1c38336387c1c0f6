// Each test is a new run of the program: fresh prefs file, the engine reset, the game's and the
// stand-ins' statics back to their first values, then the example's Session.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Hra : IDisposable {
    static readonly List<(FieldInfo f, object v)> initial = typeof(MenuSystem).Assembly.GetTypes()
        .Concat(new[] { typeof(TapForTap), typeof(Everyplay), typeof(NerdFlurry), typeof(Brarozo.InAppPurchase.PurchaseController), typeof(UICamera) })
        .Where(t => !t.IsGenericTypeDefinition)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToList();

    protected string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
    protected Session s;
    protected Action beforeStart;
    HallOfFameServer wall;

    protected Hra() {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        Host.Reset();
    }

    /// <summary>A start of the program; the prefs file stays, so a second call is a restart.</summary>
    protected void Start(params string[] args) {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        Host.Reset();
        foreach (var (f, v) in initial) {
            (v as IList)?.Clear();
            f.SetValue(null, v);
        }
        TinyLootSDK.Library.TinyLoot.Instance.missionRunning = false;
        beforeStart?.Invoke();
        s = new Session(args);
    }

    protected string Run(params string[] lines) { return string.Concat(lines.Select(l => s.Run(l))); }

    /// <summary>Menu, Play, the first level's tutorial closed.</summary>
    protected string Play(params string[] args) {
        Start(args);
        return Run("click MENU Play", "wait 0.5", "click \"NINJA SYSTEM\" TutorialVypni");
    }

    /// <summary>The game starts on a jump, and the first level's enemy walks into the ninja.</summary>
    protected string Die() { return Run("wait 0.6", "press Jump", "wait 3"); }

    /// <summary>Played up to level n of the play order (0 = Level1), the tutorials already seen.</summary>
    protected void Level(int n, params string[] args) {
        foreach (string t in new[] { "SkokDvojity", "Hvezda", "Ostep", "Chytani", "Gravitace" }) PlayerPrefs.SetInt("tutorial" + t, 1);
        Start(args);
        Run("click MENU Play", "wait 0.1");
        Sys.jakyLevelHraju = n;
        Application.LoadLevel(Scenes.PlayOrder[n]);
        Run("wait 0.1");
    }

    protected static GameObject Go(string name) { return GameObject.Find(name); }
    protected static T Get<T>(string name) { return Go(name).GetComponent<T>(); }
    protected static string Text(string name) { return Get<UILabel>(name).text; }
    protected static bool On(string name) { return Go(name) != null; }
    protected static NinjaSystem Sys { get { return Get<NinjaSystem>("NINJA SYSTEM"); } }
    protected static GameObject Ninja { get { return GameObject.FindWithTag("Player"); } }
    protected static Ovladani Ov { get { return Ninja.GetComponent<Ovladani>(); } }
    protected static Engine Eng { get { return GameObject.FindWithTag("Engine").GetComponent<Engine>(); } }
    protected static int Enc(string key) { return EncryptedPlayerPrefs.GetInt(key); }
    protected static UnityEngine.SocialPlatforms.Local Social { get { return (UnityEngine.SocialPlatforms.Local) UnityEngine.Social.Active; } }

    protected static void Clean() { Assert.Empty(Host.errors); }

    /// <summary>The hall-of-fame stand-in on a free loopback port, as the proxy of the game's HTTP.</summary>
    protected HallOfFameServer Wall(bool up = true) {
        wall = new HallOfFameServer(0);
        var proxy = new System.Net.WebProxy("http://127.0.0.1:" + wall.Start());
        if (!up) wall.Stop();
        System.Net.Http.HttpClient.DefaultProxy = proxy;
        System.Net.WebRequest.DefaultWebProxy = proxy;
        return wall;
    }

    public void Dispose() {
        wall?.Stop();
        File.Delete(prefs);
    }
}
