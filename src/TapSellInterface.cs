using UnityEngine;


using TapsellSDK;

public class TapSellInterface : MonoBehaviour {

	/// <summary>
	/// Falls back to a scene search and yields null if no instance exists.
	/// </summary>
	public static TapSellInterface instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = GameObject.FindObjectOfType<TapSellInterface>();
			}

			return _instance;
		}
	}

	private static TapSellInterface _instance;



	bool isAdAvailable;
	bool isRequestAdPending;
	System.Action<bool> VideoCompletedCallBack;
	TapsellAd ad;

	void Awake () 
	{
		// The first instance survives scene loads; later copies destroy themselves.
		if ( _instance == null || _instance == this )
		{
			//If I am the first instance, make me the Singleton
			_instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			//If a Singleton already exists and you find
			//another reference in scene, destroy it!
			if(this != _instance)
				Destroy(this.gameObject);
		}
	}

	// Use this for initialization
	void Start () {
		Tapsell.initialize("YOUR_TAPSELL_APP_KEY");

		//Call setRewardListener before requestAndShowAd to get the result
		Tapsell.setRewardListener(result => {
			VideoCompletedCallBack(result.completed);
			isAdAvailable = false;
		});
	}
	
	public bool IsAdAvailable(){
		return isAdAvailable;
	}

	public void RequestAd(){
		// Keeps requests from overlapping; every outcome below clears the flag.
		if (isRequestAdPending)
		{
			return;
		}
	
		isRequestAdPending = true;

		Tapsell.requestAd("YOUR_TAPSELL_ZONE_ID", false,
			result => {
				Debug.Log("Action: onAdAvailable");
				ad = result;
				isAdAvailable = true;
				isRequestAdPending= false;
			},
			zoneId => {Debug.Log("No Ad Available");
				isAdAvailable = false;
				isRequestAdPending= false;
			},
			error => {
				Debug.Log(error.error);
				isAdAvailable = false;
				isRequestAdPending= false;
			},
			zoneId => {Debug.Log("No Network");
				isAdAvailable = false;
				isRequestAdPending= false;
			},
			result => {Debug.Log("Expiring");
				isAdAvailable = false;
				isRequestAdPending= false;
			}
		);
	}

	/// <summary>
	/// Returns false and starts a request when nothing is loaded, so callers must try again later.
	/// </summary>
	public bool ShowAd(System.Action<bool> _videoCompletedCallBack){
		if(isAdAvailable){
			VideoCompletedCallBack = _videoCompletedCallBack;
			var options = new TapsellShowOptions ();
			options.backDisabled = false;
			options.immersiveMode = false;
			options.rotationMode = TapsellShowOptions.ROTATION_UNLOCKED;
			options.showDialog = true;
			Tapsell.showAd(ad,options);
			return true;
		}
		else
		{
			RequestAd(); // try to show yet another ad, but return false in meantime
			return false;
		}
	}
}
