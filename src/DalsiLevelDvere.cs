/*
 * Door that slides upward once all keys of the level are collected and the player touches it;
 * Start deactivates it in levels without keys. Opening runs as a 3 s coroutine that raises the
 * door by 0.1 units per second, disables its own trigger and then enables the parent's
 * BoxCollider2D.
 */
using UnityEngine;
using System.Collections;

public class DalsiLevelDvere : MonoBehaviour 
{	
	public AudioClip audioDvere;
	Transform tr;
	Engine engine;
	NinjaSystem ninjaSystem;
	
	bool otevirejDvere;
	bool dvereOtevreny;
	
	BoxCollider2D koliderDveriProOtevreni;
	
	void Awake()
	{	
		tr = transform;
		engine = GameObject.FindWithTag("Engine").GetComponent<Engine>();
		koliderDveriProOtevreni = GetComponent<BoxCollider2D>();
	}
	
	void Start ()
	{
		ninjaSystem = GameObject.FindWithTag("NinjaSystem").GetComponent<NinjaSystem>();
		if (engine.klice.Length > 0)	gameObject.SetActive(true);
		else	gameObject.SetActive(false);
	}
	
	void Update () 
	{
		if (otevirejDvere)
		{
			tr.Translate(0f,0.1f*Time.deltaTime,0f);
		}
	}
	
	void OnTriggerStay2D(Collider2D other)
	{
		// The coroutine disables this trigger at once, so opening starts only once; dvereOtevreny
		// blocks it after opening.
		if (other.tag == "Player" && engine.pocetSebranychKlicu == engine.klice.Length && !dvereOtevreny)	
		{
			StartCoroutine("ZacniOteviratDvere");
			ninjaSystem.PrehrejZvuk(audioDvere);
		}
	}
	
	IEnumerator ZacniOteviratDvere()
	{
		otevirejDvere = true;
		koliderDveriProOtevreni.enabled = false;
		yield return new WaitForSeconds(3f);
		otevirejDvere = false;
		transform.parent.GetComponent<BoxCollider2D>().enabled = true;
		dvereOtevreny = true;
		print("Oteviram dvere");
	}
}
