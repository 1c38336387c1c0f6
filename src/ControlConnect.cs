/*
 * Bridges on-screen buttons and menu actions to the player's Ovladani component and to the
 * NinjaSystem scene state. The movement and action handlers only set request flags or the
 * direction value on Ovladani, which its own update loops consume. NajdiNinju must run before them
 * so the ovladani reference exists, and they skip their change while ovladani.smrt is set, though
 * most still mark zmacknulJsemTouch. Update separately tracks how long no touch has happened to
 * stop and restart the TinyLoot mission, sharing muzuTinyStop so each idle stop is matched by one
 * restart. The remaining handlers switch panels, pause by toggling Time.timeScale, load scenes and
 * send a hall-of-fame comment over HTTP.
 */
using UnityEngine;
using System.Collections;
using TinyLootSDK.Library;
using ChartboostSDK;

public class ControlConnect : MonoBehaviour 
{	
	Ovladani ovladani;
	NinjaSystem ninjaSystem;
	
	/// <summary>
	/// Seconds since the last frame with any touch; reset to zero on every frame that has one.
	/// </summary>
	float pocitadloTinyLoot;
	bool jduDoMenu;
	/// <summary>
	/// True while an idle stop is allowed; false after an idle stop until the next touch restarts
	/// the mission.
	/// </summary>
	bool muzuTinyStop = true;
	
	void Awake()
	{
		ninjaSystem = GetComponent<NinjaSystem>();
	}
	
	void Update()
	{
		if (Input.touchCount == 0)
		{
			pocitadloTinyLoot += Time.deltaTime;
		}
		else
		{
			pocitadloTinyLoot = 0f;
			if (!muzuTinyStop)
			{
				muzuTinyStop = true;
				TinyLoot.Instance.StartMission();
				print("TinyLoot touch start");
			}
		}
		
		// Stops after more than 10 s without touches, but not while leaving for the menu or while
		// paused (timeScale not 1), and only once per idle stretch because muzuTinyStop is
		// cleared.
		if (pocitadloTinyLoot > 10f && !jduDoMenu && Time.timeScale == 1f && muzuTinyStop)
		{
			muzuTinyStop = false;
			TinyLoot.Instance.StopMission();
			print("TinyLoot touch stop");
		}
	}
	
	/// <summary>
	/// Must be called before any direction or action handler, since they all read ovladani
	/// directly.
	/// </summary>
	public void NajdiNinju()
	{
		ovladani = GameObject.FindWithTag("Player").GetComponent<Ovladani>();
	}
	
	public void SmerLevy()
	{
		// The touch flag is set before the smrt check, so the first button press lets
		// Ovladani.Update start the game even if the ninja is dead.
		ovladani.zmacknulJsemTouch = true;
		if (!ovladani.smrt)
		{
			ovladani.smer = -1f;
			// With autorunProvaden false, Ovladani's autorun branch holds smer at 0 while left is
			// held; SmerLevyVypni sets it back to true so autorun runs right again.
			ovladani.autorunProvaden = false;
		}
	}
	public void SmerLevyVypni()
	{
		if (!ovladani.smrt)
		{
			ovladani.smer = 0f;
			ovladani.autorunProvaden = true;
		}
	}
	
	public void SmerPravy()
	{
		ovladani.zmacknulJsemTouch = true;
		if (!ovladani.smrt)
		{
			ovladani.smer = 1f;
		}
	}
	public void SmerPravyVypni()
	{
		if (!ovladani.smrt)
		{
			ovladani.smer = 0f;
		}
	}
	
	public void Skok()
	{
		ovladani.zmacknulJsemTouch = true;
		if (!ovladani.smrt)
		{
			ovladani.skok = true;
		}
	}
	
	public void Drep()
	{
		ovladani.zmacknulJsemTouch = true;
		if (!ovladani.smrt)
		{
			ovladani.drep = true;
		}
	}
	
	public void VystrelHvezdici()
	{
		ovladani.zmacknulJsemTouch = true;
		if (!ovladani.smrt)
		{
			ovladani.vystrelHvezdici = true;
		}
	}
	
	public void VystrelOstep()
	{
		ovladani.zmacknulJsemTouch = true;
		if (!ovladani.smrt)
		{
			ovladani.vystrelOstep = true;
		}
	}
	
