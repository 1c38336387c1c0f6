/*
 * Prepares a level scene and runs its countdown and per-level bonus. Awake makes sure the menu
 * scene and UI exist, sets which HUD parts are visible, spawns the ninja at the Respawn object and
 * notifies other components. Start copies the level settings onto the ninja's Ovladani. It then
 * hides every control button and shows the up to five chosen ones at their placeholders, turning
 * on the matching abilities, and may open one first-time tutorial. Update redraws the score,
 * counts down to setting startHry, then drains the bonus. Start needs ninjaInstance from Awake,
 * and NastavTlacitko needs ovladani, which is set at the top of Start.
 */
using UnityEngine;

public class Engine : MonoBehaviour {

    //promenne ktere se nastavuji primo na levelu	
    //projeveni se v ovladani.cs, neni nutne je importovat
    public bool vynutOdpocet = false;
    public bool autorun = false;
    public int pocetStrel = 0;
    public bool nekonecnoStrel = false;

    //promenne popisujici tlacitka vizualne
    public enum Tlacitka {
        SmerLevy,
        SmerPravy,
        Skok,
        Drep,
        Hvezdice,
        Ostep,
        Chytit,
        /// <summary>
        /// Nic has no case in NastavTlacitko, so a slot set to it keeps its button hidden and gives
        /// no ability.
        /// </summary>
        Nic,
        SkokDvojity,
        Gravitace,

    }

    //viditelna tlacitka urcena inspektorem, viditelna zmena na kazdem levelu
    public Tlacitka prvniTlacitko;
    public Tlacitka druheTlacitko;
    public Tlacitka tretiTlacitko;
    public Tlacitka ctvrteTlacitko;
    public Tlacitka pateTlacitko;

    /// <summary>
    /// Set only in Awake's branch where the UI exists, and Start reads it without a null check.
    /// </summary>
    private GameObject ninjaInstance;
    public GameObject[] klice;
    public int pocetSebranychKlicu = 1;
    /// <summary>
    /// When true, the next-level object is mirrored horizontally by setting its x scale to -1.
    /// </summary>
    public bool dalsiLevelVlevo = false;
    public bool pekelnyLevel = false;
    public bool zakazDabla = false;
    private UILabel labelOdpocet;
    private Ovladani ovladani;
    private NinjaSystem ninjaSystem;

    [HideInInspector]
    public float odpocet = 3;
    [HideInInspector]
    public int scoreZaLevel = 5;
    [HideInInspector]
    public float scoreNaLevel = 10;
    private float scoreNaLevelMax = 10;

    /// <summary>
    /// Never reset, so during later NastavTlacitko calls they still hold abilities chosen by
    /// earlier slots.
    /// </summary>
    private bool jeTamSpecial;
    private bool jeTamJump;

    /// <summary>
    /// Hex colours inserted as NGUI colour tags in the score label.
    /// </summary>
    private string barvaScore = "837b68";
    private string barvaScorePridavek = "e6322d";





    #region UNITY

