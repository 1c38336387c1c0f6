using UnityEngine;
using System.Collections;

public class GameCenterManager : MonoBehaviour {

    public static bool prihlasen;

    string idTabulkySkore = "com.example.ninja.highscore";

    void Start() {
        if(Application.platform == RuntimePlatform.IPhonePlayer) {
            PrihlasDoGameCenter();
        }
    }

    void PrihlasDoGameCenter() {
        Social.localUser.Authenticate((bool success) => {
            prihlasen = success;
            if(prihlasen) {
                MenuSystem.jmenoHrace = Social.localUser.userName;
                PosliSkore();
            }
        });
    }

    void PosliSkore() {
        int nejlepsiSkore = EncryptedPlayerPrefs.GetInt("highscore");
        if(nejlepsiSkore > 0) {
            Social.ReportScore(nejlepsiSkore, idTabulkySkore, (bool success) => {
                Debug.Log(success ? "Skore poslano" : "Skore nebylo poslano");
            });
        }
    }

    public void ZobrazGameCenter(string jakaTabulka) {
        StartCoroutine(ZobrazGameCenterCekej(jakaTabulka));
    }

    IEnumerator ZobrazGameCenterCekej(string jakaTabulka) {
        if(!prihlasen) {
            PrihlasDoGameCenter();
        }
        while(!prihlasen) {
            yield return new WaitForSeconds(0.5f);
        }

        if(jakaTabulka == "Skore") {
            Social.ShowLeaderboardUI();
        } else if(jakaTabulka == "Achievmenty") {
            Social.ShowAchievementsUI();
        }
    }
}