	public void ChytilSe()
	{
		ovladani.zmacknulJsemTouch = true;
		if (!ovladani.smrt)
		{
			ovladani.chytilSe = true;
		}
	}
	public void ChytilSeVypni()
	{
		if (!ovladani.smrt)
		{
			ovladani.chytilSe = false;
		}
	}
	
	public void Gravitace()
	{
		ovladani.zmacknulJsemTouch = true;
		if (!ovladani.smrt)
		{
			// Toggles the request; Ovladani.FixedUpdate clears it every physics step and applies
			// it only on the ground, so a press in the air is dropped.
			ovladani.gravitace = !ovladani.gravitace;
		}
	}
	
	/// <summary>
	/// timeScale 1 counts as running: the first call freezes time and shows the pause panel, the
	/// next restores it, with Everyplay recording and the TinyLoot mission following the same
	/// toggle.
	/// </summary>
	public void Pauza()
	{
		if (Time.timeScale == 1f)
		{
			if (ninjaSystem.everyPlayZapnuto)	Everyplay.PauseRecording();
			ninjaSystem.ZapniPanel(ninjaSystem.pausePanel);
			Time.timeScale = 0f;
			ninjaSystem.NastavPausePanel();
			TinyLoot.Instance.StopMission();
			print("TinyLoot stop");
			print("Pauzuje hru");
		}
		else
		{
			if (ninjaSystem.everyPlayZapnuto)	Everyplay.ResumeRecording();
			ninjaSystem.ZapniPanel(ninjaSystem.inGamePanel);
			Time.timeScale = 1f;
			TinyLoot.Instance.StartMission();
			print("TinyLoot start");
			print("Rozjizdi hru");
		}
	}
	
	public void Rate()
	{
		if (!KonfigurujJoysticky.gamepad)	TapForTap.RemoveAdView();
		MenuSystem.ZobrazRateWeb();
	}
	
	public void TutorialVypni()
	{
		ninjaSystem.tutorialPanel.GetComponent<GUIschovejNgui>().VypniTutorialy();
		ninjaSystem.ZapniPanel(ninjaSystem.inGamePanel);
		ninjaSystem.zobrazujiTutorial = false;
	}
	
	public void DoHlavnihoMenu()
	{
		jduDoMenu = true;
		if (!KonfigurujJoysticky.gamepad)	TapForTap.RemoveAdView();
		if (ninjaSystem.everyPlayZapnuto)	Everyplay.StopRecording();
		TinyLoot.Instance.StopMission();
		print("TinyLoot stop");
		Application.LoadLevel("Menu");
	}
	
	public void Restart()
	{
		// Because Pauza toggles, this resumes only when the game is currently paused (timeScale
		// not 1).
		Pauza(); //Odpauzuje hru, jinak by bylo skore nastaveno asi na 0.333333
		
		// Reloads the current scene only while lives remain; with zero lives the call just toggles
		// pause.
		if (ninjaSystem.pocetZivotu > 0)
		{
			ninjaSystem.ObrazovkaPoUbraniZivotuStop();
			Application.LoadLevel(Application.loadedLevel);
		}
	}
	
	public void PlayPoHre()
	{
		if (!KonfigurujJoysticky.gamepad)	TapForTap.RemoveAdView();
		// Ignored while a Chartboost ad is on screen; otherwise run parameters are reset and the
		// first entry of seznamIndexuLevelu is loaded.
		if (!Chartboost.isImpressionVisible())
		{
			ninjaSystem.ResetParametru();
			ninjaSystem.jakyLevelHraju = 0;
			Application.LoadLevel(ninjaSystem.seznamIndexuLevelu[ninjaSystem.jakyLevelHraju]);
			ninjaSystem.ZapniPanel(ninjaSystem.inGamePanel);
			GameObject.Find("FLURRY").GetComponent<Flurry_moje>().LogStart();			
		}
	}
	
	public void SdilejVideo()
	{
		if (!KonfigurujJoysticky.gamepad)	TapForTap.RemoveAdView();
		Everyplay.PlayLastRecording();
	}
	
