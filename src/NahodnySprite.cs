/*
 * Assigns a random entry of sprites to the SpriteRenderer on Awake.
 */
using UnityEngine;

public class NahodnySprite : MonoBehaviour {
	
	public Sprite[] sprites;
	// Use this for initialization
	void Awake () {		
		GetComponent<SpriteRenderer>().sprite = sprites[Random.Range(0,sprites.Length)];
	}
}
