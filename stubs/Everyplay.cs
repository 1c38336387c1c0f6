// Stand-in for Everyplay, a video recording service: keeps the recording's state, records nothing.
using UnityEngine;

public static class Everyplay {
    public static string state = "stopped";

    public static void StartRecording() {
        state = "recording";
    }

    public static void PauseRecording() {
        if (state == "recording") state = "paused";
    }

    public static void ResumeRecording() {
        if (state == "paused") state = "recording";
    }

    public static void StopRecording() {
        state = "stopped";
    }

    public static void PlayLastRecording() {
        state = "playing last recording";
        Debug.Log("Everyplay: the last recording plays");
    }
}