    /// <summary>
    /// Runs before Start, which depends on ninjaInstance being set here; if the "UI Root" branch is
    /// taken, ninjaInstance stays null, so the script is disabled and neither starts nor updates.
    /// </summary>
    void Awake() {
        if(GameObject.Find("HUDBA") == null) {
            Application.LoadLevelAdditive("InitMenu");
        }

        if(GameObject.Find("UI Root") == null) {
            PlayerPrefs.SetInt("debugMode", 1);
            Application.LoadLevel("Init");
            Application.LoadLevel(Application.loadedLevel);
            enabled = false;
        } else {
            // Needs an object tagged NinjaSystem with the countdown label as the child "Odpocet"
            // of its in-game panel.
            ninjaSystem = GameObject.FindGameObjectWithTag("NinjaSystem").GetComponent<NinjaSystem>();
            labelOdpocet = ninjaSystem.inGamePanel.transform.FindChild("Odpocet").GetComponent<UILabel>();
            GameObject dalsiLevelObj = GameObject.Find("dalsi level");

            #region otaceni obrazku dalsiho levelu
            if(dalsiLevelVlevo) {
                dalsiLevelObj.transform.localScale = new Vector3(-1, 1, 1);
            }
            #endregion

            #region skryti progresu a score pokud jde o special level
            if(pekelnyLevel) {
                NGUITools.SetActive(ninjaSystem.progresScoreNaLevel.gameObject, false);
                NGUITools.SetActive(ninjaSystem.scoreIngameLabel.gameObject, false);
                NGUITools.SetActive(ninjaSystem.levelLabel.gameObject, false);
                // zakazDabla is read only on hell levels; normal levels always hide the devil
                // figure.
                if(zakazDabla) {
                    NGUITools.SetActive(ninjaSystem.dabelPostavicka, false);
                } else {
                    NGUITools.SetActive(ninjaSystem.dabelPostavicka, true);
                }
                // On a hell level the next-level sprite is replaced by the pekelnaTextura held by
                // its DalsiLevel component.
                dalsiLevelObj.GetComponent<SpriteRenderer>().sprite = dalsiLevelObj.GetComponent<DalsiLevel>().pekelnaTextura;
            } else {
                NGUITools.SetActive(ninjaSystem.progresScoreNaLevel.gameObject, true);
                NGUITools.SetActive(ninjaSystem.scoreIngameLabel.gameObject, true);
                NGUITools.SetActive(ninjaSystem.levelLabel.gameObject, true);
                NGUITools.SetActive(ninjaSystem.dabelPostavicka, false);
            }
            #endregion

            #region skryti ikony autorunu pokud nejde o stage kde se automaticky bezi
            if(autorun) {
                NGUITools.SetActive(ninjaSystem.autorunIkona, true);
            } else {
                NGUITools.SetActive(ninjaSystem.autorunIkona, false);
            }
            #endregion

            #region spawn postavicky
            // Clones ninjaSystem.Ninja at the Respawn-tagged object; NajdiNinju runs right after,
            // so the new ninja already exists when it searches.
            ninjaInstance = Instantiate(ninjaSystem.Ninja.gameObject, GameObject.FindGameObjectWithTag("Respawn").transform.position, Quaternion.identity) as GameObject;
            ninjaSystem.GetComponent<ControlConnect>().NajdiNinju();

            ninjaSystem.GetComponent<AchObecne>().ZavolejNaZacatku();
            #endregion

            #region skryti progresu pokud nejde o level s bossem
            // The boss progress bar is shown only when the scene contains a Boss component.
            if(FindObjectOfType<Boss>() == null) {
                NGUITools.SetActive(ninjaSystem.progresBoss.gameObject, false);
            } else {
                NGUITools.SetActive(ninjaSystem.progresBoss.gameObject, true);
            }
            #endregion
        }
    }

