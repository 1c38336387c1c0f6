/*
 * Sets the main orthographic camera's size from the screen's height-to-width ratio at start.
 */
using UnityEngine;

public class CameraSize : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    float sizeOfScreen = (float)Screen.height/(float)Screen.width;
        Camera.main.orthographicSize = sizeOfScreen * 0.563f / 0.625f;
	}
	

}
