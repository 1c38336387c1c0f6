/*
 * Player controller: Update gathers input from keys, axes and the flags ControlConnect sets from
 * touch buttons, and FixedUpdate applies them to the Rigidbody2D, animator and sounds. skok,
 * gravitace and the shot flags are one-shot requests that Update sets only while false and
 * FixedUpdate consumes and clears, so a press between physics steps is kept. Nothing moves until
 * startHry turns true on first input. The muze* flags decide which abilities a level allows, and
 * smrt starts a single death sequence that takes a life and opens the continue screen.
 */
using UnityEngine;
using System.Collections.Generic;
using ChartboostSDK;

public class Ovladani : MonoBehaviour 
{	
	List<GameObject> ukazateleStrely;
	
	Rigidbody2D rb;
	Transform tr;
		
	public bool dovolSmer = true;
	
	public AudioClip audioSkok;
	public AudioClip audioDoubleSkok;
	public AudioClip[] audioSmrt;
	public AudioClip audioSmrtHudba;
	public AudioClip[] audioVystrel;
	
	public float smer; //smer: -1 = leva, 1 = prava
	bool otocenyDoprava = true;
	public bool drep;
	public bool skok;
	public bool vystrelHvezdici;
	public bool vystrelOstep;
	public bool chytilSe;
	public bool gravitace;
	public bool dovolSkok;
	public Transform hvezdice; //Spawnuta hvezdice
	public Transform ostep; //Spawnuty ostep
	
	public bool smrt;
	bool smrtPrehrana;
	public PhysicsMaterial2D smrtMaterial;
	public GameObject krevSplash;
	GameObject krevSplashInstance;
	public GameObject dieKousky;
	
	Animator ninjaAnimator;
	
	bool naZemi;
	[HideInInspector]
	public Collider2D[] naPlatforme;
	bool jsemVeVyskoku;
	public BoxCollider2D vrchniKolider;
	public CircleCollider2D spodniKolider;
	
	NinjaSystem ninjaSystem;
	ControlConnect controlConnect;
	
	[HideInInspector]
	public bool vynutOdpocet;
	[HideInInspector]
	public bool autorun;
	[HideInInspector]
	public bool muzeDoleva;
	[HideInInspector]
	public bool muzeDoprava;
	[HideInInspector]
	public bool muzeDrepnout;
	[HideInInspector]
	public bool muzeSkakat;
	[HideInInspector]
	public bool muzeSkakatDvojte;
	[HideInInspector]
	public bool muzeGravitace;
	
	public int pocetStrel;
	public bool nekonecnoStrel;
	/// <summary>
	/// Shots fired so far; used to hide ammo indicators from the end of the list backwards.
	/// </summary>
	int kolikratVystreleno;
	
	[HideInInspector]
	public bool muzeStriletHvezdici;
	[HideInInspector]
	public bool muzeStriletOstep;
	[HideInInspector]
	public bool muzeChytat;
	
	bool mackalJsemHorizontal;
	
	[HideInInspector]
	public bool startHry;
	[HideInInspector]
	public bool zmacknulJsemTouch;
	/// <summary>
	/// Seconds since this component started; key presses start the game or close the tutorial only
	/// after 0.5 s.
	/// </summary>
	float pocitaniProStisk;
	[HideInInspector]
	public bool autorunProvaden = true; //na PC při autorunu se to stepuje na false
	
	void Start()
	{
		ninjaAnimator = GetComponent<Animator>();
		
		ninjaSystem = GameObject.FindWithTag("NinjaSystem").GetComponent<NinjaSystem>();
		controlConnect = GameObject.FindWithTag("NinjaSystem").GetComponent<ControlConnect>();
		ukazateleStrely = GameObject.Find("UI Root").transform.FindChild("Ingame_panel").transform.FindChild("UKAZATELE Grid").gameObject.GetComponent<GUIpocetStrel>().strely;

		rb = GetComponent<Rigidbody2D>();
		tr = transform;
	}
	
