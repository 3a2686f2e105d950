using UnityEngine;

/// <summary>
/// Receives Adad interstitial callbacks. Method names must match the Java interface exactly.
/// </summary>
public class InterstitialAdListener : AndroidJavaProxy
{
	public InterstitialAdListener () : base ("ir.adad.client.InterstitialAdListener")
	{
	}

	void onAdLoaded()
	{
		Debug.Log("Interstitial ad loaded");
	}

	void onAdFailedToLoad()
	{
		Debug.Log("Interstitial ad failed to load");
	}
}
