using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider2D))]
public class ZpomalovacPosunuVeci : MonoBehaviour {

    private float puvodniRychlost;
    public float jakDlouhoZpomalovat = 1f;
    private float pocitadlo;
    private ZabijNaDotek zabijNaDotek;
	
    void Update()
    {
        pocitadlo += Time.deltaTime;
    }
	void OnTriggerEnter2D(Collider2D other)
    {
        // Entries in the first half second are ignored, so objects overlapping at scene load are
        // not slowed.
        if (pocitadlo > 0.5f) //nejde zpomalovat hned pri startu
        {

            PosunVeci provadenyPosun = other.gameObject.GetComponent<PosunVeci>();

            if (provadenyPosun != null) //jde zpomalovat, existuje
            {
                if (zabijNaDotek == null)
                {
                    // The mover needs a ZabijNaDotek as well, since Zpomal uses it.
                    zabijNaDotek = other.gameObject.GetComponent<ZabijNaDotek>();
                }

                puvodniRychlost = provadenyPosun.rychlostPosunu;

                StartCoroutine(Zpomal(provadenyPosun));
            }
        }
    }

    IEnumerator Zpomal(PosunVeci posunVeci)
    {
        posunVeci.rychlostPosunu = 0.05f;
        // While slowed, the mover cannot kill the player.
        zabijNaDotek.muzeZabijet = false;
        yield return new WaitForSeconds(jakDlouhoZpomalovat);
        posunVeci.rychlostPosunu = puvodniRychlost;
        zabijNaDotek.muzeZabijet = true;
    }


}
