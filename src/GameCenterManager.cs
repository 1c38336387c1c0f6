/*
 * Signs the local user into Unity's Social API on iPhone at Start, then reports the saved
 * highscore once and opens a leaderboard or the achievements view on request. The static flags
 * prihlasen and prihlaseniSelhalo are set by the Authenticate callback and polled by the display
 * coroutine. A request therefore waits until sign-in has either succeeded or failed.
 */
using UnityEngine;
using System.Collections;

public class GameCenterManager : MonoBehaviour {

    public static bool prihlasen;
    static bool prihlaseniSelhalo;

    bool skorePoslano;

    string idTabulkySkore = "com.example.ninja.highscore";

    void Start() {
        if(Application.platform == RuntimePlatform.IPhonePlayer) {
            PrihlasDoGameCenter();
        }
    }

    void PrihlasDoGameCenter() {
        Social.localUser.Authenticate((bool success) => {
            prihlasen = success;
            prihlaseniSelhalo = !success;
            if(prihlasen) {
                MenuSystem.jmenoHrace = Social.localUser.userName;
                PosliSkore();
            }
        });
    }

    void PosliSkore() {
        int nejlepsiSkore = EncryptedPlayerPrefs.GetInt("highscore");
        //skore se posila jen jednou
        if(nejlepsiSkore > 0 && !skorePoslano) {
            Social.ReportScore(nejlepsiSkore, idTabulkySkore, (bool success) => {
                // A failed report leaves skorePoslano false, so the next sign-in or display
                // request tries again.
                skorePoslano = success;
                Debug.Log(success ? "Skore poslano" : "Skore nebylo poslano");
            });
        }
    }

    public void ZobrazGameCenter(string jakaTabulka) {
        StartCoroutine(ZobrazGameCenterCekej(jakaTabulka));
    }

    IEnumerator ZobrazGameCenterCekej(string jakaTabulka) {
        if(!prihlasen) {
            // Cleared first so that a failure left from an earlier attempt does not end the wait
            // at once.
            prihlaseniSelhalo = false;
            PrihlasDoGameCenter();
        }
        //neuspesne prihlaseni ukonci cekani a nic se nezobrazi
        while(!prihlasen && !prihlaseniSelhalo) {
            yield return new WaitForSeconds(0.5f);
        }
        if(!prihlasen) yield break;
        PosliSkore();

        if(jakaTabulka == "Skore") {
            Social.ShowLeaderboardUI();
        } else if(jakaTabulka == "Achievmenty") {
            Social.ShowAchievementsUI();
        }
    }
}
