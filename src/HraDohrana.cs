using UnityEngine;
using System.Collections;

/// <summary>
/// Game-over screen: shows one random ending and the record boards, then moves on to the comment
/// panel after 5 seconds unless stopped.
/// </summary>
public class HraDohrana : MonoBehaviour {

    public GameObject[] konec;
    public GameObject[] recordTabule;

    // pouze pomocne promene, aby se nemusely zapisovat dlouhe nazvy
    private NinjaSystem ninjaSystem;




    #region UNITY

    void Awake() {
        // Every konec entry is expected to start inactive; exactly one is turned on. An empty
        // array throws here.
        konec[Random.Range(0, konec.Length)].SetActive(true);

        // The rest is skipped when no NinjaSystem exists, for example when this scene runs alone.
        if(GameObject.FindWithTag("NinjaSystem") != null) {
            ninjaSystem = GameObject.FindWithTag("NinjaSystem").GetComponent<NinjaSystem>();
            ninjaSystem.ZapniPanel(ninjaSystem.dohranoPanel);

            #region napsani komentare

            //first board - kdyz hrac baluje nejlepsi skore, tj pokud je to prvni jmeno na listě
            if(ninjaSystem.padlRekordPrehran) {
                foreach(GameObject tabule in recordTabule) {
                    tabule.SetActive(true);
                }
            } else {
                foreach(GameObject tabule in recordTabule) {
                    tabule.SetActive(false);
                }
            }

            // smazani diakritiky je kvuli nickum pro scoreLoop
            ninjaSystem.labelNick.text = MenuSystem.SmazDiakritiku(MenuSystem.jmenoHrace);

            StartCoroutine("AutomatickyPreskokNaKomentar");
            #endregion
        }
    }
    #endregion

    IEnumerator AutomatickyPreskokNaKomentar() {
        yield return new WaitForSeconds(5);
        ninjaSystem.ZapniPanel(ninjaSystem.leaveCommentPanel);
    }

    /// <summary>
    /// Stops the move to the comment panel, for example when the player leaves the screen first.
    /// </summary>
    public void StopniAutomatickyPreskokNaKomentar() {
        StopCoroutine("AutomatickyPreskokNaKomentar");
    }
}
