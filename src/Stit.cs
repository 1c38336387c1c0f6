/*
 * Shield that blinks on for jakDlouhoJeZapnut seconds, then off for jakDlouhoJeVypnut seconds,
 * switching its collider, sprite and killing flag together. It also removes "Hvezdice" objects
 * that hit it.
 */
using UnityEngine;

public class Stit : MonoBehaviour {

	public float jakDlouhoJeZapnut;
	public float jakDlouhoJeVypnut;
	private float pocitadlo;
	/// <summary>
	/// Starts in the on phase. For example, with 2 and 1 it is on from 0 to 2 s, off from 2 to 3 s,
	/// and on again from 3 s.
	/// </summary>
	private bool buduVypinat = true;
	private BoxCollider2D kolider;
	private SpriteRenderer sprite;
	private ZabijNaDotek zabijNaDotek;

	void Awake () {
		kolider = GetComponent<BoxCollider2D> ();
		sprite = GetComponent<SpriteRenderer> ();
		zabijNaDotek = GetComponent<ZabijNaDotek> ();
	}
	
	void Update () {

		if (jakDlouhoJeZapnut >0 && jakDlouhoJeVypnut>0) {
						pocitadlo += Time.deltaTime;
						
						if (buduVypinat) {
								if (pocitadlo >= jakDlouhoJeZapnut) {
										ZapniVypni (false);
										// Resetting to 0 drops the part of the frame time past the
										// limit.
										pocitadlo = 0;
										buduVypinat = false;
								}
						} else {
								if (pocitadlo >= jakDlouhoJeVypnut) {
										ZapniVypni (true);
										pocitadlo = 0;
										buduVypinat = true;
								}
						}
				}
	}

	void ZapniVypni(bool stav)
	{
		kolider.enabled = stav;
		sprite.enabled = stav;
		zabijNaDotek.muzeZabijet = stav;
	}
	
	
	void OnTriggerEnter2D (Collider2D other) 
	{
		// The collider is disabled during the off phase, so stars hit the shield only while it is
		// visible.
		if (other.tag == "Hvezdice") 
			Destroy(other.gameObject);
	}
}
