/*
 * Fills strely with the first pocetStrel child icons, in child order, showing those and hiding the
 * rest; with nekonecnoStrel every icon is hidden and the list stays empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIpocetStrel : MonoBehaviour {

    //ikonky strel, Ovladani je schovava od konce
    public List<GameObject> strely = new List<GameObject>();

    public void VyplnStrely() {
        Engine engine = GameObject.FindWithTag("Engine").GetComponent<Engine>();
        strely.Clear();
        foreach(Transform ikonka in transform) {
            bool zobrazit = !engine.nekonecnoStrel && strely.Count < engine.pocetStrel;
            NGUITools.SetActive(ikonka.gameObject, zobrazit);
            if(zobrazit) {
                strely.Add(ikonka.gameObject);
            }
        }
    }
}