	void FixedUpdate()
	{
		if (startHry)
		{
			if (dovolSmer)
			{
				// Horizontal speed is smer units per second while vertical speed is kept, so
				// gravity and jumps are unaffected.
				rb.velocity = new Vector2(smer*1f, rb.velocity.y);
				ninjaAnimator.SetFloat("Walk", Mathf.Abs(smer)); //Zajisti prehravani walk animace
			}
			
			if (drep)
			{
				VrchniKolider(0); //Vypne horni kolider, ktery je potreba pri drepu, protoze jinak nejde chytat
				ninjaAnimator.SetTrigger("Crouch");
				print("Drep");
			}drep = false;
			
			if (skok)
			{
				// dovolSkok allows jumping without ground contact. Jump speed scales with
				// gravityScale, so with flipped (negative) gravity the jump goes downward.
				if (naZemi || dovolSkok)
				{
					if (!chytilSe)
					{
						rb.velocity = new Vector2(rb.velocity.x, 2.1f*rb.gravityScale);
						jsemVeVyskoku = true;
						ninjaAnimator.SetTrigger("Jump");
						ninjaSystem.PrehrejZvuk(audioSkok);
						print("Skacu");
					}
				}
				else if (muzeSkakatDvojte && skok && !naZemi && jsemVeVyskoku && !chytilSe) //double jump
				{
					// The double jump needs jsemVeVyskoku from a first jump and clears it, so only
					// one extra jump follows each first jump; it uses 2.4 times gravityScale
					// against 2.1 for the first.
					jsemVeVyskoku = false;
					rb.velocity = new Vector2(rb.velocity.x, 2.4f*rb.gravityScale);
					ninjaAnimator.SetTrigger("DoubleJump");
					VrchniKolider(0);
					ninjaSystem.PrehrejZvuk(audioDoubleSkok);
					print("Double jump");
				}
			}skok = false;
					
			if (vystrelHvezdici || vystrelOstep) //jde o stejny spawn, pouze ostep ma solid a hvezdice prostoupi
			{
				// Star and spear share this path and differ only in prefab; the star wins if both
				// flags are set in one step.
				if (pocetStrel > 0 || nekonecnoStrel)
				{
					Transform tmpSpawn = null;
					if (vystrelHvezdici)
					{
						tmpSpawn = Instantiate(hvezdice, tr.position, Quaternion.identity) as Transform;
					}
					else if (vystrelOstep)
					{
						tmpSpawn = Instantiate(ostep, tr.position, Quaternion.identity) as Transform;
					}
					if (!otocenyDoprava)	tmpSpawn.GetComponent<LetStrely>().smerStrely = Strileni.SmerStrely.Doleva;
					if (!nekonecnoStrel)
					{
						pocetStrel--;
						kolikratVystreleno += 1;
						// Example: with 5 indicators the first shot hides index 4, the second
						// index 3; pocetStrel must not exceed ukazateleStrely.Count or the index
						// goes negative.
						ukazateleStrely[ukazateleStrely.Count-kolikratVystreleno].SetActive(false);
					}
					ninjaSystem.PrehrejZvuk(audioVystrel);
				}
			}
			vystrelHvezdici = false;
			vystrelOstep = false;
			
			// Flipping needs ground contact: gravityScale and the y scale are both negated, which
			// also mirrors the ground probe in Update.
			if (gravitace && naZemi)
			{
				rb.gravityScale *= -1f; 
				Vector3 tmpScale = tr.localScale;
				tmpScale.y *= -1f;
				tr.localScale = tmpScale;
				ninjaAnimator.SetTrigger("Gravity");
				ninjaSystem.guiGravitace.PrehodGravitaci();
			}
			gravitace = false;
			
			if (smer > 0.1f && !otocenyDoprava)	Otoc();
			else if (smer < -0.1f && otocenyDoprava)	Otoc();
		}
		
		// smrtPrehrana makes this block run once per death, even though smrt stays set.
		if (smrt && !smrtPrehrana)
		{
			//Instanciace bublinek smrti
			if (Random.value > 0.5f)	ninjaSystem.InstancujBublinku(tr, Bublinka.TypBublinky.SmrtHrace, 0.2f);
			
			if (rb.gravityScale < 0f)	rb.gravityScale *= -1f; //Pokud umira behem obraceni, tak tim vrati obraceni do puvodni pozice
			smrtPrehrana = true;
			ninjaAnimator.SetTrigger("Die");
			rb.AddForce(Vector2.up*100f);
			vrchniKolider.enabled = false;
			spodniKolider.sharedMaterial = smrtMaterial;
			spodniKolider.enabled = false;
			spodniKolider.enabled = true;
			
			if (ninjaSystem.krevZapnuta)	krevSplashInstance = Instantiate(krevSplash, tr.position, Quaternion.identity) as GameObject;
			// Lives are reduced here; the pause key below and ControlConnect.Restart check
			// pocetZivotu > 0 afterward.
			ninjaSystem.pocetZivotu -= 1;
			ninjaSystem.ObrazovkaPoUbraniZivotuStart(); //Zapne panel
			GameObject.Find("FLURRY").GetComponent<Flurry_moje>().LogDeath(Application.loadedLevelName,ninjaSystem.jakyLevelHraju+1);
			ninjaSystem.PrehrejZvuk(audioSmrt);
			ninjaSystem.PrehrejZvuk(audioSmrtHudba);
			print("Umiram");
		}
	}
	