	public void InsertCoin()
	{
		ninjaSystem.ObrazovkaPoUbraniZivotuStop(); //Skryje panel
		
		// refillSrdce counts free continues. Example: with 2 stored the player continues and 1
		// remains; with 1 stored the current time is also saved and a notification set before the
		// count drops to 0; with 0 the in-app purchase is offered instead.
		int refillSrdce = EncryptedPlayerPrefs.GetInt("refillSrdce");
		
		if (refillSrdce > 0)
		{
			if (refillSrdce == 1)
			{
				EncryptedPlayerPrefs.SetString("posledniUlozenyCas", System.DateTime.Now.ToString());
				Notifikace.NastavNotifikaci();
				print("Ukladam soucasny cas pro free coin: " + System.DateTime.Now.ToString());
			}
			EncryptedPlayerPrefs.SetInt("refillSrdce", refillSrdce - 1);
			// Lives are restored to the configured starting count, not incremented.
			ninjaSystem.pocetZivotu = EncryptedPlayerPrefs.GetInt("pocetZivotuNaZacatku");
			ninjaSystem.ZapniPanel(ninjaSystem.inGamePanel);
			if (PlayerPrefs.GetInt("debugMode") == 1) ninjaSystem.jakyLevelHraju = 0;
			Application.LoadLevel(ninjaSystem.seznamIndexuLevelu[ninjaSystem.jakyLevelHraju]); //Za tento zivot staci jen nahodit ninju na pocatek							
		}
		else
		{
			Brarozo.InAppPurchase.PurchaseController purchaseController = GameObject.Find("BrarozoInAppPurchaseController").GetComponent<Brarozo.InAppPurchase.PurchaseController>();
			if (purchaseController.GetPurchaseByID("com.elvomex.ninja.continue") != null) purchaseController.GetPurchaseByID("com.elvomex.ninja.continue").Buy();
		}
		if (PlayerPrefs.GetInt("debugMode") == 1) ninjaSystem.jakyLevelHraju = 0;
	}
	
	public void InsertCoinCancel()
	{
		ninjaSystem.ObrazovkaPoUbraniZivotuStop();
		ninjaSystem.ObrazovkaGameOver();
	}
	
	public void PokracujPoRekordu()
	{
		GameObject.Find("HUDBA").GetComponent<Hudba>().jakaSkladba = 1;
		Application.LoadLevel(ninjaSystem.seznamIndexuLevelu[ninjaSystem.jakyLevelHraju]);
	}
	
	public void PreskocKonec()
	{
		GameObject.Find("KONEC").GetComponent<HraDohrana>().StopniAutomatickyPreskokNaKomentar();
		ninjaSystem.ZapniPanel(ninjaSystem.leaveCommentPanel);
	}
	
	public void SendComment()
	{
		StartCoroutine("SendCommentCoroutine");
	}
	
	/// <summary>
	/// Runs as a coroutine so the web request can be awaited with yield; the placeholder text check
	/// keeps an untouched message from being sent.
	/// </summary>
	IEnumerator SendCommentCoroutine()
	{
		string nick = MenuSystem.SmazDiakritiku(ninjaSystem.labelNick.text);
		string message = MenuSystem.SmazDiakritiku(ninjaSystem.labelMessage.text);
		if (message == "LEGENDARY MESSAGE\nGOES HERE")
		{
			ninjaSystem.labelSendButton.text = "Put some message";
		}
		else
		{
			string datum = System.DateTime.Now.ToString();
			string die = ninjaSystem.pocetSmrti.ToString();
			// The hash is built from the same nick, death count, message and date that go into the
			// query, in this order.
			string hash = EncryptedPlayerPrefs.Md5(nick + die + message + datum + "HASH_SALT_PLACEHOLDER");
			string volanaAdresa = "http://scores.example/halloffame/?nick=" + WWW.EscapeURL(nick) + "&text=" + WWW.EscapeURL(message) + "&date=" + WWW.EscapeURL(datum) + "&lives=" + die + "&hash=" + hash;
			
			WWW www = new WWW(volanaAdresa);
			print("Posilam wall ...");
			yield return www;
			// On a request error the full URL is kept in ulozenaWall; the send button is hidden
			// either way.
			if (www.error != null)	
			{
				EncryptedPlayerPrefs.SetString("ulozenaWall", volanaAdresa);
				print("Net neni dostupny, poslu jindy");
			}
			NGUITools.SetActive(ninjaSystem.sendButton, false);
			UICamera.selectedObject = ninjaSystem.ActiveButtonPanelCommentAfterSend;
		}
	}
}
