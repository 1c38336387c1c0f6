// Starts the game on the engine stand-in, as the Unity player would: registers the scenes, loads
// "Menu" and runs the frames, driven by typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Brarozo.InAppPurchase;
using TinyLootSDK.Library;

/// <summary>
/// Keeps one game running between commands: the constructor sets up the static Host and loads the
/// first scene, and each Run call then works on that same shared state, so two Sessions would share
/// one game.
/// </summary>
public class Session {
    /// <summary>Options: --platform NAME (Android by default), --gamepad NAME (a joystick, may be
    /// given more than once), --user NAME (the signed-in name), --scene NAME (the scene started,
    /// Menu by default). Resets nothing.</summary>
    public Session(string[] args) {
        // The platform is reset on every construction, before the options are read, so a
        // --platform option always wins over this default.
        Application.platform = RuntimePlatform.Android;
        var pads = new List<string>();
        string scene = "Menu";
        // Options are read as name/value pairs. A last name with no value is dropped, and an
        // unknown name skips its value: "--gamepad X --user" gives one pad, X, and leaves the user
        // unset.
        for (int i = 0; i + 1 < args.Length; i += 2) {
            // Enum.Parse throws on a name that is not a RuntimePlatform member, and nothing here
            // catches it, so the session does not start.
            if (args[i] == "--platform") Application.platform = Enum.Parse<RuntimePlatform>(args[i + 1]);
            else if (args[i] == "--gamepad") pads.Add(args[i + 1]);
            else if (args[i] == "--user") Host.userName = args[i + 1];
            else if (args[i] == "--scene") scene = args[i + 1];
        }
        // The joystick list is replaced as a whole, so it is empty when no --gamepad is given.
        Host.joysticks = pads.ToArray();
        // Scenes must be registered before LoadLevel can look up a scene by its name.
        Scenes.Register();
        Application.LoadLevel(scene);
        // One frame runs before the first command, so that command already sees the loaded scene
        // after a frame.
        Host.Frame();
    }

