/*
 * Drives the main menu scene. Awake loads the InitMenu scene additively when no HUDBA object
 * exists, writes first-run defaults and applies the stored settings; Start then picks the first
 * panel and fills in the highscore, coin count and store prices. ZapniPanelMenu leaves only the
 * requested panel active among the eight menu panels and moves the UI selection to that panel's
 * button, and the buttons and the Escape key all route through it. A free-coin timer, saved as a
 * time string, is polled every five seconds and adds one to refillSrdce once
 * Notifikace.zaKolikMinut minutes have passed. The settings toggles flip 0/1 ints in PlayerPrefs
 * and reapply music and blood.
 */
using UnityEngine;
using TinyLootSDK.Library;
using System.Collections;
using System.Collections.Generic;
using System;


public class MenuSystem : MonoBehaviour{
	
	static public  string jmenoHrace = "Player";
	/// <summary>
	/// Blood particle systems; NastavBlood sets each one's maxParticles to 1000 or 0.
	/// </summary>
	public ParticleSystem[] krev;
	public GameObject podkladGrafika;
	public GameObject panelHlavni;
	public GameObject infoBublinkaOptions;
	public UILabel labelCoiny;
	
	/// <summary>
	/// Each ActiveButton field is the object ZapniPanelMenu makes UICamera.selectedObject when its
	/// panel opens, so keys and gamepad have a focus.
	/// </summary>
	public GameObject ActiveButtonPanelHlavni;
	
	public GameObject panelShop;
	public GameObject ActiveButtonPanelShop;
	
	public GameObject panelInfo;
	public GameObject ActiveButtonPanelInfo;
	
	public GameObject panelWall;
	public GameObject ActiveButtonPanelWall;
	public UILabel wallText;
	public UIScrollView wallScrollView;

	public GameObject panelGamepad;
	public GameObject ActiveButtonPanelGamepad;

	public GameObject panelQuit;
	public GameObject ActiveButtonPanelQuit;
	
	public GameObject panelFreeCoin;
	public GameObject ActiveButtonFreeCoin;
	
	public GameObject panelShopAds;
	public GameObject ActiveButtonShopAds;	
	
	public UILabel labelHighscore;

	/// <summary>
	/// Start of the current free-coin wait, kept in memory alongside the string saved under the
	/// same key.
	/// </summary>
	DateTime posledniUlozenyCas;	

	/// <summary>
	/// Receives the second line of every three-line wall entry read by NactiWall.
	/// </summary>
	List<string> seznamPoctuSmrti = new List<string>();
	
	/// <summary>
	/// Store buttons; each has a child "Label cena" that NactiInAppyGUI fills with a price or
	/// "Bought".
	/// </summary>
	public GameObject inapp1;
	public GameObject inapp2;
	public GameObject inapp3;
	
	public UIToggle toggleMusic;
	public UIToggle toggleBlood;
	public UIToggle toggleSmallControls;
	public UIToggle toggleEveryplay;
	
	/// <summary>
	/// PrvniSpusteni must run before NactiNastaveni so that on the very first run the toggle keys
	/// already hold their defaults when they are read.
	/// </summary>
	void Awake () {
		if (GameObject.Find("HUDBA")==null) Application.LoadLevelAdditive("InitMenu");
		podkladGrafika.SetActive(true);
		PrvniSpusteni();
		NactiNastaveni();
	}

	/// <summary>
	/// Waits one second, then sizes the camera from the screen's height-to-width ratio; for
	/// 1080x1920 the ratio is 0.5625 and the size is 0.5625*0.563/0.625, about 0.507.
	/// </summary>
	IEnumerator WPnastavPodklad () {
		yield return new WaitForSeconds(1);
		float ratio = (float)Screen.height / (float)Screen.width;
		Camera.main.orthographicSize = ratio*0.563f/0.625f;
	}
	
