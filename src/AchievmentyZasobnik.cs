/*
 * Tracks a fixed set of achievements as pairs of flags: a public flag that gameplay code raises
 * (Boss, for example, sets thatFeeling, unstoppable and chosenOne on the 1st, 5th and 20th boss
 * kill counted in PlayerPrefs), and a private or hidden flag recording that the achievement is
 * already saved. Awake loads both flags from PlayerPrefs keys named after each achievement plus
 * "_Splneno". Outside the Menu scene, UkladejAchievmenty polls every half second, and
 * UlozAchievment latches each newly raised public flag into its saved flag, writes the key, and
 * shows a banner with a sound. In the Menu scene, PosliAchievmenty instead waits for the platform
 * sign-in and reports every saved achievement through Unity's Social API at 100 percent.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Needs an AudioSource on the same object, since UlozAchievment plays its sound through the audio
/// property; Boss finds this component on the object tagged NinjaSystem.
/// </summary>
public class AchievmentyZasobnik : MonoBehaviour {
    //Jmena vsech achievmentu
    //------------------------
    public bool ronin;
    /// <summary>
    /// Public flags mean the condition was met. Only a change from false to true matters, because
    /// setting one back to false clears neither its saved flag nor its PlayerPrefs key.
    /// </summary>
    public bool samurai;
    public bool monk;
    public bool legend;
    public bool pioneer;
    public bool scout;
    public bool pathfinder;
    public bool seeker;
    public bool explorer;
    public bool spy;
    public bool professorIndy;
    public bool welcome;
    public bool really;
    public bool uHaveNoLife;
    public bool poorMan;
    public bool collector;
    public bool uAreRich;
    public bool skilled;
    public bool professional;
    public bool devilsSon;
    public bool infantryMan;
    public bool firstLine;
    public bool zombie;
    public bool hellraiser;
    public bool keymaster;
    public bool ohNooo;
    public bool again;
    public bool magnetic;
    public bool sissyBoy;
    public bool noPainNoGain;
    public bool fighter;
    public bool killer;
    public bool assassin;
    public bool slayer;
    public bool thug;
    public bool thatFeeling;
    public bool unstoppable;
    public bool chosenOne;

    //Stav achievmentu zda jsou splneny
    //---------------------------------
    bool ronin_Splneno;
    /// <summary>
    /// Saved flags mirror the PlayerPrefs keys of the same name and, once true, stay true for the
    /// life of the object. So UlozAchievment fires at most once per achievement, and
    /// PosliAchievmentNaServer reports only achievements whose saved flag is true.
    /// </summary>
    bool samurai_Splneno;
    bool monk_Splneno;
    /// <summary>
    /// Unlike the other saved flags it is public, but it is hidden from the Inspector.
    /// </summary>
    [HideInInspector]public bool legend_Splneno;
    bool pioneer_Splneno;
    bool scout_Splneno;
    bool pathfinder_Splneno;
    bool seeker_Splneno;
    bool explorer_Splneno;
    bool spy_Splneno;
    bool professorIndy_Splneno;
    bool welcome_Splneno;
    bool really_Splneno;
    bool uHaveNoLife_Splneno;
    bool poorMan_Splneno;
    bool collector_Splneno;
    bool uAreRich_Splneno;
    bool skilled_Splneno;
    bool professional_Splneno;
    bool devilsSon_Splneno;
    bool infantryMan_Splneno;
    bool firstLine_Splneno;
    bool zombie_Splneno;
    bool hellraiser_Splneno;
    bool keymaster_Splneno;
    bool ohNooo_Splneno;
    bool again_Splneno;
    bool magnetic_Splneno;
    bool sissyBoy_Splneno;
    bool noPainNoGain_Splneno;
    bool fighter_Splneno;
    bool killer_Splneno;
    bool assassin_Splneno;
    bool slayer_Splneno;
    bool thug_Splneno;
    bool thatFeeling_Splneno;
    bool unstoppable_Splneno;
    bool chosenOne_Splneno;

    //Hraci prostredi se ukazem o splnenem achievmentu
    public GameObject achInfo;
    /// <summary>
    /// Fetched from achInfo in Start, but only outside the Menu scene; there it stays null, and
    /// UlozAchievment is never invoked.
    /// </summary>
    UIPlayTween achPlayTween;
    /// <summary>
    /// Holds the name of the latest achievement. When several are earned within one half-second
    /// poll, the text left showing is the last one in UkladejAchievmenty's call order.
    /// </summary>
    public UILabel achLabel;

    /// <summary>
    /// Played through PlayOneShot, so sounds for achievements earned close together overlap instead
    /// of cutting each other off.
    /// </summary>
    public AudioClip zvukAchievmentu;
 
    /// <summary>
    /// Runs before Start, so both flags already hold the saved state when polling begins.
    /// PlayerPrefs.GetInt returns 0 for a missing key, so an achievement never saved stays false in
    /// both flags.
    /// </summary>
    void Awake(){

        // Each block also sets the public flag, so both flags agree at load. UlozAchievment then
        // sees nothing new for achievements earned in earlier sessions.
        if(PlayerPrefs.GetInt("ronin_Splneno")==1){
            ronin = true;
            ronin_Splneno = true;
        }

        if(PlayerPrefs.GetInt("samurai_Splneno")==1){
            samurai = true;
            samurai_Splneno = true;
        }

        if(PlayerPrefs.GetInt("monk_Splneno")==1){
            monk = true;
            monk_Splneno = true;
        }

        if(PlayerPrefs.GetInt("legend_Splneno")==1){
            legend = true;
            legend_Splneno = true;
        }

        if(PlayerPrefs.GetInt("pioneer_Splneno")==1){
            pioneer = true;
            pioneer_Splneno = true;
        }

        if(PlayerPrefs.GetInt("scout_Splneno")==1){
            scout = true;
            scout_Splneno = true;
        }

        if(PlayerPrefs.GetInt("pathfinder_Splneno")==1){
            pathfinder = true;
            pathfinder_Splneno = true;
        }

        if(PlayerPrefs.GetInt("seeker_Splneno")==1){
            seeker = true;
            seeker_Splneno = true;
        }

        if(PlayerPrefs.GetInt("explorer_Splneno")==1){
            explorer = true;
            explorer_Splneno = true;
        }

        if(PlayerPrefs.GetInt("spy_Splneno")==1){
            spy = true;
            spy_Splneno = true;
        }

        if(PlayerPrefs.GetInt("professorIndy_Splneno")==1){
            professorIndy = true;
            professorIndy_Splneno = true;
        }

        if(PlayerPrefs.GetInt("welcome_Splneno")==1){
            welcome = true;
            welcome_Splneno = true;
        }

        if(PlayerPrefs.GetInt("really_Splneno")==1){
            really = true;
            really_Splneno = true;
        }

        if(PlayerPrefs.GetInt("uHaveNoLife_Splneno")==1){
            uHaveNoLife = true;
            uHaveNoLife_Splneno = true;
        }

        if(PlayerPrefs.GetInt("poorMan_Splneno")==1){
            poorMan = true;
            poorMan_Splneno = true;
        }

        if(PlayerPrefs.GetInt("collector_Splneno")==1){
            collector = true;
            collector_Splneno = true;
        }

        if(PlayerPrefs.GetInt("uAreRich_Splneno")==1){
            uAreRich = true;
            uAreRich_Splneno = true;
        }

        if(PlayerPrefs.GetInt("skilled_Splneno")==1){
            skilled = true;
            skilled_Splneno = true;
        }

        if(PlayerPrefs.GetInt("professional_Splneno")==1){
            professional = true;
            professional_Splneno = true;
        }

        if(PlayerPrefs.GetInt("devilsSon_Splneno")==1){
            devilsSon = true;
            devilsSon_Splneno = true;
        }

        if(PlayerPrefs.GetInt("infantryMan_Splneno")==1){
            infantryMan = true;
            infantryMan_Splneno = true;
        }

        if(PlayerPrefs.GetInt("firstLine_Splneno")==1){
            firstLine = true;
            firstLine_Splneno = true;
        }

        if(PlayerPrefs.GetInt("zombie_Splneno")==1){
            zombie = true;
            zombie_Splneno = true;
        }

        if(PlayerPrefs.GetInt("hellraiser_Splneno")==1){
            hellraiser = true;
            hellraiser_Splneno = true;
        }

        if(PlayerPrefs.GetInt("keymaster_Splneno")==1){
            keymaster = true;
            keymaster_Splneno = true;
        }

        if(PlayerPrefs.GetInt("ohNooo_Splneno")==1){
            ohNooo = true;
            ohNooo_Splneno = true;
        }

        if(PlayerPrefs.GetInt("again_Splneno")==1){
            again = true;
            again_Splneno = true;
        }

        if(PlayerPrefs.GetInt("magnetic_Splneno")==1){
            magnetic = true;
            magnetic_Splneno = true;
        }

        if(PlayerPrefs.GetInt("sissyBoy_Splneno")==1){
            sissyBoy = true;
            sissyBoy_Splneno = true;
        }

        if(PlayerPrefs.GetInt("noPainNoGain_Splneno")==1){
            noPainNoGain = true;
            noPainNoGain_Splneno = true;
        }

        if(PlayerPrefs.GetInt("fighter_Splneno")==1){
            fighter = true;
            fighter_Splneno = true;
        }

        if(PlayerPrefs.GetInt("killer_Splneno")==1){
            killer = true;
            killer_Splneno = true;
        }

        if(PlayerPrefs.GetInt("assassin_Splneno")==1){
            assassin = true;
            assassin_Splneno = true;
        }

        if(PlayerPrefs.GetInt("slayer_Splneno")==1){
            slayer = true;
            slayer_Splneno = true;
        }

        if(PlayerPrefs.GetInt("thug_Splneno")==1){
            thug = true;
            thug_Splneno = true;
        }

        if(PlayerPrefs.GetInt("thatFeeling_Splneno")==1){
            thatFeeling = true;
            thatFeeling_Splneno = true;
        }

        if(PlayerPrefs.GetInt("unstoppable_Splneno")==1){
            unstoppable = true;
            unstoppable_Splneno = true;
        }

        if(PlayerPrefs.GetInt("chosenOne_Splneno")==1){
            chosenOne = true;
            chosenOne_Splneno = true;
        }

    }


	// Use this for initialization
	void Start () {

        // Scene name picks the mode: online reporting only in the scene named Menu, and local
        // detection with the banner in every other scene.
        if(Application.loadedLevelName=="Menu"){

            // A coroutine is used because the sign-in wait may span many frames without blocking
            // the menu.
            StartCoroutine(PosliAchievmenty());

        }else{

            // The first call comes after 0.5 s, so the achPlayTween lookup below has already run
            // even though it appears later in Start. Detection therefore lags up to half a second
            // behind a flag being set.
            InvokeRepeating("UkladejAchievmenty", 0.5f, 0.5f);

            //Ziskat PlayTween z objektu a deaktivovat ukazovani splneneho achievmentu
            achPlayTween = achInfo.GetComponent<UIPlayTween>();
            // The banner is deactivated at the start of every non-menu scene, after its
            // UIPlayTween has been fetched.
            NGUITools.SetActive(achInfo,false);
        }
	}

    /// <summary>
    /// Each poll checks every achievement in a fixed order. Each call passes the public flag, its
    /// saved flag by reference, the PlayerPrefs key that Awake reads, and the banner text.
    /// </summary>
    void UkladejAchievmenty(){

        UlozAchievment(ronin, ref ronin_Splneno, "ronin_Splneno", "RONIN");
        UlozAchievment(samurai, ref samurai_Splneno, "samurai_Splneno", "SAMURAI");
        UlozAchievment(monk, ref monk_Splneno, "monk_Splneno", "MONK");
        UlozAchievment(legend, ref legend_Splneno, "legend_Splneno", "LEGEND");
        UlozAchievment(pioneer, ref pioneer_Splneno, "pioneer_Splneno", "PIONEER");
        UlozAchievment(scout, ref scout_Splneno, "scout_Splneno", "SCOUT");
        UlozAchievment(pathfinder, ref pathfinder_Splneno, "pathfinder_Splneno", "PATHFINDER");
        UlozAchievment(seeker, ref seeker_Splneno, "seeker_Splneno", "SEEKER");
        UlozAchievment(explorer, ref explorer_Splneno, "explorer_Splneno", "EXPLORER");
        UlozAchievment(spy, ref spy_Splneno, "spy_Splneno", "SPY");
        UlozAchievment(professorIndy, ref professorIndy_Splneno, "professorIndy_Splneno", "PROFESSOR INDY");
        UlozAchievment(welcome, ref welcome_Splneno, "welcome_Splneno", "WELCOME");
        UlozAchievment(really, ref really_Splneno, "really_Splneno", "REALLY?");
        UlozAchievment(uHaveNoLife, ref uHaveNoLife_Splneno, "uHaveNoLife_Splneno", "U HAVE NO LIFE");
        UlozAchievment(poorMan, ref poorMan_Splneno, "poorMan_Splneno", "POOR MAN");
        UlozAchievment(collector, ref collector_Splneno, "collector_Splneno", "COLLECTOR");
        UlozAchievment(uAreRich, ref uAreRich_Splneno, "uAreRich_Splneno", "U ARE RICH");
        UlozAchievment(skilled, ref skilled_Splneno, "skilled_Splneno", "SKILLED");
        UlozAchievment(professional, ref professional_Splneno, "professional_Splneno", "PROFESSIONAL");
        UlozAchievment(devilsSon, ref devilsSon_Splneno, "devilsSon_Splneno", "DEVIL`S SON");
        UlozAchievment(infantryMan, ref infantryMan_Splneno, "infantryMan_Splneno", "INFANTRY MAN");
        UlozAchievment(firstLine, ref firstLine_Splneno, "firstLine_Splneno", "FIRST LINE");
        UlozAchievment(zombie, ref zombie_Splneno, "zombie_Splneno", "ZOMBIE");
        UlozAchievment(hellraiser, ref hellraiser_Splneno, "hellraiser_Splneno", "HELLRAISER");
        UlozAchievment(keymaster, ref keymaster_Splneno, "keymaster_Splneno", "KEYMASTER");
        UlozAchievment(ohNooo, ref ohNooo_Splneno, "ohNooo_Splneno", "OH NOOO!");
        UlozAchievment(again, ref again_Splneno, "again_Splneno", "AGAIN?");
        UlozAchievment(magnetic, ref magnetic_Splneno, "magnetic_Splneno", "MAGNETIC");
        UlozAchievment(sissyBoy, ref sissyBoy_Splneno, "sissyBoy_Splneno", "SISSY BOY");
        UlozAchievment(noPainNoGain, ref noPainNoGain_Splneno, "noPainNoGain_Splneno", "NO PAIN NO GAIN");
        UlozAchievment(fighter, ref fighter_Splneno, "fighter_Splneno", "FIGHTER");
        UlozAchievment(killer, ref killer_Splneno, "killer_Splneno", "KILLER");
        UlozAchievment(assassin, ref assassin_Splneno, "assassin_Splneno", "ASSASSIN");
        UlozAchievment(slayer, ref slayer_Splneno, "slayer_Splneno", "SLAYER");
        UlozAchievment(thug, ref thug_Splneno, "thug_Splneno", "THUG");
        UlozAchievment(thatFeeling, ref thatFeeling_Splneno, "thatFeeling_Splneno", "THAT FEELING");
        UlozAchievment(unstoppable, ref unstoppable_Splneno, "unstoppable_Splneno", "UNSTOPPABLE");
        // Keys here must match the strings in Awake exactly. Otherwise a saved achievement would
        // not be reloaded next session and its banner would show again.
        UlozAchievment(chosenOne, ref chosenOne_Splneno, "chosenOne_Splneno", "CHOSEN ONE");

    }

    /// <summary>
    /// Acts only on the false-to-true edge. ach is taken by value, but ach_splnen is passed by
    /// reference, so setting it here latches the caller's field and later polls skip this
    /// achievement. Example: after the first boss kill thatFeeling is true; the next poll sees true
    /// and false, so it saves and announces the achievement. Every later poll sees true and true
    /// and does nothing.
    /// </summary>
    void UlozAchievment(bool ach, ref bool ach_splnen, string ach_Promenna, string ach_Nazev){

        //Pokud je splnen achievment a ten zaroven nen ulozen jako splnen
        if(ach && !ach_splnen){

            //Jde o novy achievment a je pridat do PlayerPrefs pro dany level a prehrat UI
            ach_splnen = true;
            // Stores 1 because Awake treats only the value 1 as earned.
            PlayerPrefs.SetInt(ach_Promenna, 1);
            // The label is set before the tween plays, so the banner carries the new name.
            achLabel.text = ach_Nazev;
            achPlayTween.Play(true);
            // audio is the AudioSource shortcut; PlayOneShot plays the clip without replacing the
            // source's own clip.
            audio.PlayOneShot(zvukAchievmentu);

            print ("Posilam ach. " + ach_Promenna);
        }
    }


    /// <summary>
    /// Reports on every load of the Menu scene. It only reads the saved flags, so achievements
    /// already sent are reported again on later visits.
    /// </summary>
    IEnumerator PosliAchievmenty() {

        //S Applovskym game center pouze pokud byla autentikace provedena
        if(Application.platform==RuntimePlatform.IPhonePlayer){

            // Polls the prihlasen flag of GameCenterManager every half second. If the flag never
            // turns true, the coroutine waits as long as this object lives and reports nothing.
            while(!GameCenterManager.prihlasen){

                yield return new WaitForSeconds(0.5f);
            }

        //Pokud plaform je Android. pockam, jestli byl Google Play prihlasen
        }else if(Application.platform==RuntimePlatform.Android){

            // Same wait on Android, using the prihlasen flag of GPlay_moje. Other platforms skip
            // the wait, and the calls below only print.
            while(!GPlay_moje.prihlasen){

                yield return new WaitForSeconds(0.5f);
            }
        }

        //Pokud jsou achievmenty splneny, posleme je na server GameCenter nebo Google Play Services
        PosliAchievmentNaServer(ref ronin_Splneno, 1, "ANDROID_ACHIEVEMENT_ID_1");
        PosliAchievmentNaServer(ref samurai_Splneno, 2, "ANDROID_ACHIEVEMENT_ID_2");
        PosliAchievmentNaServer(ref monk_Splneno, 3, "ANDROID_ACHIEVEMENT_ID_3");
        PosliAchievmentNaServer(ref legend_Splneno, 4, "ANDROID_ACHIEVEMENT_ID_4");
        PosliAchievmentNaServer(ref pioneer_Splneno, 5, "ANDROID_ACHIEVEMENT_ID_5");
        PosliAchievmentNaServer(ref scout_Splneno, 6, "ANDROID_ACHIEVEMENT_ID_6");
        PosliAchievmentNaServer(ref pathfinder_Splneno, 7, "ANDROID_ACHIEVEMENT_ID_7");
        PosliAchievmentNaServer(ref seeker_Splneno, 8, "ANDROID_ACHIEVEMENT_ID_8");
        PosliAchievmentNaServer(ref explorer_Splneno, 9, "ANDROID_ACHIEVEMENT_ID_9");
        PosliAchievmentNaServer(ref spy_Splneno, 10, "ANDROID_ACHIEVEMENT_ID_10");
        PosliAchievmentNaServer(ref professorIndy_Splneno, 11, "ANDROID_ACHIEVEMENT_ID_11");
        PosliAchievmentNaServer(ref welcome_Splneno, 12, "ANDROID_ACHIEVEMENT_ID_12");
        PosliAchievmentNaServer(ref really_Splneno, 13, "ANDROID_ACHIEVEMENT_ID_13");
        PosliAchievmentNaServer(ref uHaveNoLife_Splneno, 14, "ANDROID_ACHIEVEMENT_ID_14");
        PosliAchievmentNaServer(ref poorMan_Splneno, 15, "ANDROID_ACHIEVEMENT_ID_15");
        PosliAchievmentNaServer(ref collector_Splneno, 16, "ANDROID_ACHIEVEMENT_ID_16");
        PosliAchievmentNaServer(ref uAreRich_Splneno, 17, "ANDROID_ACHIEVEMENT_ID_17");
        PosliAchievmentNaServer(ref skilled_Splneno, 18, "ANDROID_ACHIEVEMENT_ID_18");
        PosliAchievmentNaServer(ref professional_Splneno, 19, "ANDROID_ACHIEVEMENT_ID_19");
        PosliAchievmentNaServer(ref devilsSon_Splneno, 21, "ANDROID_ACHIEVEMENT_ID_20");
        PosliAchievmentNaServer(ref infantryMan_Splneno, 22, "ANDROID_ACHIEVEMENT_ID_21");
        PosliAchievmentNaServer(ref firstLine_Splneno, 23, "ANDROID_ACHIEVEMENT_ID_22");
        PosliAchievmentNaServer(ref zombie_Splneno, 24, "ANDROID_ACHIEVEMENT_ID_23");
        PosliAchievmentNaServer(ref hellraiser_Splneno, 25, "ANDROID_ACHIEVEMENT_ID_24");
        PosliAchievmentNaServer(ref keymaster_Splneno, 26, "ANDROID_ACHIEVEMENT_ID_25");
        PosliAchievmentNaServer(ref ohNooo_Splneno, 27, "ANDROID_ACHIEVEMENT_ID_26");
        PosliAchievmentNaServer(ref again_Splneno, 28, "ANDROID_ACHIEVEMENT_ID_27");
        PosliAchievmentNaServer(ref magnetic_Splneno, 29, "ANDROID_ACHIEVEMENT_ID_28");
        PosliAchievmentNaServer(ref sissyBoy_Splneno, 30, "ANDROID_ACHIEVEMENT_ID_29");
        PosliAchievmentNaServer(ref noPainNoGain_Splneno, 31, "ANDROID_ACHIEVEMENT_ID_30");
        PosliAchievmentNaServer(ref fighter_Splneno, 32, "ANDROID_ACHIEVEMENT_ID_31");
        PosliAchievmentNaServer(ref killer_Splneno, 33, "ANDROID_ACHIEVEMENT_ID_32");
        PosliAchievmentNaServer(ref assassin_Splneno, 34, "ANDROID_ACHIEVEMENT_ID_33");
        PosliAchievmentNaServer(ref slayer_Splneno, 35, "ANDROID_ACHIEVEMENT_ID_34");
        PosliAchievmentNaServer(ref thug_Splneno, 36, "ANDROID_ACHIEVEMENT_ID_35");
        PosliAchievmentNaServer(ref thatFeeling_Splneno, 37, "ANDROID_ACHIEVEMENT_ID_36");
        PosliAchievmentNaServer(ref unstoppable_Splneno, 38, "ANDROID_ACHIEVEMENT_ID_37");
        // The calls are independent, so their order has no effect; each one only reads its own
        // saved flag.
        PosliAchievmentNaServer(ref chosenOne_Splneno, 39, "ANDROID_ACHIEVEMENT_ID_38");
    }



    /// <summary>
    /// Reports one achievement as complete (100.0) if its saved flag is true; the flag is passed by
    /// reference but only read. On iPhone the identifier is the fixed prefix followed by
    /// idAchApple, so 7 gives the prefix plus "7". On Android, idAchAndroid is sent unchanged.
    /// </summary>
    void PosliAchievmentNaServer(ref bool ach_splnen, int idAchApple, string idAchAndroid){

        if(ach_splnen){

            if(Application.platform==RuntimePlatform.IPhonePlayer){
                // Report progress
                Social.ReportProgress("com.example.ninja.ach_" + idAchApple.ToString(), 100.0, 
                    (bool success) => {

                    // The result is only logged. A failed report is neither retried nor recorded,
                    // so it goes out again only on the next Menu load.
                    Debug.Log(success ? "Achievment Apple poslan" : "Achievment Apple CHYBA");
                }
                );

            }else if(Application.platform==RuntimePlatform.Android){
                // The Android callback ignores the result.
                Social.ReportProgress(idAchAndroid, 100.0, (bool success) => {


                });
            }

            // Printed on every platform, including those where nothing was sent.
            print ("POSILAM na server ids: " + idAchApple.ToString() + " - " + idAchAndroid);
        }
    }


    
}
