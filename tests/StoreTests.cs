/*
 * Checks the coin balance, packs, premium, video rewards, banners and free-coin actions through
 * the menu. The store balance is read through IAPBazzar.instance, and the on-screen label lags
 * behind it while it counts up. Market payment, ad availability and watched-to-end flags are
 * switched on the test doubles before the menu acts. Outgoing platform calls are checked as lines
 * of the shared log.
 */
using System;
using System.Linq;
using Soomla.Store;
using TapsellSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Coins, the store and ads: the balance, packs and premium, the video reward, banners and free coins.</summary>
public class StoreTests : Play
{
	/// <summary>
	/// The label shows the displayed balance, which can trail the stored one while it counts up.
	/// </summary>
	static string Label { get { return Find ("SekeNumber").GetComponent<Text> ().text; } }

	static void ToMenu ()
	{
		ToFirstLevel ();
		Do ("tap MenuClicked", "wait 1.2");
	}

	[Fact]
	public void TheLabelShowsTheBalanceOnceTheStoreStartsAndCountsUpToAGainWithParticlesAndSound ()
	{
		ToMenu ();
		Host.Start ();
		// The balance is 0 until the store starts, then the first grant of 150 shows.
		Assert.Equal (0, IAPBazzar.instance.GetItemBalance ("currency_seke"));
		Do ("wait 1");
		Assert.Equal ("150", Label);
		IAPBazzar.instance.GiveItem ("currency_seke", 100, true);
		Do ("wait 0.2");
		// Midway through the count the label is strictly between the old and new balance.
		Assert.InRange (int.Parse (Label), 151, 249);
		Do ("wait 0.5");
		Assert.Equal ("250", Label);
		Assert.Equal ("giftCoin", Object.FindObjectOfType<StoreManager> ().GetComponent<AudioSource> ().played.Single ());
		Assert.Equal (Find ("CoinParticle(Clone)").GetComponent<ParticleSystem> (), Object.FindObjectOfType<ParticleAttractor> ().pSys);
	}

	[Fact]
	public void APackIsAMarketPurchaseThatAddsNothingUnpaid ()
	{
		ToMenu ();
		Do ("tap ShopPanel", "tap on3_PackClicked", "wait 1");
		// By default the market does not pay, so a pack adds neither coins nor premium.
		Assert.Contains ("market: purchase pack3 not paid", log.ToString ());
		Assert.Equal (150, Coins);
		Assert.Equal (0, IAPBazzar.instance.GetItemBalance ("premium"));
	}

	[Fact]
	public void APaidPackAddsItsCoinsAndThePremiumGoodWhichTurnsBannersOffForGood ()
	{
		ToMenu ();
		Assert.Contains ("createBannerAds", log.ToString ());
		Market.SetPays (true);
		Do ("tap ShopPanel", "tap on1_PackClicked", "wait 2");
		// Pack one adds 600 to the 150 start, for 750.
		Assert.Equal (750, Coins);
		Assert.Equal ("750", Label);
		Assert.Equal (1, IAPBazzar.instance.GetItemBalance ("premium"));
		Assert.Contains ("getInstance.disableBannerAds", log.ToString ());
		Assert.Contains ("kharid", Object.FindObjectOfType<StoreManager> ().GetComponent<AudioSource> ().played);
		Host.Start ();
		// Only log lines written after the restart are checked, so the earlier banner creation is
		// ignored.
		int start = log.ToString ().Length;
		Do ("wait 1");
		Assert.DoesNotContain ("createBannerAds", log.ToString ().Substring (start));
	}

	[Fact]
	public void AGainOfAPacksAmountGrantsPremiumAndAnotherAmountDoesNot ()
	{
		ToMenu ();
		// 599 is no pack amount, so no premium is given.
		IAPBazzar.instance.GiveItem ("currency_seke", 599);
		Assert.Equal (0, IAPBazzar.instance.GetItemBalance ("premium"));
		IAPBazzar.instance.GiveItem ("currency_seke", 1400);
		Assert.Equal (1, IAPBazzar.instance.GetItemBalance ("premium"));
		// 150 + 599 + 1400 gives 2149.
		Assert.Equal (2149, Coins);
	}

