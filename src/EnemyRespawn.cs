/*
 * Spawns one enemy from the NinjaSystem prefab at this spot and copies this spawner's settings
 * into it and its shield child. The clone's Start runs later than this method, so the jump timing
 * is already set when Enemy.Start calls InvokeRepeating.
 */
using UnityEngine;

public class EnemyRespawn : MonoBehaviour {

	public float smer= -0.5f;
	public float vyskaSkoku=1f;
	public float zacniSkakatZa;
	public float skakejKazdych;
	public bool pouzivaStit;
	public float jakDlouhoJeZapnut;
	public float jakDlouhoJeVypnut;

	void Start () {
		GameObject ninjaSystem = GameObject.FindGameObjectWithTag ("NinjaSystem");
		GameObject enemy = Instantiate(ninjaSystem.GetComponent<NinjaSystem> ().Enemy.gameObject, transform.position, Quaternion.identity) as GameObject; 
		Enemy skriptEnemy = enemy.GetComponent<Enemy> ();

		skriptEnemy.zacniSkakatZa = zacniSkakatZa;
		skriptEnemy.skakejKazdych = skakejKazdych;
		skriptEnemy.smer = smer;
		skriptEnemy.vyskaSkoku=vyskaSkoku;

		Transform stit = enemy.transform.FindChild ("Enemy_Stit");
		// Stit only cycles on and off when both durations are above 0.
		stit.gameObject.SetActive (pouzivaStit);
		stit.GetComponent<Stit> ().jakDlouhoJeZapnut = jakDlouhoJeZapnut;
		stit.GetComponent<Stit> ().jakDlouhoJeVypnut= jakDlouhoJeVypnut;



	}
}
