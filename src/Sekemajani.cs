/*
 * Handles buttons that send the player outside the game: a web page, an Instagram profile, a share
 * sheet, the Bazaar rating page and a Bazaar author listing. Each of these five actions pays a
 * coin reward only on first use. Each action has its own PlayerPrefs flag, read and written
 * through SaveSystem's static GetInt/SetInt. The flag is 0 until the first use and is then set to
 * 1 before IAPBazzar.instance.GiveItem adds prizeAmount of currency_seke, so repeating an action
 * pays nothing. The Android actions build an Intent and start it from Unity's current activity.
 */
using UnityEngine;
public class Sekemajani:MonoBehaviour
{
	/// <summary>
	/// Coins paid by each of the five rewarded actions on its first use.
	/// </summary>
	int prizeAmount = 30;
	// Use this for initialization
	void Start ()
	{
	
	}


	public void OpenOurSite(){
		Application.OpenURL ("http://garvaliostudio.com/");

		// The reward is paid as soon as OpenURL returns, so the flag records that the button was
		// used, not that the page loaded.
		if (SaveSystem.GetInt ("FirstOpenOurSite", 0) == 0) {

			SaveSystem.SetInt ("FirstOpenOurSite", 1);
			IAPBazzar.instance.GiveItem ("currency_seke", prizeAmount,false);

		}
	}

	public void OpenOurInstagram(){


		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent"); 
		AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri"); 
		// ACTION_VIEW on the profile URI, with setPackage limiting the intent to the Instagram
		// app. If that app is missing, startActivity fails and the reward below is not reached.
		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent", intentClass.GetStatic<string> ("ACTION_VIEW"), uriClass.CallStatic<AndroidJavaObject> ("parse", "http://instagram.com/_u/examplegamehandle")); 
		intentObject.Call<AndroidJavaObject> ("setPackage", "com.instagram.android"); 

		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity"); 
		currentActivity.Call ("startActivity", intentObject); 

		if (SaveSystem.GetInt ("FirstOpenOurInstagram", 0) == 0) {
		
			SaveSystem.SetInt ("FirstOpenOurInstagram", 1);
			IAPBazzar.instance.GiveItem ("currency_seke", prizeAmount,false);

		}

	}

	public void ShareOurGame(){

		// Here the reward comes before MobileHelper.Share is called, so it does not depend on the
		// share going through.
		if (SaveSystem.GetInt ("FirstShareOurGame", 0) == 0) {

			SaveSystem.SetInt ("FirstShareOurGame", 1);
			IAPBazzar.instance.GiveItem ("currency_seke", prizeAmount,false);

		}


		// Fixed share text ending in the game's store page link, passed with a fixed title.
		string description = " بازی ایرانی ننجون رو از کافه بازار بگیر \n\n https://cafebazaar.ir/app/com.GarvalioStudio.NanJoon/?l=fa";
		MobileHelper.Share ("ننجون", description);


	}

	public void RateOurGame(){

		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent"); 
		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent"); 
		AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri"); 
		// The rating page is opened with ACTION_EDIT on the game's details URI and is restricted
		// to the Bazaar package.
		intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_EDIT")); 
		intentObject.Call<AndroidJavaObject> ("setData", uriClass.CallStatic<AndroidJavaObject> ("parse", "bazaar://details?id=com.GarvalioStudio.NanJoon")); 
		intentObject.Call<AndroidJavaObject> ("setPackage", "com.farsitel.bazaar"); 

		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity"); 
		currentActivity.Call ("startActivity", intentObject);

		if (SaveSystem.GetInt ("FirstRateOurGame", 0) == 0) {

			SaveSystem.SetInt ("FirstRateOurGame", 1);
			IAPBazzar.instance.GiveItem ("currency_seke", prizeAmount,false);

		}
	


	}


	public void OurOtherGames(){

		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent"); 
		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent"); 
		AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri"); 
		intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_VIEW")); 
		// Same intent pattern as RateOurGame, but using ACTION_VIEW and a collection URI that
		// lists apps by author.
		intentObject.Call<AndroidJavaObject> ("setData", uriClass.CallStatic<AndroidJavaObject> ("parse", "bazaar://collection?slug=by_author&aid=YOUR_DEVELOPER_ID")); 
		intentObject.Call<AndroidJavaObject> ("setPackage", "com.farsitel.bazaar"); 

		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity"); 
		currentActivity.Call ("startActivity", intentObject); 

	if (SaveSystem.GetInt ("FirstOurOtherGames", 0) == 0) {
		
			SaveSystem.SetInt ("FirstOurOtherGames", 1);
		IAPBazzar.instance.GiveItem ("currency_seke",prizeAmount,false);

		}


	}

	public void OpenTapsell(){
	}





}
