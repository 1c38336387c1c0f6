// Stand-in for NerdFlurry, the Flurry analytics plugin: keeps and prints each event, sends nothing.
using System.Collections.Generic;
using UnityEngine;

public class NerdFlurry {
    public static List<string> events = new List<string>();

    public void StartSession(string key) {
        Keep("session start " + key);
    }

    public void EndSession() {
        Keep("session end");
    }

    public void LogEvent(string name) {
        Keep(name);
    }

    public void LogEvent(string name, Dictionary<string, string> parameters) {
        var pairs = new List<string>();
        foreach (var p in parameters) pairs.Add(p.Key + "=" + p.Value);
        Keep(name + " " + string.Join(", ", pairs));
    }

    static void Keep(string line) {
        events.Add(line);
        Debug.Log("Flurry: " + line);
    }
}
