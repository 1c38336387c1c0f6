/*
 * Starts one analytics session per run on Android or iOS and sends named events with string
 * parameters.
 */
using UnityEngine;
using System.Collections.Generic;

public class Flurry_moje : MonoBehaviour {
	
	private static NerdFlurry mNerdFlurry;
	/// <summary>
	/// Being static, the flag survives scene loads, so later instances skip starting a second
	/// session.
	/// </summary>
	public static bool flurryInit=false;
	private string FLURRY_API_KEY_IOS = "YOUR_FLURRY_API_KEY_IOS";
	private string FLURRY_API_KEY_ANDROID = "YOUR_FLURRY_API_KEY_ANDROID";

	void Start () {
		if (!flurryInit) {
			flurryInit=true;
			mNerdFlurry = new NerdFlurry();
			// A session starts only on Android or iOS.
			if(Application.platform==RuntimePlatform.Android)
			{
				mNerdFlurry.StartSession(FLURRY_API_KEY_ANDROID);
			}
			else if(Application.platform==RuntimePlatform.IPhonePlayer)
			{
				mNerdFlurry.StartSession(FLURRY_API_KEY_IOS);
			}
		}
	}
		

	void OnApplicationQuit()
	{
		// Only the Windows editor is excluded here. mNerdFlurry is static, so every instance logs
		// to the one made with the session.
		if (Application.platform != RuntimePlatform.WindowsEditor) {
			mNerdFlurry.EndSession();
		}
	}

	public void LogDeath (string jmenoLevelu, int cisloLevelu)
	{
		if (Application.platform != RuntimePlatform.WindowsEditor) {
			// The level number is sent as text because event parameters are a string-to-string
			// dictionary.
			mNerdFlurry.LogEvent ("Death", new Dictionary<string, string> () {
				{ "Level", jmenoLevelu}, 
				{ "Pocet dohranych levelu", cisloLevelu.ToString()}
			});
		}
	}

	public void LogStore (string coKoupil)
	{
		if (Application.platform != RuntimePlatform.WindowsEditor) {
			mNerdFlurry.LogEvent ("Store", new Dictionary<string, string> () {
				{ "Co koupil", coKoupil}
			});
		}
	}

	public void LogStart ()
	{
		if (Application.platform != RuntimePlatform.WindowsEditor) {
			// This event has no parameters.
			mNerdFlurry.LogEvent ("Start hry");
		}
	}

}