	void Update()
	{
		pocitaniProStisk += Time.deltaTime;
		//Smer
		if (((Input.anyKeyDown && pocitaniProStisk > 0.5f) || Input.GetAxis("Horizontal") > 0.2f || zmacknulJsemTouch) && !autorun && !vynutOdpocet && !ninjaSystem.zobrazujiTutorial)	startHry = true;
		
		// startHry is set on a key press after 0.5 s, a horizontal axis above 0.2 or a touch flag,
		// but not during autorun, a forced countdown or a tutorial; this class never clears it.
		if (startHry)
		{
			// All input handling and ground checks wait while a Chartboost ad is visible.
			if (!Chartboost.isImpressionVisible())
			{
				if (smrt)
				{
					// While dead, smer eases toward 0 by 5% per frame, e.g. 1, 0.95, 0.9025, so
					// the body slows gradually.
					smer = Mathf.Lerp(smer, 0f, 0.05f);
					chytilSe = false;
					if (krevSplashInstance != null)	krevSplashInstance.transform.position = tr.position - new Vector3(0.0f, 0.05f, 0.0f);
				}
				else
				{
					// mackalJsemHorizontal lets a released axis reset smer to 0 without
					// overwriting values set by touch buttons when no axis was used.
					if (Input.GetAxisRaw("Horizontal") != 0f)
					{
						smer = Input.GetAxisRaw("Horizontal");
						mackalJsemHorizontal = true;
					}
					else if (Input.GetAxisRaw("Horizontal") == 0f && mackalJsemHorizontal)
					{
						smer = 0f;
						mackalJsemHorizontal = false;
					}
					
					// Autorun forces running right; if left is allowed, holding left or a
					// touch-left press (autorunProvaden false) stops the ninja instead of
					// reversing.
					if (autorun)
					{
						if (muzeDoleva)
						{
							if (!autorunProvaden || Input.GetAxisRaw("Horizontal") < 0f)	smer = 0f;
							else	smer = 1f;
						}
						else	smer = 1f;
					}
					else
					{
						// Without autorun, a direction the level does not allow is clamped to 0;
						// with neither flag set, smer is left as it is.
						if (muzeDoprava && muzeDoleva)	{}
						else if (muzeDoprava)
						{
							if (smer < 0f)	smer = 0f;
						}
						else if (muzeDoleva)
						{
							if (smer > 0f)	smer = 0f;
						}
					}
					
					//Drep
					if (muzeDrepnout)
					{
						if (Input.GetButtonDown("Crouch"))	drep = true;
					}
					
					//Skok
					if (muzeSkakat || muzeSkakatDvojte)	if (skok == false)	skok = Input.GetButtonDown("Jump");
					
					//Gravitace
					if (muzeGravitace)	if (gravitace == false)	gravitace = Input.GetButtonDown("Special");
						
					//Strileni
					if (muzeStriletHvezdici)	if (vystrelHvezdici == false)	vystrelHvezdici = Input.GetButtonDown("Special");
					// Gravitace, both shot types and grabbing all read the Special button, so
					// every enabled muze* ability responds to the same press.
					if (muzeStriletOstep)	if (vystrelOstep == false)	vystrelOstep = Input.GetButtonDown("Special");
					
					//Chytani
					if (muzeChytat)
					{
						if (Input.GetButtonDown("Special"))	chytilSe = true;
						if (Input.GetButtonUp("Special"))	chytilSe = false;
					}
				}
				
				//Je-li na zemi - tak: zabere a vystreli stred kruhoveho kolideru v nejnizsim bode 
				Vector3 hidPos1 = tr.position + new Vector3(-0.05f, 0f, 0f)*rb.gravityScale;
				// The probe box runs from 0.05 left of center to 0.05 right and 0.11 below;
				// multiplying by gravityScale mirrors it, so with gravityScale -1 it checks above.
				// naZemi is true on a Zeme collider or on any Platforma collider.
				Vector3 hidPos2 = tr.position + new Vector3(0.05f, -.11f, 0f)*rb.gravityScale;
				
				naZemi = Physics2D.OverlapArea(hidPos1, hidPos2, 1 << LayerMask.NameToLayer("Zeme"));
				// naPlatforme is also read by ParentniNinju to attach the player to platforms.
				naPlatforme = Physics2D.OverlapAreaAll(hidPos1, hidPos2, 1 << LayerMask.NameToLayer("Platforma"));
				if (naPlatforme.Length > 0)	naZemi = true;
				Debug.DrawLine(hidPos1, hidPos2);
			}
		}
		else if (ninjaSystem.zobrazujiTutorial && Input.anyKeyDown && pocitaniProStisk > 0.5f)
		{
			GameObject.FindGameObjectWithTag("NinjaSystem").GetComponent<ControlConnect>().TutorialVypni();
		}
		
		if (Input.GetButtonDown("Pauza") || Input.GetKeyDown(KeyCode.Escape))
		{
			// Pausing is blocked once no lives remain.
			if (ninjaSystem.pocetZivotu > 0)
			{
				controlConnect.Pauza();
			}
		}
	}
	
	void Otoc()
	{
		otocenyDoprava = !otocenyDoprava;
		Vector3 tmpScale = tr.localScale;
		tmpScale.x *= -1f;
		tr.localScale = tmpScale;
	}
	
	/// <summary>
	/// Any value other than 1 disables the upper collider; only 0 is passed in this class.
	/// </summary>
	void VrchniKolider(int stav)
	{
		vrchniKolider.enabled = stav == 1 ? true : false;
	}
	
	public void DieNinjaKousky()
	{
		Instantiate(dieKousky, tr.position, Quaternion.identity);
	}
	
}
