/*
 * Spins its object about z at rychlostOtaceni degrees per second.
 */
using UnityEngine;


public class Rotacka : MonoBehaviour {
    
	public float rychlostOtaceni;
	private Transform tr;

	void Start () {
	    tr = transform;
	}


	void Update () {
        tr.Rotate(new Vector3(0, 0, rychlostOtaceni * Time.deltaTime));
	}
}
