/*
 * Holds one game session: the prefabs, the panels and HUD of the game screen, lives, score and
 * deaths, and the build indexes of the levels in play order. Start reads the player's toggles,
 * shrinks the controls if asked, resets the counters and loads the current level by its index.
 * ZapniPanel keeps at most one of the six panels on. The life-lost screen slows time to a third
 * until it is closed. Game over stops recording, may create an ad view and loads the Konec scene.
 */
using UnityEngine;

public class NinjaSystem : MonoBehaviour {

    //prefaby
    public Transform Ninja;
    public Transform Enemy;
    public Transform Hvezdice;
    public Transform HvezdiceOdraziva;
    public Transform Ostep;
    public Transform bublinka;

    //panely
    public GameObject inGamePanel;
    public GameObject pausePanel;
    public GameObject tutorialPanel;
    public GameObject dohranoPanel;
    public GameObject leaveCommentPanel;
    public GameObject panelPoUbraniZivota;
    public GameObject buttonRestart;
    public GameObject buttonInsertCoin;
    public GameObject buttonInsertCoinCancel;

    //HUD
    public UISlider progresScoreNaLevel;
    public UISlider progresBoss;
    public UILabel scoreIngameLabel;
    public UILabel levelLabel;
    public UILabel labelPauza;
    public UILabel labelPoUbraniZivota;
    public GameObject dabelPostavicka;
    public GameObject autorunIkona;

    //tlacitka a jejich mista
    public GameObject buttonSmerLevy;
    public GameObject buttonSmerPravy;
    public GameObject buttonSkok;
    public GameObject buttonSkokDvojity;
    public GameObject buttonDrep;
    public GameObject buttonHvezdice;
    public GameObject buttonOstep;
    public GameObject buttonChytit;
    public GameObject buttonGravitace;
    public GUIGravitace guiGravitace;
    public GameObject ikonkaA;
    public GameObject ikonkaX;
    public GameObject placeholder1;
    public GameObject placeholder2;
    public GameObject placeholder3;
    public GameObject placeholder4;
    public GameObject placeholder5;
    public GameObject placeholder6X;
    public GameObject placeholder7A;

    //komentar na wall
    public UILabel labelNick;
    public UILabel labelMessage;
    public UILabel labelSendButton;
    public GameObject sendButton;
    public GameObject ActiveButtonPanelCommentAfterSend;

    //build indexy levelu v poradi hrani
    public int[] seznamIndexuLevelu;

    /// <summary>
    /// Zero-based slot in seznamIndexuLevelu; the pause text adds one, so 0 reads LEVEL 1.
    /// </summary>
    [HideInInspector]
    public int jakyLevelHraju;
    [HideInInspector]
    public int score;
    [HideInInspector]
    public int pocetZivotu;
    [HideInInspector]
    public int pocetSmrti;
    [HideInInspector]
    public bool zobrazujiTutorial;
    [HideInInspector]
    public bool padlRekordPrehran;
    [HideInInspector]
    public bool krevZapnuta;
    [HideInInspector]
    public bool everyPlayZapnuto;




    #region UNITY

    void Start() {
        // A missing key reads as 0, so blood and recording stay off until a toggle stores 1.
        krevZapnuta = PlayerPrefs.GetInt("bloodToggle") == 1;
        everyPlayZapnuto = PlayerPrefs.GetInt("everyplayToggle") == 1;

        if(PlayerPrefs.GetInt("smallControlToggle") == 1) {
            GameObject[] tlacitka = {buttonSmerLevy, buttonSmerPravy, buttonSkok, buttonSkokDvojity, buttonDrep, buttonHvezdice, buttonOstep, buttonChytit, buttonGravitace};
            foreach(GameObject tlacitko in tlacitka) {
                // Multiplied, not set, so a scale of 1 becomes 0.75 and any scale from the scene
                // shrinks by the same quarter.
                tlacitko.transform.localScale *= 0.75f;
            }
        }

        // Comes after the toggles are read, because it starts recording only when everyPlayZapnuto
        // is already set.
        ResetParametru();

        //pri debugu se hraje level, ze ktereho se spustilo
        if(PlayerPrefs.GetInt("debugMode") == 1) {
            // The scene already open takes slot 0, and nothing is loaded.
            seznamIndexuLevelu[0] = Application.loadedLevel;
        } else {
            // Loads by build index; a jakyLevelHraju at or past the array length throws
            // IndexOutOfRangeException.
            Application.LoadLevel(seznamIndexuLevelu[jakyLevelHraju]);
        }
    }
    #endregion

