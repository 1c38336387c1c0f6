/*
 * Raises achievement flags on the AchievmentyZasobnik beside it: welcome at the start, devilsSon
 * on a pekelnyLevel, and keymaster from a key count kept in PlayerPrefs.
 */
using UnityEngine;

public class AchObecne : MonoBehaviour {

    //obecne achievmenty, ukladani a zobrazeni resi AchievmentyZasobnik
    public void ZavolejNaZacatku() {
        AchievmentyZasobnik achievmentyZasobnik = GetComponent<AchievmentyZasobnik>();
        achievmentyZasobnik.welcome = true;
        if(GameObject.FindWithTag("Engine").GetComponent<Engine>().pekelnyLevel) {
            achievmentyZasobnik.devilsSon = true;
        }
    }

    public void PocitaniKlicu() {
        int pocetKlicu = PlayerPrefs.GetInt("klicSebran") + 1;
        PlayerPrefs.SetInt("klicSebran", pocetKlicu);
        // Equality, so only the tenth key sets keymaster; a missing key reads as 0, so the first
        // key stores 1.
        if(pocetKlicu == 10) {
            GetComponent<AchievmentyZasobnik>().keymaster = true;
        }
    }
}
