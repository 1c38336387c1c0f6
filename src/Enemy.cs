/*
 * Enemy that walks, jumps and dies once the player's game-start flag is set. Skakej runs on a
 * timer and only raises a jump request, which FixedUpdate carries out when a linecast finds
 * ground. Trigger contacts turn the enemy around, kill the player, or set smrt when a "Hvezdice"
 * object hits it. FixedUpdate then calls Smrt every step, and uzUmrel makes its work run once:
 * ragdoll launch, kill count, achievements and removal after 2 s.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	public AudioClip[] audioSmrt;
	public float zacniSkakatZa;
	public float skakejKazdych;
	public float smer;
	private Transform overeniNaZemi;
	public bool smrt=false;
	bool otocenyDoprava=true;
	bool vyskoc=false;
	private Animator enemyAnimator;
	private Ovladani ovladaniNinja;
	private Rigidbody2D rb;
	private Transform tr;
	public GameObject krevSplash;
	private GameObject krevSplashInstance;
	public float vyskaSkoku;
	Transform stit;
	public CircleCollider2D koliderHlavy;
	public CircleCollider2D koliderNohou;
	private NinjaSystem ninjaSystem;
	private AchievmentyZasobnik achievmentyZasobnik;
	private bool uzUmrel=false;




	void Start () {
		ninjaSystem = GameObject.FindWithTag ("NinjaSystem").GetComponent<NinjaSystem> ();
		enemyAnimator = GetComponent<Animator> ();
		ovladaniNinja = GameObject.FindGameObjectWithTag ("Player").GetComponent<Ovladani> ();
		// The delay and period are read only here, so later changes to zacniSkakatZa or
		// skakejKazdych do not affect the timer.
		InvokeRepeating ("Skakej", zacniSkakatZa, skakejKazdych);
		rb = GetComponent<Rigidbody2D>();
		tr = transform;
		overeniNaZemi = tr.FindChild ("overeniNaZemi");
		achievmentyZasobnik = GameObject.FindWithTag ("NinjaSystem").GetComponent<AchievmentyZasobnik> ();
		stit = tr.FindChild ("Enemy_Stit");

		// otocenyDoprava starts true, so this flip leaves it false with the scale mirrored.
		// FixedUpdate flips back on its first step if smer is positive.
		Otoc ();

	}

	void Skakej()
	{
		if (ovladaniNinja.startHry) {
			vyskoc = true;
		}
	}



	void FixedUpdate () 
	{ 
		if (ovladaniNinja.startHry) {
			if (!ovladaniNinja.smrt) {
				rb.velocity = new Vector2 (smer * 1.25f, rb.velocity.y);

				if (vyskoc) {
						// The mask has only the "Zeme" layer bit set, so a jump request can wait
						// several steps until the body stands on ground.
						bool dotyk = Physics2D.Linecast (tr.position, overeniNaZemi.position, 1 << LayerMask.NameToLayer ("Zeme"));
						if (vyskoc && dotyk) {
								rb.velocity = new Vector2 (rb.velocity.x, vyskaSkoku * 2.2f);
								enemyAnimator.SetTrigger ("Jump");
								vyskoc = false;
						}
				}

				if (smer > 0 && !otocenyDoprava)
						Otoc ();
				else if (smer < 0 && otocenyDoprava)
						Otoc ();
			} else {
				CancelInvoke ("Skakej");
				smer = 0;
				vyskoc = false;
			}

				if (smrt) {
						Smrt ();
						if (krevSplashInstance != null) {
								krevSplashInstance.transform.position = tr.position - new Vector3 (0f, 0.05f, 0f);
						}
				}

				// The parameter is the absolute speed, so it drops to 0 once smer is zeroed by a
				// death.
				enemyAnimator.SetFloat ("Walk", Mathf.Abs(smer));
		}
	}

	void Smrt()
	{
		if (!uzUmrel) {
			ninjaSystem.InstancujBublinku(tr, Bublinka.TypBublinky.SmrtEnemy, 0.2f);
			uzUmrel = true;
			koliderHlavy.enabled = false;
			koliderNohou.enabled = false;
			stit.gameObject.SetActive (false);

			if (ninjaSystem.krevZapnuta)
				krevSplashInstance = Instantiate (krevSplash, tr.position, Quaternion.identity) as GameObject;
	
			rb.fixedAngle = false;
			rb.gravityScale = 0.5f;

			// The sideways push is a random value between -150 and 150, and the upward push is a
			// fixed 50. The clamp below keeps each velocity axis within ±100.
			rb.AddForce (new Vector2 (Random.Range (-150f, 150f), 50));
			rb.velocity = new Vector2 (Mathf.Clamp (rb.velocity.x, -100, 100), Mathf.Clamp (rb.velocity.y, -100, 100));
			enemyAnimator.SetTrigger ("Die");
			CancelInvoke ("Skakej");
			smer = 0;
			vyskoc = false;
			Destroy (gameObject, 2f);
			
			// GetInt gives 0 for a missing key, so the first kill stores 1. The switch matches
			// exact totals, so each flag is set only on the kill that reaches 5, 10, 50 or 200.
			int celkovyPocetEnemyCoJsemZabil = PlayerPrefs.GetInt ("enemyZabit") + 1;
			PlayerPrefs.SetInt ("enemyZabit", celkovyPocetEnemyCoJsemZabil);
			
			switch (celkovyPocetEnemyCoJsemZabil) {
			case 5:
				achievmentyZasobnik.killer = true;
				break;
			case 10:
				achievmentyZasobnik.assassin = true;
				break;
			case 50:
				achievmentyZasobnik.slayer = true;
				break;
			case 200:
				achievmentyZasobnik.thug = true;
				break;
			default:
				break;
			}
			
			
			ninjaSystem.PrehrejZvuk (audioSmrt);



		}
		             


	}

	
	void Otoc()
	{
		otocenyDoprava=!otocenyDoprava;
		Vector3 smereniEnemy = tr.localScale;
		smereniEnemy.x*=-1;
		tr.localScale=smereniEnemy;
	}


	void OnTriggerEnter2D(Collider2D other)
	{
		// Only an enemy moving faster than 0.1 turns around here. The return means that contact is
		// not checked as a hit.
		if (Mathf.Abs (smer) > 0.1f) { 
						if (other.tag == "KonecLevelu" || other.tag == "Enemy") {
								smer *= -1;
								return;
						}
				}

		if (!smrt) {
						if (other.tag == "Player") {
								ovladaniNinja.smrt = true;	
						} else if (other.tag == "Hvezdice") {
								smrt = true;	
								Destroy (other.gameObject);
						}
				}

	}
}
