/*
 * Rope the player can hang on: while the player's chytilSe flag is set and the player is inside
 * the trigger, the rope parents the player to itself, makes the player's body kinematic and blocks
 * direction input. Once chytilSe clears, Update releases the player and restores those settings.
 * The rope's Animator plays at rychlostLana.
 */
using UnityEngine;

public class Lano : MonoBehaviour
{
    public float rychlostLana;
    private Transform tr;
    private GameObject ninja;
    private Animator ninjaAnimator;
    private Ovladani ovladani;
    private bool drzimSe;
    private Animator animator;
    private bool chytlJsemSe;

    void Start()
    {
        tr = transform;
        ninja = GameObject.FindWithTag("Player");
        ovladani = ninja.GetComponent<Ovladani>();
        ninjaAnimator = ninja.GetComponent<Animator>();
        animator = GetComponent<Animator>();
        animator.speed = rychlostLana;
    }

    // Update is called once per frame
    void Update()
    {
        // chytlJsemSe limits the release to the rope that actually caught the player.
        if (!ovladani.chytilSe && chytlJsemSe) { PustSe();}
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" && ovladani.chytilSe) {ChytSe();}

    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Player" && ovladani.chytilSe) {ChytSe();}

    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Leaving the trigger turns jumping off; PustSe turns it back on.
        if (other.tag == "Player" ) { ovladani.dovolSkok = false;}
    }

    void ChytSe()
    {
        // drzimSe stops the Stay callback from repeating the grab on every physics step.
        if (!drzimSe)
        {
            chytlJsemSe = true;
            ninja.transform.parent = tr;
            ninja.rigidbody2D.isKinematic = true;
            ovladani.dovolSmer = false;
            ninjaAnimator.SetFloat("Walk", 0f);
            drzimSe = true;
            print("Chytam se lana");
        }
    }

    void PustSe()
    {
        chytlJsemSe = false;
        ovladani.dovolSkok = true;
        ninja.transform.parent = null;
        ninja.rigidbody2D.isKinematic = false;
        ovladani.dovolSmer = true;
        drzimSe = false;
        // Clears any rotation the player took on while parented to the rope.
        ninja.transform.eulerAngles = new Vector3(0, 0, 0);
        print("Poustim se lana");
    }
}
