/*
 * Collectible key that bobs in place and, on player contact, raises the Engine's collected-key
 * count, updates the key achievement counter, plays a sound and destroys itself. DalsiLevelDvere
 * compares that count with engine.klice.Length to open the door.
 */
using UnityEngine;

public class Klic : MonoBehaviour 
{	
	public AudioClip audioKlic;
	NinjaSystem ninjaSystem;
	Engine engine;
	Transform tr;
	AchObecne achObecne;
	
	void Start ()
	{
		ninjaSystem = GameObject.FindWithTag("NinjaSystem").GetComponent<NinjaSystem>();
		engine = GameObject.FindWithTag("Engine").GetComponent<Engine>();
		tr = transform;
		achObecne = GameObject.FindWithTag("NinjaSystem").GetComponent<AchObecne>();
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player")
		{
			engine.pocetSebranychKlicu++;
			achObecne.PocitaniKlicu();
			ninjaSystem.PrehrejZvuk(audioKlic);
			Destroy(gameObject);
		}
	}
	
	void Update()
	{
		// The velocity follows a sine, so the position oscillates around its start with an
		// amplitude of about 0.05/3 units.
		tr.localPosition += new Vector3(0f,(Mathf.Sin(Time.time*3f))*.05f,0f)*Time.deltaTime;
	}
}
