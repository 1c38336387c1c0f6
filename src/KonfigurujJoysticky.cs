using UnityEngine;

/// <summary>
/// joystick boolein 
///     shield
///     gamepad
/// 
/// slouzi k zapinani panelu s ovladanim s buttony a klavesnici
/// aktivace posuvnikove navigace v menu
/// a odstraneni non hover changes
/// </summary>
public class KonfigurujJoysticky : MonoBehaviour {
    public GameObject[] zapniPanely;    // panely k zapinani pokud je joystick
    public static bool gamepad;
    public static bool shield;
    /// <summary>
    /// Static, so the joystick scan runs once per app session; later scene loads reuse the result,
    /// and controllers connected later are not picked up.
    /// </summary>
    public static bool init = false;    // abyhcom nebyli prehravani v Hlavni Menu na kazdem kroku

    #region UNITY

    void Awake() {
        if(!init) {
            init = true;
            NalezeniJoysticku();
        }
        AktivacePanelu();
        NastaveniKomponent();
    }
    #endregion

    void NalezeniJoysticku() {
        string[] pripojeneJoysticky = Input.GetJoystickNames();
        foreach(string joystick in pripojeneJoysticky) {
            // Any name that doesn't match this counts as a generic gamepad, and both flags can be
            // set at once.
            if(joystick.Contains("NVIDIA Corporation NVIDIA Controller v01.")) {
                shield = true;
                print("nVidia Shield nalezen");
            } else {
                gamepad = true;
                print("Obecny joystick nalezen");
            }
        }
    }

    void AktivacePanelu() {
        if((shield || gamepad) && zapniPanely.Length > 0) {
            foreach(GameObject panel in zapniPanely) {
                NGUITools.SetActive(panel, true);
            }
        }
    }

    void NastaveniKomponent() {
        UIKeyNavigation[] listKomponentUIKey = FindObjectsOfType(typeof(UIKeyNavigation)) as UIKeyNavigation[];
        foreach(UIKeyNavigation UIkomp in listKomponentUIKey) {
            if(shield || gamepad) {
                UIkomp.enabled = true;
            } else {
                UIkomp.enabled = false;
            }
        }

        //odstraneni hover sprites pokud je joystick
        UIButton[] listTlacitek = FindObjectsOfType(typeof(UIButton)) as UIButton[];
        // Hover sprites are cleared only when there is no controller, since touch has no hover;
        // with a controller they stay for key navigation.
        foreach(UIButton volakoli in listTlacitek) {
            if(!shield && !gamepad) {
                volakoli.hoverSprite2D = null;
            }
        }
    }
}
