/*
 * Shows the gravity direction by the sign of the object's vertical scale: GravitaceNahoru forces
 * it positive, and PrehodGravitaci flips whatever sign it has.
 */
using UnityEngine;

public class GUIGravitace : MonoBehaviour {

    //sipka nahoru = normalni gravitace
    public void GravitaceNahoru() {
        Vector3 tmpScale = transform.localScale;
        tmpScale.y = Mathf.Abs(tmpScale.y);
        transform.localScale = tmpScale;
    }

    public void PrehodGravitaci() {
        Vector3 tmpScale = transform.localScale;
        tmpScale.y *= -1f;
        transform.localScale = tmpScale;
    }
}