    void Start() {
        // Must come before the NastavTlacitko calls, which write ability flags onto this
        // component.
        ovladani = ninjaInstance.GetComponent<Ovladani>();
        ovladani.vynutOdpocet = vynutOdpocet;
        ovladani.autorun = autorun;
        ovladani.pocetStrel = pocetStrel;
        ovladani.nekonecnoStrel = nekonecnoStrel;


        #region schovani vsech tlacitek
        // Everything is hidden first so only the chosen slots end up visible; the A and X icons
        // come back only through the controller branch of NastavTlacitko.
        SchovejTlacitko(ninjaSystem.buttonSmerLevy);
        SchovejTlacitko(ninjaSystem.buttonSmerPravy);
        SchovejTlacitko(ninjaSystem.buttonSkok);
        SchovejTlacitko(ninjaSystem.buttonSkokDvojity);
        SchovejTlacitko(ninjaSystem.buttonDrep);
        SchovejTlacitko(ninjaSystem.buttonHvezdice);
        SchovejTlacitko(ninjaSystem.buttonOstep);
        SchovejTlacitko(ninjaSystem.buttonChytit);
        SchovejTlacitko(ninjaSystem.buttonGravitace);

        SchovejTlacitko(ninjaSystem.ikonkaA);
        SchovejTlacitko(ninjaSystem.ikonkaX);
        #endregion


        #region nastaveni aktualnich tlacitek
        NastavTlacitko(prvniTlacitko, ninjaSystem.placeholder1);
        NastavTlacitko(druheTlacitko, ninjaSystem.placeholder2);
        NastavTlacitko(tretiTlacitko, ninjaSystem.placeholder3);
        NastavTlacitko(ctvrteTlacitko, ninjaSystem.placeholder4);
        NastavTlacitko(pateTlacitko, ninjaSystem.placeholder5);
        #endregion
        // Fills the shot indicator after pocetStrel has been copied to Ovladani above.
        ninjaSystem.inGamePanel.transform.FindChild("UKAZATELE Grid").gameObject.GetComponent<GUIpocetStrel>().VyplnStrely();

        ninjaSystem.progresScoreNaLevel.value = 1;
        // The level number is zero-based, so jakyLevelHraju 0 is shown as "1".
        ninjaSystem.levelLabel.text = (ninjaSystem.jakyLevelHraju + 1).ToString();

        // This else-if chain opens at most one tutorial per start, checked in order: double jump,
        // star, spear, grab, gravity. Each one's pref is then set to 1, so it appears once.
        // zobrazujiTutorial pauses the countdown in Update.
        if(ovladani.muzeSkakatDvojte == true && PlayerPrefs.GetInt("tutorialSkokDvojity") == 0) {
            ninjaSystem.ZapniPanel(ninjaSystem.tutorialPanel);
            NGUITools.SetActive(ninjaSystem.tutorialPanel.transform.FindChild("tutorialSkokDvojity").gameObject, true);
            PlayerPrefs.SetInt("tutorialSkokDvojity", 1);

            ninjaSystem.zobrazujiTutorial = true;
        } else if(ovladani.muzeStriletHvezdici == true && PlayerPrefs.GetInt("tutorialHvezda") == 0) {
            ninjaSystem.ZapniPanel(ninjaSystem.tutorialPanel);
            NGUITools.SetActive(ninjaSystem.tutorialPanel.transform.FindChild("tutorialHvezda").gameObject, true);
            PlayerPrefs.SetInt("tutorialHvezda", 1);

            ninjaSystem.zobrazujiTutorial = true;
        } else if(ovladani.muzeStriletOstep == true && PlayerPrefs.GetInt("tutorialOstep") == 0) {
            ninjaSystem.ZapniPanel(ninjaSystem.tutorialPanel);
            NGUITools.SetActive(ninjaSystem.tutorialPanel.transform.FindChild("tutorialOstep").gameObject, true);
            PlayerPrefs.SetInt("tutorialOstep", 1);

            ninjaSystem.zobrazujiTutorial = true;
        } else if(ovladani.muzeChytat == true && PlayerPrefs.GetInt("tutorialChytani") == 0) {
            ninjaSystem.ZapniPanel(ninjaSystem.tutorialPanel);
            NGUITools.SetActive(ninjaSystem.tutorialPanel.transform.FindChild("tutorialChytani").gameObject, true);
            PlayerPrefs.SetInt("tutorialChytani", 1);

            ninjaSystem.zobrazujiTutorial = true;
        } else if(ovladani.muzeGravitace == true && PlayerPrefs.GetInt("tutorialGravitace") == 0) {
            ninjaSystem.ZapniPanel(ninjaSystem.tutorialPanel);
            NGUITools.SetActive(ninjaSystem.tutorialPanel.transform.FindChild("tutorialGravitace").gameObject, true);
            PlayerPrefs.SetInt("tutorialGravitace", 1);

            ninjaSystem.zobrazujiTutorial = true;
        }

        // Called on the gravity button whether or not a slot chose it.
        ninjaSystem.buttonGravitace.GetComponent<GUIGravitace>().GravitaceNahoru();
    }

    void Update() {
        // Two lines: total score, then the bonus cut to an int, so a bonus of 7.6 shows as +7.
        ninjaSystem.scoreIngameLabel.text = "[" + barvaScore + "]" + ninjaSystem.score.ToString() + "[-]\n" + "[" + barvaScorePridavek + "]+" + ((int) scoreNaLevel).ToString() + "[-]";

        // The countdown runs only on autorun or forced-countdown levels and while no tutorial is
        // shown. Otherwise the label is cleared and startHry is not set here.
        if((autorun || vynutOdpocet) && !ninjaSystem.zobrazujiTutorial) {
            odpocet -= Time.deltaTime;
            if(odpocet <= 1) {
                ovladani.startHry = true;
            }
            if(odpocet >= 1) {
                labelOdpocet.text = ((int) odpocet).ToString();
            } else {
                labelOdpocet.text = string.Empty;
            }
        } else {
            labelOdpocet.text = string.Empty;
        }

        // The bonus drains only after the start, so time spent in a tutorial or the countdown
        // costs nothing.
        if(ovladani.startHry) {
            scoreNaLevel -= Time.deltaTime * 0.5f;
            scoreNaLevel = Mathf.Clamp(scoreNaLevel, 0, scoreNaLevelMax);
            ninjaSystem.progresScoreNaLevel.value = scoreNaLevel / scoreNaLevelMax;
        }
    }
    #endregion