    /// <summary>Runs one command and returns what it printed, the game's own prints included.</summary>
    public string Run(string line) {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        // While the command runs, every Console write, the game's own included, goes into output
        // rather than to the real console.
        Console.SetOut(output);
        try {
            Do(line.Trim());
        } catch (Exception e) {
            // A failing command becomes one "error:" line in its own output, and the loop in Main
            // keeps reading.
            Console.WriteLine("error: " + e.Message);
        } finally {
            // The real writer is put back even after an exception, so Main's Console.Write reaches
            // the terminal.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    void Do(string line) {
        // Run has already trimmed the line, so an empty or all-space line gives no words and
        // prints nothing.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // rest is everything after the first word with its inner spaces kept: "press Skok" gives
        // "Skok".
        string rest = line.Substring(w[0].Length).Trim();
        switch (w[0]) {
            case "wait":
                // Seconds become frames at 60 a second, rounded: "wait 0.5" runs 30 frames, and
                // zero or a negative time runs none. The loop stops early once the game has quit.
                for (int n = (int) Math.Round(Number(rest) * 60f); n > 0 && !Host.quit; n--) Host.Frame();
                break;
            case "press": Host.Press(rest); break;
            case "release": Host.Release(rest); break;
            case "axis": Host.axis = Number(rest); break;
            case "touch": Host.touchCount = int.Parse(rest); break;
            // All words between "click" and the last word name the object, and the last word is
            // the method: "click MENU MusicToggle" flips the toggle and calls MusicToggle on MENU.
            case "click": Click(Name(w[1..^1]), w[^1]); break;
            case "type": Type(w); break;
            case "show": Show(); break;
            // Application.Quit is called only the first time, so a second quit prints nothing.
            case "quit": if (!Host.quit) Application.Quit(); break;
            default: Console.WriteLine("commands: wait S, press NAME, release NAME, axis V, touch N, click OBJECT METHOD, type OBJECT TEXT, show, quit"); break;
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same on every machine. Bad text throws, and Run
    /// reports it as an error.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
    /// <summary>
    /// Only quotes at the two ends are stripped, so a name can be written in quotes: "\"Panel
    /// hlavni\"" gives Panel hlavni.
    /// </summary>
    static string Name(string[] words) { return string.Join(" ", words).Trim('"'); }

    // What an NGUI button does: its handler is called on the object that holds it. A clicked toggle
    // flips first, as NGUI's toggle does before it calls its handler.
    static void Click(string name, string method) {
        GameObject target = GameObject.Find(name);
        if (target == null) { Console.WriteLine("no object " + name); return; }
        // The toggle is found by the method's name, so a toggle flips only when the handler is
        // named after a toggle object. The flip comes before SendMessage, so the handler reads the
        // new value.
        UIToggle toggle = GameObject.Find(method)?.GetComponent<UIToggle>();
        if (toggle != null) toggle.value = !toggle.value;
        target.SendMessage(method);
    }

    // The object's name is the longest run of words after "type" that names a label on screen.
    static void Type(string[] w) {
        // The longest run of words is tried first: for "type Label nick Bob", "Label nick Bob" is
        // tried before "Label nick", which matches, and the label gets "Bob". When every word
        // names the label, its text becomes empty.
        for (int i = w.Length; i > 1; i--) {
            UILabel label = GameObject.Find(Name(w[1..i]))?.GetComponent<UILabel>();
            if (label != null) { label.text = string.Join(" ", w[i..]); return; }
        }
        Console.WriteLine("no label in: " + string.Join(" ", w[1..]));
    }

    static string List<T>(IEnumerable<T> items, string separator = ", ") {
        // A null list prints as nothing, so a missing purchase controller shows "paid []".
        return items == null ? "" : string.Join(separator, items);
    }

    static void Line<T>(string title, IEnumerable<T> items, string separator = " ") {
        // A title with no items prints no line at all. Unlike List, this method needs a non-null
        // sequence.
        if (items.Any()) Console.WriteLine(title + ": " + List(items, separator));
    }

    static string At(GameObject g) {
        Vector3 p = g.transform.position;
        // Two decimals in the invariant culture: a position of (1.234, -0.5) prints "1.23,-0.50".
        return FormattableString.Invariant($"{p.x:F2},{p.y:F2}");
    }

    static string Rot(GameObject g) {
        // The z angle is rounded to whole degrees and folded into 0 to 359: -90 gives 270, and
        // 359.6 rounds to 360, which folds to 0 and prints nothing.
        float z = (MathF.Round(g.transform.eulerAngles.z) % 360f + 360f) % 360f;
        return z == 0f ? "" : FormattableString.Invariant($" rot {z:F0}");
    }

    static bool Drawn(GameObject g) {
        SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
        // && binds tighter than ||, so an object counts as drawn when it has an enabled sprite, or
        // when it has a particle system whatever its sprite.
        return sprite != null && sprite.enabled || g.GetComponent<ParticleSystem>() != null;
    }

    static bool Under(GameObject g, GameObject root) {
        // The walk starts at the parent, so an object is never counted as under itself.
        for (Transform t = g.transform.parent; t != null; t = t.parent) if (t.gameObject == root) return true;
        return false;
    }

    /// <summary>What the screen shows and what the stand-ins hold. Panels are the objects whose
    /// name says "panel", as the scenes name them; the HUD's other widgets are its sprites and
    /// sliders; things are the level's drawn objects.</summary>
    static void Show() {
        // Only objects active in the hierarchy are kept, so an active child of an inactive panel
        // is left out of every list below.
        List<GameObject> on = Host.Objects.Where(g => g.activeInHierarchy).ToList();
        Console.WriteLine("scene " + Application.loadedLevelName + " (" + Application.loadedLevel + ") time " + Time.time.ToString("F2", CultureInfo.InvariantCulture)
            + (Time.timeScale != 1f ? " timeScale " + Time.timeScale.ToString("F2", CultureInfo.InvariantCulture) : "")
            + (Camera.main != null ? " camera " + Camera.main.orthographicSize.ToString("F2", CultureInfo.InvariantCulture) : ""));
        // The name is matched without regard to case, so "Panel hlavni" and "Pause panel" both
        // count.
        Line("panels", on.Where(g => g.name.ToLowerInvariant().Contains("panel")).Select(g => g.name), " | ");
        Line("buttons", on.Select(g => g.GetComponent<UIButton>()).Where(b => b != null).Select(b => b.name + (b.isEnabled ? "" : "(off)")));
        Line("labels", on.Select(g => g.GetComponent<UILabel>()).Where(l => l != null).Select(l => l.name + "=" + l.text.Replace("\n", "\\n")), " | ");
        Line("toggles", on.Select(g => g.GetComponent<UIToggle>()).Where(t => t != null).Select(t => t.name + "=" + (t.value ? "on" : "off")));
        NinjaSystem run = GameObject.FindWithTag("NinjaSystem")?.GetComponent<NinjaSystem>();
        // The HUD list leaves out buttons, which are listed above, and adds each active gravity
        // widget, whose arrow is read from the sign of its y scale.
        if (run != null)
            Line("hud", on.Where(g => Under(g, run.inGamePanel) && g.GetComponent<UIButton>() == null && (Drawn(g) || g.GetComponent<UISlider>() != null))
                .Select(g => g.name + (g.GetComponent<UISlider>() is UISlider v ? "=" + v.value.ToString("F2", CultureInfo.InvariantCulture) : ""))
                .Concat(on.Where(g => g.GetComponent<GUIGravitace>() != null).Select(g => g.name + " arrow " + (g.transform.localScale.y < 0 ? "down" : "up"))), " | ");
        GameObject player = GameObject.FindWithTag("Player");
        // Things are listed only while a level is loaded. The ninja is left out, and so is
        // everything whose root carries DontDestroy, such as the kept HUD.
        if (GameObject.FindWithTag("Engine") != null)
            Line("things", on.Where(g => Drawn(g) && g != player && g.transform.root.GetComponent<DontDestroy>() == null)
                .Select(g => g.name + " " + At(g) + Rot(g) + (g.GetComponent<SpriteRenderer>()?.sprite?.name is string sprite && sprite != "" ? " " + sprite : "")), " | ");
        if (player != null) Console.WriteLine("ninja " + At(player) + (player.GetComponent<Ovladani>().smrt ? " dead" : " alive"));
        // jakyLevelHraju counts from zero, so the first level prints as "level 1".
        if (run != null) Console.WriteLine("score " + run.score + " lives " + run.pocetZivotu + " level " + (run.jakyLevelHraju + 1) + " sound " + run.audio.lastOneShot?.name);
        if (Social.Active is UnityEngine.SocialPlatforms.Local social)
            Console.WriteLine("social: scores [" + List(social.scores) + "] achievements [" + List(social.achievements) + "] shown [" + List(social.shown) + "]");
        Console.WriteLine("flurry: [" + List(NerdFlurry.events) + "]");
        AudioSource music = GameObject.Find("HUDBA")?.audio;
        PurchaseController billing = GameObject.Find("BrarozoInAppPurchaseController")?.GetComponent<PurchaseController>();
        Console.WriteLine("music " + (music != null && music.isPlaying ? music.clip.name : "off")
            + " | banner " + (TapForTap.bannerShown ? "on" : "off") + " | everyplay " + Everyplay.state
            + " | tinyloot " + (TinyLoot.Instance.missionRunning ? "on" : "off") + " | paid [" + List(billing?.paid) + "]"
            + " | notifications " + NotificationServices.scheduledLocalNotifications.Count + " badge " + NotificationServices.iconBadge
            + " | opened [" + List(Host.opened) + "]");
    }
}

static class Program {
    static void Main(string[] args) {
        var session = new Session(args);
        // Reading stops at end of input or once the game has quit.
        for (string line; !Host.quit && (line = Console.ReadLine()) != null;) {
            Console.Write(session.Run(line));
            // Breaks on a typed quit even when the game had already quit, since that command then
            // does nothing.
            if (line.Trim() == "quit") break;
        }
    }
}
