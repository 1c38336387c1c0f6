using UnityEngine;
using System.Collections;

public class GameCenterManager : MonoBehaviour {

    public static bool prihlasen;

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
            PrihlasDoGameCenter();
        }
        while(!prihlasen) {
            yield return new WaitForSeconds(0.5f);
        }
        PosliSkore();

        if(jakaTabulka == "Skore") {
            Social.ShowLeaderboardUI();
        } else if(jakaTabulka == "Achievmenty") {
            Social.ShowAchievementsUI();
        }
    }
}
