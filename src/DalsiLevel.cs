/*
 * Finishes a level when the player stands in its trigger: it updates lives or level index and
 * score on NinjaSystem, then loads the next scene or the record scene. The trigger is disabled
 * from the start when the level has keys, so it stays inactive until something re-enables it.
 * levelDohran makes the finish run once even though OnTriggerStay2D fires every physics step.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class DalsiLevel : MonoBehaviour 
{
	Engine engine;
	Ovladani ovladani;
	NinjaSystem ninjaSystem;
	
	BoxCollider2D koliderDalsiLevel;
	
	public Sprite pekelnaTextura;
	public bool levelDohran;

	void Awake()
	{
		koliderDalsiLevel = GetComponent<BoxCollider2D>();
		engine = GameObject.FindWithTag("Engine").GetComponent<Engine>();
		// ninjaSystem is looked up only when a UI Root exists; NactiDalsiLevel depends on it, and
		// the finish code is guarded by the same check.
		if (GameObject.Find("UI Root") != null)	ninjaSystem = GameObject.FindWithTag("NinjaSystem").GetComponent<NinjaSystem>();
		
		if (engine.klice.Length > 0)	koliderDalsiLevel.enabled = false;
	}
	
	void Start ()
	{
		ovladani = GameObject.FindWithTag("Player").GetComponent<Ovladani>();
	}
	
	void OnTriggerStay2D(Collider2D other)
	{
		if (other.tag == "Player" && !levelDohran && !ovladani.smrt)
		{
			levelDohran = true;
			//Skoci na dalsi level jen pokud ninja netvoril Popup - jedine v popupu se pouzije tato funkce
			if (GameObject.Find("UI Root") != null)
			{
				// In a hell level the player gains a life and the level index stays the same, so
				// the same level is loaded again; otherwise the index advances and both score
				// values are added.
				if (engine.pekelnyLevel)
				{
					ninjaSystem.pocetZivotu++;
					if (PlayerPrefs.GetInt("debugMode") == 1) ninjaSystem.jakyLevelHraju = 0;
				}
				else
				{
					ninjaSystem.jakyLevelHraju++;
					ninjaSystem.score += (int)engine.scoreNaLevel;
					ninjaSystem.score += engine.scoreZaLevel;
				}
			
				NactiDalsiLevel();
			}
			print("Dalsi level");
		}
	}
	
	void NactiDalsiLevel()
	{
		int indexLevelu = ninjaSystem.seznamIndexuLevelu[ninjaSystem.jakyLevelHraju];
		// TestRekordu together with padlRekordPrehran shows the record scene at most once per run;
		// PokracujPoRekordu in ControlConnect then loads seznamIndexuLevelu[jakyLevelHraju].
		if (ninjaSystem.TestRekordu() && !ninjaSystem.padlRekordPrehran) //Naskoci na nej jen jednou	
		{
			GameObject.Find("HUDBA").GetComponent<Hudba>().jakaSkladba = 2;
			ninjaSystem.padlRekordPrehran = true;
			Application.LoadLevel("PadlRekord");
		}
		else
		{
			Application.LoadLevel(indexLevelu);
		}
	}

}
