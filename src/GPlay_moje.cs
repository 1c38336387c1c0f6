/*
 * Handles Google Play Games sign-in, high-score upload and showing the leaderboard or achievements
 * screens. The static flags prihlasen and prihlaseniSelhalo are shared by every instance. Awake
 * signs in automatically only on Android, when a network is reachable, and when an earlier
 * successful sign-in stored autologinGPlus = 1. The score coroutine polls every 0.5 s until
 * sign-in succeeds, then reports the stored high score. ZobrazGooglePlay clears a past failure,
 * signs in if needed, and waits before showing anything.
 */
using UnityEngine;
using System.Collections;

public class GPlay_moje : MonoBehaviour {

	public static bool prihlasen = false;
	public static bool prihlaseniSelhalo;
	
	/// <summary>
	/// This flag is per instance, so a new instance in a later scene can report the score again.
	/// </summary>
	bool skorePoslano;
	string idTabulkySkore = "YOUR_LEADERBOARD_ID";

	void Awake () {
		//kvuli tvrdosti googlu vsechno dajky do awake
		if (Application.platform == RuntimePlatform.Android) {
						if (Application.internetReachability != NetworkReachability.NotReachable && !prihlaseniSelhalo) {
								if (!prihlasen) {
										if (PlayerPrefs.GetInt ("autologinGPlus") == 1) {
												PrihlasDoGPlus ();
												StartCoroutine (PosliSkore ());
												print ("Automaticke prihlaseni");
										}
								} else {
										StartCoroutine (PosliSkore ());
										print ("Jiz jsem prihlasen, posilam jenom skore");
								}
						}
				}

	}

    void PrihlasDoGPlus()
    {
        GooglePlayGames.PlayGamesPlatform.Activate();

        Social.localUser.Authenticate((bool success) =>
                                      {
            prihlasen = success ? true : false  ;
            if (prihlasen)
            {
                // Storing 1 makes the next Awake sign in without asking.
                PlayerPrefs.SetInt("autologinGPlus", 1);
		                MenuSystem.jmenoHrace = Social.localUser.userName;
                print("Prihlaseni hotovo: " + MenuSystem.jmenoHrace);
            }
            else
            {
                // Setting this flag stops later Awake calls from retrying until ZobrazGooglePlay
                // clears it.
                prihlaseniSelhalo = true;
                print("Prihlaseni se nezdarilo");
            }
        });
    }

	IEnumerator PosliSkore ()
	{
		while(!prihlasen) {
			yield return new WaitForSeconds (0.5f);
		}	 
		
		if (!skorePoslano) {
			int nejlepsiSkore = EncryptedPlayerPrefs.GetInt ("highscore");
			// A high score of 0 is not reported, but the message below is still printed.
			if (nejlepsiSkore != 0) {
				Social.ReportScore (nejlepsiSkore, idTabulkySkore, (bool success)  =>  {
					skorePoslano= success;
					Debug.Log (success ? "Skore poslano" : "Skore nebylo poslano");
				} );
			}
			print ("Posilam skore");
		} else {
			print ("Skore jiz bylo poslano, vynechavam");
		}
		
	}

	public void ZobrazGooglePlay (string jakaTabulka) {
		StartCoroutine (ZobrazGooglePlayCekej (jakaTabulka));

	}

	IEnumerator ZobrazGooglePlayCekej(string jakaTabulka)
	{
		if (!prihlasen) {
			prihlaseniSelhalo = false;
			PrihlasDoGPlus ();
			print ("Nebylo prihlaseno, prihlasuji");
		}
		// A failed sign-in ends the wait, and nothing is shown.
		while(!prihlasen && !prihlaseniSelhalo) {
			yield return new WaitForSeconds (0.5f);
		}	                         
		if (!prihlasen) yield break;
		StartCoroutine (PosliSkore ());

		// Only "Skore" and "Achievmenty" show a screen. Any other string only sends the score.
		if (jakaTabulka == "Skore") {
				((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI (idTabulkySkore) ;
				print ("Zobrazuji skore");
		} else if (jakaTabulka == "Achievmenty") {
				Social.ShowAchievementsUI ();
				print ("Zobrazuji ach");
		}
	}

}
