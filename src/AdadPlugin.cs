/*
 * Connects Unity to an Android ad library through JNI, and calls are skipped until adadInitialized
 * is set. Initinalize fetches the current Unity activity and the plugin's singleton once. Start
 * then links ads to the IAPBazzar store: a banner is created after the store initializes only
 * while the "premium" balance is zero, and it is disabled once that balance rises above zero.
 */
using Soomla.Store;
using UnityEngine;

public class AdadPlugin : MonoBehaviour
{
	public static AndroidJavaObject adadUnityObject = null;
	public static AndroidJavaObject activity;
	public static AndroidJavaClass pluginClass;
	public static bool adadInitialized = false;



	//Singleton
	private static AdadPlugin _instance;
	public static AdadPlugin instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<AdadPlugin> (); 
			}
			return _instance;
		}
	}



	/// <summary>
	/// Keeps the first instance alive across scene loads and destroys the whole GameObject of any
	/// later copy.
	/// </summary>
	void Awake()
	{
		if (_instance == null || _instance == this)
		{
			_instance = this;

			DontDestroyOnLoad(gameObject); 
		}
		else
		{
			if (this != _instance)
			{
				Destroy(gameObject);
			}
		}
	}



	void Start()
	{
		
		Debug.Log ("start");
		// Initialization runs before the listeners are registered, so onSoomlaStoreInitialized can
		// already see adadInitialized set.
		Initinalize ();
		IAPBazzar.instance.AddToSoomlaStoreInitializedListeners (onSoomlaStoreInitialized);
		IAPBazzar.instance.AddToGoodBalanceChangedListeners (onGoodBalanceChanged);

	}



	public void Initinalize()
	{
		if (!adadInitialized)
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = jc.GetStatic<AndroidJavaObject>("currentActivity");

			pluginClass = new AndroidJavaClass("ir.adad.client.AdadUnityPlugin");

			if (pluginClass != null)
			{
				adadUnityObject = pluginClass.CallStatic<AndroidJavaObject>("getInstance");

				adadUnityObject.Call("initializeAdad", activity);
				// The flag is set only after initializeAdad is called, and it stops a second
				// Initinalize from repeating the setup.
				adadInitialized = true;
			}
		}
	}



	public void onSoomlaStoreInitialized()
	{
		if (IAPBazzar.instance.GetItemBalance("premium")==0) {
			print ("CreateBannerView " + this);
			if (adadInitialized) {
				CreateBannerAds (new AdListener ());
			}
		}
	}



	public void onGoodBalanceChanged (VirtualGood good, int balance, int amountAdded) {
		if (good.ItemId == "premium" && balance > 0) {
			DisableBannerAds ();
		}
	}



	public void CreateBannerAds (AdListener listener)
	{
		if (adadInitialized)
		{
			// Passes the activity, the position strings "center" and "bottom", and the listener to
			// the Java side.
			adadUnityObject.Call("createBannerAds" , activity , "center", "bottom", listener);
		}
	}



	public void DisableBannerAds()
	{
		if (adadInitialized)
		{
			adadUnityObject.Call("disableBannerAds");
		}
	}



	public void EnableBannerAds()
	{
		if (adadInitialized)
		{
			adadUnityObject.Call("enableBannerAds");
		}
	}



	public void PrepareInterstitial()
	{
		if (adadInitialized)
		{
			adadUnityObject.Call("prepareInterstitial" , new InterstitialAdListener ());        
		}
	}



	public void ShowInterstitial()
	{
		if (adadInitialized)
		{
			adadUnityObject.Call("showInterstitial" , activity);
		}

	}
		

}
