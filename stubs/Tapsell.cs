// Stand-in for the Tapsell video-ad network (not Tapsell): requestAd answers with an ad for the
// zone, showAd reports it watched to the end; a test may set it to have no ad, or an ad not
// watched to the end.
using System;
using UnityEngine;

namespace TapsellSDK
{
	public static class Tapsell
	{
		public static bool hasAd = true, watchedToEnd = true;
		static Action<TapsellAdFinishedResult> rewardListener;
		static int adsServed;

		public static void initialize (string appKey) { Debug.Log ("tapsell: initialize " + appKey); }

		public static void setRewardListener (Action<TapsellAdFinishedResult> listener) { rewardListener = listener; }

		public static void requestAd (string zoneId, bool cached, Action<TapsellAd> onAdAvailable, Action<string> onNoAdAvailable,
			Action<TapsellError> onError, Action<string> onNoNetwork, Action<TapsellAd> onExpiring)
		{
			if (hasAd)
				onAdAvailable (new TapsellAd { adId = "ad" + ++adsServed, zoneId = zoneId });
			else
				onNoAdAvailable (zoneId);
		}

		public static void showAd (TapsellAd ad, TapsellShowOptions options)
		{
			Debug.Log ("tapsell: showAd " + ad.adId);
			rewardListener (new TapsellAdFinishedResult { adId = ad.adId, zoneId = ad.zoneId, completed = watchedToEnd, rewarded = watchedToEnd });
		}
	}
}