	void Start () {
		Application.targetFrameRate = 60;
		// WaitForSeconds uses scaled time, so with a timeScale of 0 the coroutines in this scene
		// would never resume.
		Time.timeScale = 1;
		
		//pokud uz je hrac ve hre a vrati se do menu, tak se zobrazuje jeste plne HUD, to je nutne smazat
		GameObject UIRoot =GameObject.Find("UI Root");
		if (UIRoot!=null) {
			Destroy(UIRoot);
			Destroy(GameObject.Find("NINJA SYSTEM"));
		}
		
		PlayerPrefs.SetInt("debugMode",0);
		
		//zkontrolujeme jakej panek se ma zobrazit (pokud byl ukoncen level ve hre, tak to nema, ale spis zobrazi shopAds)
		if (PlayerPrefs.GetInt("infantryMan_Splneno")==1 && PlayerPrefs.GetInt("ShopAdsZobrazena") != 1) {ZapniPanelMenu(panelShopAds);PlayerPrefs.SetInt("ShopAdsZobrazena",1);}
		else ZapniPanelMenu(panelHlavni);
		
		//zobrazeni nejvetsiho skore
		int nejakeHighscore = EncryptedPlayerPrefs.GetInt("highscore");
		// A stored highscore of 0 (or none) leaves the label empty instead of showing 0.
		if (nejakeHighscore>0) labelHighscore.text = "HIGHSCORE\n" + EncryptedPlayerPrefs.GetInt("highscore");
		else labelHighscore.text = string.Empty;
		
		// The prices appear later, once the purchase list has loaded.
		NactiInAppyGUIsKontrolou();

		//vypne ostatni skladby
		// On the first start HUDBA is still loading with InitMenu, and its new Hudba starts on track
		// 0 by itself.
		GameObject hudba = GameObject.Find("HUDBA");
		if (hudba!=null)
		{
			hudba.GetComponent<AudioSource>().Stop();

			// Play sets jakaSkladba to 1 before loading the game, and this puts it back to the
			// menu track.
			hudba.GetComponent<Hudba>().jakaSkladba = 0;
		}
		
		NastavCoinLabel();
		
		// A wall post that could not be sent earlier is retried once per menu start; on failure
		// the stored request stays for the next start.
		if (EncryptedPlayerPrefs.GetString("ulozenaWall").Length>0)	StartCoroutine("SendCommentOpetovne"); 

		// A saved time means a wait is already running and only polling resumes; otherwise a new
		// wait starts only when the coin count is 0.
		if (EncryptedPlayerPrefs.GetString("posledniUlozenyCas").Length>0)
		{
			posledniUlozenyCas=Convert.ToDateTime(EncryptedPlayerPrefs.GetString("posledniUlozenyCas"));
			// First check after 1 second, then every 5 seconds.
			InvokeRepeating("PridavaniCoinu",1f,5f);
			print("Posledni ulozeny cas: " + posledniUlozenyCas);
		}
		else
		{
			if (EncryptedPlayerPrefs.GetInt("refillSrdce")==0)	
			{
				EncryptedPlayerPrefs.SetString("posledniUlozenyCas",DateTime.Now.ToString());
				posledniUlozenyCas=DateTime.Now;
				InvokeRepeating("PridavaniCoinu",1f,5f);
				Notifikace.NastavNotifikaci();
				print("Neni ulozeny cas a nemam zadny refill, ukladam cas");
			}
			else	print("Zadny cas pro free coin neni ulozeny, ale mam refilly");
		}

		Notifikace.SmazIconBadge();
	}
	
	
	
