/*
 * Listens to PurchaseController on the same object and turns its events into game state. Loaded
 * products set a static flag. A finished purchase is logged, stored in EncryptedPlayerPrefs and
 * refreshes the menu. A failed continue purchase brings back the life-lost screen.
 */
using UnityEngine;
using Brarozo.InAppPurchase;

public class PurchaseController_moje : MonoBehaviour {

    public static bool inAppyNacteny;

    void Awake() {
        //PurchaseController vola ProductsLoaded uz ve svem Startu
        PurchaseController purchaseController = GetComponent<PurchaseController>();
        purchaseController.ProductsLoaded += ProduktyNacteny;
        purchaseController.PurchaseSucceeded += NakupHotov;
        purchaseController.PurchaseFailed += NakupSelhal;
    }

    void ProduktyNacteny() {
        inAppyNacteny = true;
    }

    void NakupHotov(Purchase nakup) {
        // Needs an object named FLURRY with Flurry_moje; without it this line throws before
        // anything is stored.
        GameObject.Find("FLURRY").GetComponent<Flurry_moje>().LogStore(nakup.id);
        switch(nakup.id) {
            case "com.elvomex.ninja.4hearts":
                //obnova nakupu nesmi prepsat 5 srdci
                if(EncryptedPlayerPrefs.GetInt("pocetZivotuNaZacatku") < 4) {
                    EncryptedPlayerPrefs.SetInt("pocetZivotuNaZacatku", 4);
                }
                break;
            case "com.elvomex.ninja.5hearts":
                EncryptedPlayerPrefs.SetInt("pocetZivotuNaZacatku", 5);
                // The 5-heart purchase also switches off ads; NinjaSystem checks inAPP_removeAds
                // before it creates an ad view.
                EncryptedPlayerPrefs.SetInt("inAPP_removeAds", 1);
                break;
            case "com.elvomex.ninja.continue":
                // Example: a stored refill count of 2 becomes 3; outside a game the heart just
                // stays in that count.
                EncryptedPlayerPrefs.SetInt("refillSrdce", EncryptedPlayerPrefs.GetInt("refillSrdce") + 1);
                //ve hre se srdce hned pouzije
                if(GameObject.FindWithTag("NinjaSystem") != null) {
                    GameObject.FindWithTag("NinjaSystem").GetComponent<ControlConnect>().InsertCoin();
                }
                break;
        }

        // Runs for every id, unknown ones too, so the menu's coin label and purchase buttons
        // refresh whenever a MenuSystem exists.
        MenuSystem menuSystem = FindObjectOfType<MenuSystem>();
        if(menuSystem != null) {
            menuSystem.NastavCoinLabel();
            menuSystem.NactiInAppyGUIsKontrolou();
        }
    }

    void NakupSelhal(Purchase nakup) {
        //InsertCoin panel po smrti schoval, vrati se i se zpomalenim
        if(nakup.id == "com.elvomex.ninja.continue" && GameObject.FindWithTag("NinjaSystem") != null) {
            NinjaSystem ninjaSystem = GameObject.FindWithTag("NinjaSystem").GetComponent<NinjaSystem>();
            ninjaSystem.ZapniPanel(ninjaSystem.panelPoUbraniZivota);
            // Time goes back to the third speed the life-lost screen uses, without counting
            // another death as ObrazovkaPoUbraniZivotuStart would.
            Time.timeScale = 1f / 3f;
        }
    }
}
