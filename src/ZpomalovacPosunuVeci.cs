/*
 * Zone that slows moving objects: a PosunVeci entering it drops to speed 0.05 for
 * jakDlouhoZpomalovat seconds and cannot kill the player during that time, then both settings are
 * restored.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider2D))]
public class ZpomalovacPosunuVeci : MonoBehaviour {

    public float jakDlouhoZpomalovat = 1f;
    private float pocitadlo;
	
    void Update()
    {
        pocitadlo += Time.deltaTime;
    }
	void OnTriggerEnter2D(Collider2D other)
    {
        // Entries during the first half second after this component starts are ignored.
        if (pocitadlo > 0.5f) //nejde zpomalovat hned pri startu
        {

            PosunVeci provadenyPosun = other.gameObject.GetComponent<PosunVeci>();

            // A mover that is still slowed keeps its first slowdown.
            if (provadenyPosun != null && provadenyPosun.rychlostPosunu != 0.05f) //jde zpomalovat, existuje
            {
                // The coroutine clears muzeZabijet on this component, so the entering object is
                // expected to carry a ZabijNaDotek as well.
                ZabijNaDotek zabijNaDotek = other.gameObject.GetComponent<ZabijNaDotek>();

                StartCoroutine(Zpomal(provadenyPosun, provadenyPosun.rychlostPosunu, zabijNaDotek));
            }
        }
    }

    IEnumerator Zpomal(PosunVeci posunVeci, float puvodniRychlost, ZabijNaDotek zabijNaDotek)
    {
        posunVeci.rychlostPosunu = 0.05f;
        zabijNaDotek.muzeZabijet = false;
        yield return new WaitForSeconds(jakDlouhoZpomalovat);
        // The saved speed, rather than a fixed value, returns the mover to the speed it had on
        // entry.
        posunVeci.rychlostPosunu = puvodniRychlost;
        zabijNaDotek.muzeZabijet = true;
    }


}