	/// <summary>
	/// The two flags are checked separately, so the defaults under prvniSpusteni2 are written even
	/// where prvniSpusteni is already 1.
	/// </summary>
	void PrvniSpusteni()//jen jedou jendou
	{
		if (EncryptedPlayerPrefs.GetInt("prvniSpusteni")==0)
		{
			EncryptedPlayerPrefs.SetInt("prvniSpusteni",1);
			
			// NactiInAppyGUI treats 3, 4 and 5 as the states with no, one and both life upgrades
			// bought.
			EncryptedPlayerPrefs.SetInt("pocetZivotuNaZacatku",3);//zakladni hodnota
			EncryptedPlayerPrefs.SetInt("inAPP_removeAds",0);//ukazuje, zda koupil in app odstraneni reklam
			PlayerPrefs.SetString("rateAndroid","https://play.google.com/store/apps/details?id=com.elvomex.ninja");//odkaz na obchodu na rate
			PlayerPrefs.SetString("rateIOS","https://itunes.apple.com/us/app/ninja-warrior-free/id907427530");//odkaz na obchodu na rate
			PlayerPrefs.SetString("rateWP","http://www.windowsphone.com/en-us/store/app/ninja-warrior-temple/0c452fdb-d202-46f9-be38-280c36adbb30");//odkaz na obchodu na rate
			// Starting with one coin means Start does not begin a free-coin wait on the first run.
			EncryptedPlayerPrefs.SetInt("refillSrdce",1);//zakladni hodnota
			print("Prvni spusteni 1");
		}
		if (EncryptedPlayerPrefs.GetInt("prvniSpusteni2")==0)
		{
			EncryptedPlayerPrefs.SetInt("prvniSpusteni2",1);
			
			PlayerPrefs.SetInt("musicToggle",1);//zakladni hodnoty
			PlayerPrefs.SetInt("bloodToggle",1);
			PlayerPrefs.SetInt("smallControlToggle",0);
			PlayerPrefs.SetInt("everyplayToggle",0);
			print("Prvni spusteni 2");
		}
	}

	
	/// <summary>
	/// DateTime.Compare gives -1 when the start time plus the wait is earlier than now. For
	/// example, with a start at 10:00 and 30 minutes, the first check after 10:30 adds one coin,
	/// deletes the saved time, stops polling and opens the free-coin panel.
	/// </summary>
	void PridavaniCoinu()
	{
		if (DateTime.Compare(posledniUlozenyCas.AddMinutes(Notifikace.zaKolikMinut),DateTime.Now)==-1)
		{
			EncryptedPlayerPrefs.DeleteKey("posledniUlozenyCas");
			EncryptedPlayerPrefs.SetInt("refillSrdce",EncryptedPlayerPrefs.GetInt("refillSrdce")+1);
			NastavCoinLabel();
			CancelInvoke("PridavaniCoinu");
			ZapniPanelMenu(panelFreeCoin);			
			print("Pridavam Coin");
		}
	}
	
	IEnumerator SendCommentOpetovne()
	{
		// The stored value is a full request URL and is sent as it is.
		WWW www = new WWW(EncryptedPlayerPrefs.GetString("ulozenaWall"));
		yield return www;  
		if(www.error != null) print("Chci poslat na wall ale net porad neni");
		else
		{
			EncryptedPlayerPrefs.DeleteKey("ulozenaWall");
			print("Poslal jsem na wall po pripojeni");	
		}
	}
	
	public void NastavCoinLabel()
	{
		labelCoiny.text = EncryptedPlayerPrefs.GetInt("refillSrdce").ToString();
	}
	