    private void SchovejTlacitko(GameObject tlacitko) {
        NGUITools.SetActive(tlacitko, false);
    }

    /// <summary>
    /// Looks up the button for a slot, turns on the matching ability in Ovladani, sets the
    /// visibility rules and moves the button onto the slot's placeholder.
    /// </summary>
    private void NastavTlacitko(Tlacitka jakeTlacitko, GameObject placeholder) {
        GameObject tlacitko = null;

        //debug k nastaveni odpovidajiciho tlacitka
        switch(jakeTlacitko) {
            case Tlacitka.SmerLevy:
                tlacitko = ninjaSystem.buttonSmerLevy;
                ovladani.muzeDoleva = true;
                break;
            case Tlacitka.SmerPravy:
                tlacitko = ninjaSystem.buttonSmerPravy;
                ovladani.muzeDoprava = true;
                break;
            case Tlacitka.Skok:
                tlacitko = ninjaSystem.buttonSkok;
                ovladani.muzeSkakat = true;
                jeTamJump = true;
                break;
            case Tlacitka.SkokDvojity:
                tlacitko = ninjaSystem.buttonSkokDvojity;
                ovladani.muzeSkakatDvojte = true;
                jeTamJump = true;
                break;
            case Tlacitka.Drep:
                tlacitko = ninjaSystem.buttonDrep;
                ovladani.muzeDrepnout = true;
                jeTamSpecial = true;
                break;
            case Tlacitka.Hvezdice:
                tlacitko = ninjaSystem.buttonHvezdice;
                ovladani.muzeStriletHvezdici = true;
                jeTamSpecial = true;
                break;
            case Tlacitka.Ostep:
                tlacitko = ninjaSystem.buttonOstep;
                ovladani.muzeStriletOstep = true;
                jeTamSpecial = true;
                break;
            case Tlacitka.Chytit:
                tlacitko = ninjaSystem.buttonChytit;
                ovladani.muzeChytat = true;
                jeTamSpecial = true;
                break;
            case Tlacitka.Gravitace:
                tlacitko = ninjaSystem.buttonGravitace;
                ovladani.muzeGravitace = true;
                jeTamSpecial = true;
                break;
        }
        // Stays null for Nic, so the slot is left empty.
        if(tlacitko != null) {

            // With a controller, X shows if any special ability has been chosen so far and A if
            // any jump has. With no jump, X takes the A position at placeholder7A; otherwise X
            // sits at placeholder6X.
            if(KonfigurujJoysticky.shield || KonfigurujJoysticky.gamepad) {
                // show / hide A e X ikonek
                if(jeTamSpecial) {
                    NGUITools.SetActive(ninjaSystem.ikonkaX, true);
                } else {
                    NGUITools.SetActive(ninjaSystem.ikonkaX, false);
                }
                if(jeTamJump) {
                    NGUITools.SetActive(ninjaSystem.ikonkaA, true);
                } else {
                    NGUITools.SetActive(ninjaSystem.ikonkaA, false);
                }

                // udpate pozic ikonek
                if(jeTamSpecial && !jeTamJump) {
                    ninjaSystem.ikonkaX.transform.position = ninjaSystem.placeholder7A.transform.position;
                } else {
                    ninjaSystem.ikonkaX.transform.position = ninjaSystem.placeholder6X.transform.position;
                }
                ninjaSystem.ikonkaA.transform.position = ninjaSystem.placeholder7A.transform.position;


                // schovani neaktualnich šipek
                if(tlacitko == ninjaSystem.buttonSmerLevy || tlacitko == ninjaSystem.buttonSmerPravy) {
                    NGUITools.SetActive(tlacitko, false);
                } else {
                    NGUITools.SetActive(tlacitko, true);
                }
                
            } else {
                NGUITools.SetActive(tlacitko, true);
                print("Normalni touch buttonky");
            }

            // On desktop standalone players the arrows are hidden even without a controller.
            if(Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer) {
                if(tlacitko == ninjaSystem.buttonSmerLevy || tlacitko == ninjaSystem.buttonSmerPravy) {
                    NGUITools.SetActive(tlacitko, false);
                }
            }
            
            
            // The position is set even when the button stays hidden.
            tlacitko.transform.position = placeholder.transform.position;
        }
    }
}