    public void ResetParametru() {
        score = 0;
        pocetSmrti = 0;
        padlRekordPrehran = false;
        pocetZivotu = EncryptedPlayerPrefs.GetInt("pocetZivotuNaZacatku");
        //nahrava se kazda hra, i ta z PlayPoHre
        if(everyPlayZapnuto) {
            Everyplay.StartRecording();
        }
    }

    public void ZapniPanel(GameObject panel) {
        GameObject[] panely = {inGamePanel, pausePanel, tutorialPanel, dohranoPanel, leaveCommentPanel, panelPoUbraniZivota};
        foreach(GameObject jinyPanel in panely) {
            // Each panel is switched by comparing it with panel, so a panel outside the list is
            // not shown and all six hide.
            NGUITools.SetActive(jinyPanel, jinyPanel == panel);
        }
    }

    public void PrehrejZvuk(AudioClip zvuk) {
        audio.PlayOneShot(zvuk);
    }

    public void PrehrejZvuk(AudioClip[] zvuky) {
        // The int Random.Range excludes its upper bound, so each clip can be picked; an empty
        // array gives index 0 and throws.
        PrehrejZvuk(zvuky[Random.Range(0, zvuky.Length)]);
    }

    public void InstancujBublinku(Transform kde, Bublinka.TypBublinky typ, float vyska) {
        // Spawned vyska units above kde with no parent, so it does not follow kde afterwards.
        Transform bublinkaInstance = Instantiate(bublinka, kde.position + new Vector3(0, vyska, 0), Quaternion.identity) as Transform;
        bublinkaInstance.GetComponent<Bublinka>().bublinka = typ;
    }

    public void ObrazovkaPoUbraniZivotuStart() {
        pocetSmrti++;
        //zpomaleni, Restart pres Pauza() hru zase rozjede
        Time.timeScale = 1f / 3f;
        labelPoUbraniZivota.text = "LIVES " + pocetZivotu;
        //Restart jen dokud zbyvaji zivoty, bez nich pokracovani za srdce nebo konec hry
        NGUITools.SetActive(buttonRestart, pocetZivotu > 0);
        NGUITools.SetActive(buttonInsertCoin, pocetZivotu <= 0);
        NGUITools.SetActive(buttonInsertCoinCancel, pocetZivotu <= 0);
        ZapniPanel(panelPoUbraniZivota);
    }

    public void ObrazovkaPoUbraniZivotuStop() {
        NGUITools.SetActive(panelPoUbraniZivota, false);
        Time.timeScale = 1f;
    }

    public void ObrazovkaGameOver() {
        if(everyPlayZapnuto) {
            Everyplay.StopRecording();
        }
        // The ad view needs both no gamepad and inAPP_removeAds at 0, which the 5hearts purchase
        // sets to 1.
        if(!KonfigurujJoysticky.gamepad && EncryptedPlayerPrefs.GetInt("inAPP_removeAds") == 0) {
            TapForTap.CreateAdView();
        }
        Application.LoadLevel("Konec");
    }

    public void NastavPausePanel() {
        labelPauza.text = "LEVEL " + (jakyLevelHraju + 1) + "\nSCORE " + score + "\nLIVES " + pocetZivotu;
    }

    public bool TestRekordu() {
        // Strictly greater: a score equal to the stored highscore leaves it unchanged and returns
        // false.
        if(score > EncryptedPlayerPrefs.GetInt("highscore")) {
            EncryptedPlayerPrefs.SetInt("highscore", score);
            return true;
        }
        return false;
    }
}
