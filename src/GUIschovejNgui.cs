/*
 * Hides every direct child whose name begins with "tutorial"; grandchildren are not checked.
 */
using UnityEngine;

public class GUIschovejNgui : MonoBehaviour {

    public void VypniTutorialy() {
        foreach(Transform dite in transform) {
            if(dite.name.StartsWith("tutorial")) {
                NGUITools.SetActive(dite.gameObject, false);
            }
        }
    }
}
