/*
 * Receives banner ad callbacks from the Android library through AndroidJavaProxy, which matches
 * these methods by name, and only logs each one.
 */
using UnityEngine;

public class AdListener : AndroidJavaProxy
{
	public AdListener () : base ("ir.adad.client.AdListener")
	{
	}

	void onAdLoaded()
	{
		Debug.Log("Banner ad loaded");
	}

	void onAdFailedToLoad()
	{
		Debug.Log("Banner ad failed to load");
	}

	void onMessageReceive(string message)
	{
		Debug.Log("Message recived: " + message);
	}

	void onRemoveAdsRequested()
	{
		Debug.Log("Banner Ad, remove ads requested");
	}

}