	void Update () {
		
		// While left Ctrl, left Alt and R are all held, every PlayerPrefs key is deleted each
		// frame.
		if ( Input.GetKey (KeyCode.LeftControl) && Input.GetKey (KeyCode.LeftAlt) && Input.GetKey (KeyCode.R) ) 
		{
			PlayerPrefs.DeleteAll();
		}
		
       	//vypnutí aplikace pomoci esc a backbutton
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetButtonDown ("Special"))
		{
			// Back on the main panel asks whether to quit; on any other panel it returns to the
			// main panel.
			if (NGUITools.GetActive(panelHlavni)) ZapniPanelMenu(panelQuit);
			else DoHlavniho();
		}
		
		
	}

	public void Info()
	{
		// Marks the settings as seen and hides the hint bubble that points to them.
		PlayerPrefs.SetInt("nastaveniZobrazeno",1);
		ZapniPanelMenu(panelInfo);
		NGUITools.SetActive(infoBublinkaOptions, false);
	}

	public void Play()//button buttonPlay
	{
		TinyLoot.Instance.StartMission();

		print ("TinyLoot start");

		//zapne hudbu pro hru

		GameObject.Find("HUDBA").GetComponent<Hudba>().jakaSkladba = 1;
		// The music track is switched to 1 before the scene loads; this requires a HUDBA object to
		// exist at that point.
		Application.LoadLevel("Init");		

		//flurry log start hry
		GameObject.Find("FLURRY").GetComponent<Flurry_moje>().LogStart();		
	}

	public void PlayDebug()//button buttonPlay
	{
		Application.LoadLevel(61);		
	}

	public void Rate()//Button rateUs
	{
		ZobrazRateWeb();	
	}
	
	public void Leadeboard()//Button leaderboard
	{
		// Only iPhone and Android have a handler; other platforms do nothing.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		GameObject.Find("GAMECENTER").GetComponent<GameCenterManager>().ZobrazGameCenter("Skore");
		
		if (Application.platform == RuntimePlatform.Android)
		GameObject.Find("GOOGLEPLAY").GetComponent<GPlay_moje>().ZobrazGooglePlay("Skore");
	}
	
	public void Achievmenty()//Button achievmenty
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		GameObject.Find("GAMECENTER").GetComponent<GameCenterManager>().ZobrazGameCenter("Achievmenty");
		
		if (Application.platform == RuntimePlatform.Android)
		GameObject.Find("GOOGLEPLAY").GetComponent<GPlay_moje>().ZobrazGooglePlay("Achievmenty");
	}
	
	public void Wall()//Button wall
	{
		ZapniPanelMenu(panelWall);
		StartCoroutine("NactiWall");
	}
	
	public void Gamepad()//Button gamepad
	{
		ZapniPanelMenu(panelGamepad);
	}
	
	/// <summary>
	/// The text is read in groups of three lines: a name, a number kept in seznamPoctuSmrti, and a
	/// message. The counter resets to 0 on the third line and the increment brings it back to 1. So
	/// "Bob", "12", "hi" becomes "[" + six characters from index 1 of Md5("Bob") +
	/// "]Bob[-]\n[000000]hi[-]\n\n", which gives each name a color that stays the same on every
	/// load.
	/// </summary>
	IEnumerator NactiWall()
	{
		wallText.text = string.Empty;
		
		// The current time is added to the query so each request has a new URL and a cached copy
		// is not reused. Without network the wall stays empty.
		WWW www = new WWW("http://wall.example/halloffame/messages.txt?t="+System.DateTime.Now);
		yield return www;
		if(www.error != null) {print("Wall nejde nacist: " + www.error); yield break;}
		string data = www.text;
		string[] radky = data.Split('\n');
		int cisloRadku = 1;
        foreach(string radek in radky)
        {            
			switch (cisloRadku)
			{
			case 1: wallText.text += "[" + EncryptedPlayerPrefs.Md5(radek).Substring(1,6) + "]" + radek + "[-]"; break;				
			case 2: wallText.text += "\n"; seznamPoctuSmrti.Add(radek); break;
			case 3: wallText.text += "[000000]" + radek + "[-]\n\n"; cisloRadku = 0; break;				
			}
            cisloRadku ++;			
        }
		
		// Called after the text is filled so the scroll view measures the new content and starts
		// at its beginning.
		wallScrollView.ResetPosition();
       yield return null;
	}

	public void DoHlavniho()//Button goToMainPanel
	{
		ZapniPanelMenu(panelHlavni);
	}
	
	public void VypniHru()
	{
		Application.Quit();
		print("Vypinam");
	}
	
	/// <summary>
	/// The target is activated first, then each of the eight panels is either switched off or, if
	/// it is the target, has its button selected. For example, ZapniPanelMenu(panelShop) leaves
	/// only the shop on, with ActiveButtonPanelShop selected. A GameObject that is none of the
	/// eight panels leaves all eight off.
	/// </summary>
	void ZapniPanelMenu(GameObject jakyPanel)
	{
			NGUITools.SetActive (jakyPanel, true);

		if (jakyPanel != panelHlavni) 
		{
				NGUITools.SetActive (panelHlavni, false);
		}
		else
		{
			UICamera.selectedObject = ActiveButtonPanelHlavni;
			//nutne vypnout a zapnout, protoze selected button nefunguje hned pozde
			NGUITools.SetActive (panelHlavni, false);
			NGUITools.SetActive (panelHlavni, true);
		}	

		if (jakyPanel != panelShop) 
		{
			NGUITools.SetActive (panelShop, false);
		}
		else
		{
			UICamera.selectedObject = ActiveButtonPanelShop;
		}
		
		if (jakyPanel != panelInfo) 
		{
			NGUITools.SetActive (panelInfo, false);
		}
		else
		{
			UICamera.selectedObject = ActiveButtonPanelInfo;
		}	
		
		if (jakyPanel != panelWall) 
		{
			NGUITools.SetActive (panelWall, false);
		}
		else
		{
			UICamera.selectedObject = ActiveButtonPanelWall;
		}
		
		if (jakyPanel != panelGamepad) 
		{
			NGUITools.SetActive (panelGamepad, false);
		}
		else
		{
			UICamera.selectedObject = ActiveButtonPanelGamepad;
		}

		if (jakyPanel != panelQuit) 
		{
			NGUITools.SetActive (panelQuit, false);
		}
		else
		{
			UICamera.selectedObject = ActiveButtonPanelQuit;
		}
		
		if (jakyPanel != panelFreeCoin) 
		{
			NGUITools.SetActive (panelFreeCoin, false);
		}
		else
		{
			UICamera.selectedObject = ActiveButtonFreeCoin;
		}
		
		if (jakyPanel != panelShopAds) 
		{
			NGUITools.SetActive (panelShopAds, false);
		}
		else
		{
			UICamera.selectedObject = ActiveButtonShopAds;
		}
	}
	
	/// <summary>
	/// Opens the store link that PrvniSpusteni saved for Android or iPhone; other platforms open
	/// nothing.
	/// </summary>
	static public void ZobrazRateWeb()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			Application.OpenURL(PlayerPrefs.GetString("rateAndroid"));
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Application.OpenURL(PlayerPrefs.GetString("rateIOS"));
		}
	}
	
	public void Shop()
	{
		ZapniPanelMenu(panelShop);
	}
	
	/// <summary>
	/// Buy is called only when the product ID is known; the price refresh is then queued again.
	/// </summary>
	public void Shop_4srdce()
	{
		var controller = GameObject.Find("BrarozoInAppPurchaseController").GetComponent<Brarozo.InAppPurchase.PurchaseController>();
		if (controller.GetPurchaseByID("com.elvomex.ninja.4hearts") != null) controller.GetPurchaseByID("com.elvomex.ninja.4hearts").Buy();
		
		NactiInAppyGUIsKontrolou();
	}
	
	public void Shop_5srdciNoAds()
	{
		var controller = GameObject.Find("BrarozoInAppPurchaseController").GetComponent<Brarozo.InAppPurchase.PurchaseController>();
		
		Debug.Log(string.Format("purchaseController: {0}", controller));

		if (controller.GetPurchaseByID("com.elvomex.ninja.5hearts") != null) controller.GetPurchaseByID("com.elvomex.ninja.5hearts").Buy();

		NactiInAppyGUIsKontrolou();
	}	
	
	public void Shop_Refill()
	{
		var controller = GameObject.Find("BrarozoInAppPurchaseController").GetComponent<Brarozo.InAppPurchase.PurchaseController>();
		if (controller.GetPurchaseByID("com.elvomex.ninja.continue") != null) controller.GetPurchaseByID("com.elvomex.ninja.continue").Buy();
	}	
	
	public void Shop_ObnovInappy()
	{
		Brarozo.InAppPurchase.PurchaseController purchaseController = GameObject.Find("BrarozoInAppPurchaseController").GetComponent<Brarozo.InAppPurchase.PurchaseController>();
		purchaseController.RestoreCompletedTransactions();
		NactiInAppyGUIsKontrolou();
	}
	
	public void NactiInAppyGUIsKontrolou()
	{
		StartCoroutine(NactiInAppyGUI());
	}
	
	/// <summary>
	/// Polls every half second until PurchaseController_moje.inAppyNacteny is set. A starting-lives
	/// value of 3 shows both prices, 4 marks the first button bought and disables it, and 5 marks
	/// both. Any other value leaves those two labels as they are, while the continue price is
	/// always set.
	/// </summary>
	IEnumerator NactiInAppyGUI()
		{
		while (!PurchaseController_moje.inAppyNacteny)
		{
			yield return new WaitForSeconds(.5f);	
		}

		var purchaseController = GameObject.Find("BrarozoInAppPurchaseController").GetComponent<Brarozo.InAppPurchase.PurchaseController>();
			
		//cena 5
		int pocetZivotuNaZacatku = EncryptedPlayerPrefs.GetInt("pocetZivotuNaZacatku");
		
		if (pocetZivotuNaZacatku==3)
		{
			inapp1.transform.FindChild("Label cena").GetComponent<UILabel>().text = SmazDiakritiku(purchaseController.GetPurchaseByID("com.elvomex.ninja.4hearts").formattedPrice);

			inapp2.transform.FindChild("Label cena").GetComponent<UILabel>().text = SmazDiakritiku(purchaseController.GetPurchaseByID("com.elvomex.ninja.5hearts").formattedPrice);
		}
		if (pocetZivotuNaZacatku==4)
		{
			inapp1.transform.FindChild("Label cena").GetComponent<UILabel>().text = "Bought";
			inapp1.GetComponent<UIButton>().isEnabled = false;

			var cena5srdci = inapp2.transform.FindChild("Label cena").GetComponent<UILabel>();
			// A label that already reads "Bought" is kept, not replaced by a price.
			if (cena5srdci.text != "Bought")	cena5srdci.text = SmazDiakritiku(purchaseController.GetPurchaseByID("com.elvomex.ninja.5hearts").formattedPrice);
		}
		if (pocetZivotuNaZacatku==5)
		{
			inapp1.transform.FindChild("Label cena").GetComponent<UILabel>().text = "Bought";
			inapp1.GetComponent<UIButton>().isEnabled = false;
			
			inapp2.transform.FindChild("Label cena").GetComponent<UILabel>().text = "Bought";
			inapp2.GetComponent<UIButton>().isEnabled = false;
		}

		//--------
		//cena 2
		
		inapp3.transform.FindChild("Label cena").GetComponent<UILabel>().text = SmazDiakritiku(purchaseController.GetPurchaseByID("com.elvomex.ninja.continue").formattedPrice);
	}

	/// <summary>
	/// FormD splits each accented letter into a base letter plus combining marks, the
	/// NonSpacingMark characters are dropped, and FormC recombines the rest, so "Kč" becomes "Kc".
	/// Null throws; an empty string is returned unchanged.
	/// </summary>
	public static string SmazDiakritiku(string text) {
		if (text == null) {
			throw new ArgumentNullException("text");
		}
		if (text.Length == 0) return text;

		text = text.Normalize(System.Text.NormalizationForm.FormD);
		// Characters are only ever removed, so the decomposed length is always enough for the
		// buffer.
		char[] buf = new char[text.Length];
		int cnt = 0;

		for (int i = 0; i < text.Length; i++) {
			char c = text[i];
			if (System.Globalization.CharUnicodeInfo.GetUnicodeCategory(c) != 
				System.Globalization.UnicodeCategory.NonSpacingMark) {
				buf[cnt++] = c;
			}
		}
		return new string(buf, 0, cnt).Normalize(System.Text.NormalizationForm.FormC);
	}
	
	/// <summary>
	/// Setting startsActive here in Awake sets each toggle's initial state from PlayerPrefs.
	/// </summary>
	void NactiNastaveni()
	{
		toggleMusic.startsActive = (PlayerPrefs.GetInt("musicToggle") == 1)? true : false;
		// Runs as a coroutine because HUDBA may only appear after the additive InitMenu load
		// finishes.
		StartCoroutine(NastavHudbu());
		
		toggleBlood.startsActive = (PlayerPrefs.GetInt("bloodToggle") == 1)? true : false;
		NastavBlood();
		
		toggleSmallControls.startsActive = (PlayerPrefs.GetInt("smallControlToggle") == 1)? true : false;
		toggleEveryplay.startsActive = (PlayerPrefs.GetInt("everyplayToggle") == 1)? true : false;
	}
	
	public void MusicToggle()
	{
		// Any value other than 1 is flipped to 1, and 1 is flipped to 0.
		PlayerPrefs.SetInt("musicToggle", (PlayerPrefs.GetInt("musicToggle") == 1)? 0:1 );
		StartCoroutine(NastavHudbu());
	}

	/// <summary>
	/// Checks for HUDBA every 0.1 seconds, then turns its AudioSource and Hudba on or off together
	/// to match musicToggle.
	/// </summary>
	IEnumerator NastavHudbu ()
	{
		while (GameObject.Find("HUDBA")==null) yield return new WaitForSeconds(.1f);
		GameObject hudba = GameObject.Find("HUDBA");
		if (PlayerPrefs.GetInt("musicToggle")==1)
		{
			hudba.audio.enabled = true;
			hudba.GetComponent<Hudba>().enabled = true;
		}
		else
		{
			hudba.audio.enabled = false;
			hudba.GetComponent<Hudba>().enabled = false;
		}
		
		print("Nastavuji hudbu");
	}
	
	public void BloodToggle()
	{
		PlayerPrefs.SetInt("bloodToggle", (PlayerPrefs.GetInt("bloodToggle") == 1)? 0:1 );
		NastavBlood();
	}
	
	void NastavBlood()
	{
		bool sviti = (PlayerPrefs.GetInt("bloodToggle") == 1)? true : false;
		foreach (ParticleSystem ps in krev)
		{
			// A limit of 0 hides the blood while the particle systems stay enabled.
			if (sviti) ps.maxParticles = 1000;
			else ps.maxParticles = 0;
		}
	}
	
	/// <summary>
	/// Only stores the flipped value; this class reads it again only in NactiNastaveni.
	/// </summary>
	public void SmallControlsToggle()
	{
		PlayerPrefs.SetInt("smallControlToggle", (PlayerPrefs.GetInt("smallControlToggle") == 1)? 0:1 );
	}
	
	public void EveryplayToggle()
	{
		PlayerPrefs.SetInt("everyplayToggle", (PlayerPrefs.GetInt("everyplayToggle") == 1)? 0:1 );
	}

	/// <summary>
	/// Runs JavaScript in the page hosting the player, opening the store page in the top window.
	/// </summary>
	public void ZobrazIos()
	{
		Application.ExternalEval("window.open('https://itunes.apple.com/us/app/ninja-warrior-free/id907427530','_top');");
	}
	
	public void ZobrazAndroid()
	{
		Application.ExternalEval("window.open('https://play.google.com/store/apps/details?id=com.elvomex.ninja','_top');");
	}
}