	[Fact]
	public void WatchingAVideoPaysNinetyAndStartsAThirtySecondCooldownKeptAcrossARestart ()
	{
		ToMenu ();
		Button video = Find ("VideoButton").GetComponent<Button> ();
		Assert.True (video.interactable);
		Do ("tap VideoButton");
		// The video pays 90: 150 + 90 = 240.
		Assert.Equal (240, Coins);
		Assert.False (video.interactable);
		Assert.Equal ("00:29", Find ("Timer").GetComponent<Text> ().text);
		Do ("wait 30.1");
		Assert.True (video.interactable);
		// A reward ten seconds ago leaves about twenty seconds of cooldown after a restart.
		SaveSystem.SetString ("lastPrizeTime", DateTime.Now.AddSeconds (-10).ToString ());
		Host.Start ();
		Do ("wait 1");
		Assert.False (Find ("VideoButton").GetComponent<Button> ().interactable);
		// The saved time keeps whole seconds only, and half a second has run since the button started.
		Assert.Contains (Find ("Timer").GetComponent<Text> ().text, new[] { "00:18", "00:19" });
	}

	[Fact]
	public void NoAdOrAnAdNotWatchedToTheEndShowsTheErrorMessage ()
	{
		// With no ad the button starts disabled, and playing shows the network error.
		Tapsell.hasAd = false;
		ToMenu ();
		Assert.False (Find ("VideoButton").GetComponent<Button> ().interactable);
		Object.FindObjectOfType<AdPlayButton> ().PlayAd ();
		Assert.Equal ("ﺖﻧﺮﺘﻨﻳا ﻪﺑ لﺎﺼﺗا رد ﻞﮑﺸﻣ", Find ("NetErrorMessage").GetComponentInChildren<Text> ().text);
		Do ("tap ShopPanel");
		// Opening the shop removes the error message.
		Assert.Null (Find ("NetErrorMessage"));
		Tapsell.hasAd = true;
		Tapsell.watchedToEnd = false;
		// An ad that was not watched to the end pays nothing and shows a different message.
		Do ("wait 0.1", "tap VideoButton");
		Assert.Equal (150, Coins);
		Assert.Equal ("!!!يدﺮﮑﻧ ﺎﺷﺎﻤﺗ ﺎﻬﺘﻧا ﺎﺗ ور ﻎﻴﻠﺒﺗ", Find ("NetErrorMessage").GetComponentInChildren<Text> ().text);
	}

	[Fact]
	public void PausingSetsTheVideoReminderAndTheButtonsStartCancelsIt ()
	{
		ToMenu ();
		PlayerLoop.Pause (true);
		// Pausing schedules reminder 1. The menu's video button cancels it when it starts, and
		// quitting schedules it again.
		Assert.True (LocalNotification.pending.ContainsKey (1));
		Do ("tap PlayButton", "wait 1.2", "tap MenuClicked", "wait 1.2");
		Assert.False (LocalNotification.pending.ContainsKey (1));
		Do ("quit");
		Assert.True (LocalNotification.pending.ContainsKey (1));
	}

	[Fact]
	public void EachFreeCoinActionOpensItsTargetAndPaysThirtyOnce ()
	{
		ToMenu ();
		string[] actions = { "OpenOurSite", "OpenOurInstagram", "ShareOurGame", "RateOurGame", "OurOtherGames" };
		foreach (string action in actions)
			Do ("tap " + action, "tap " + action);
		Assert.Equal (150 + 5 * 30, Coins);
		string calls = log.ToString ();
		foreach (string target in new[] { "OpenURL http://", "Uri.parse(http://instagram.com/", "startActivity(createChooser)", "Uri.parse(bazaar://details", "Uri.parse(bazaar://collection" })
			Assert.Equal (2, calls.Split ('\n').Count (l => l.Contains (target)));
		// Six of the logged calls start an Android activity directly.
		Assert.Equal (6, calls.Split ('\n').Count (l => l.Contains ("currentActivity.startActivity(android.content.Intent)")));
	}
}
