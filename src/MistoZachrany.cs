/*
 * Shows its sprite only within a time window: once the player's startHry flag is set, a counter
 * accumulates seconds, and the sprite is visible while the counter is between zobraziSe and zmizi
 * inclusive.
 */
using UnityEngine;

public class MistoZachrany : MonoBehaviour {

    private SpriteRenderer sr;
    public float zobraziSe;
    public float zmizi;
    private float pocitadlo;
    private Ovladani ovladani;

    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
        // Hidden from the start until the window opens.
        sr.enabled = false;
    }

    void Start()
    {
        ovladani = GameObject.FindWithTag("Player").GetComponent<Ovladani>();
    }

	void Update () {
	    if(ovladani.startHry) {pocitadlo += Time.deltaTime;}

	    if (pocitadlo >= zobraziSe && pocitadlo <= zmizi)
        {
	        sr.enabled = true;
	    }
        else
        {
	        sr.enabled = false;
	    }
	}
}
