using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Soomla;
using Soomla.Store;

/// <summary>
/// Keeps one store object alive across scenes. It wraps Soomla store setup and passes balance
/// changes and store start-up on to the listener lists below.
/// </summary>
public class IAPBazzar : MonoBehaviour
{
	private bool soomlaInitialized = false;
	public List<Action> SoomlaStoreInitializedListeners;
	public List<Action<VirtualCurrency, int, int>> CurrencyBalanceChangedListeners;
	public List<Action<VirtualGood, int, int>> GoodBalanceChangedListeners;

	/// Singleton ///
	private static IAPBazzar _instance = null;

	void Awake ()
	{
		if (_instance == null || _instance == this) {
			_instance = this;
			DontDestroyOnLoad (this.gameObject);
		} else if (this != _instance) {
			Destroy (this.gameObject);
		}

		// The lists are built in Awake, which runs before any Start, so other objects can register
		// in their Start before the store is ready.
		SoomlaStoreInitializedListeners = new List<Action>();
		CurrencyBalanceChangedListeners = new List<Action<VirtualCurrency, int, int>>();
		GoodBalanceChangedListeners = new List<Action<VirtualGood, int, int>>();
	}

	public static IAPBazzar instance {
		get {
			if (_instance == null) {
				// Looks the object up if a caller runs before this Awake has set it.
				_instance = (IAPBazzar)FindObjectOfType (typeof(IAPBazzar));
			}
			return _instance;
		}
	}

	public Vector3 coinParticlePosition;

	// Use this for initialization
	void Start ()
	{
		// Every handler is attached before the store is started, so the start-up event cannot fire
		// unheard.
		StoreEvents.OnMarketPurchase += onMarketPurchase;
		StoreEvents.OnMarketRefund += onMarketRefund;
		StoreEvents.OnItemPurchased += onItemPurchased;
		StoreEvents.OnGoodEquipped += onGoodEquipped;
		StoreEvents.OnGoodUnEquipped += onGoodUnequipped;
		StoreEvents.OnGoodUpgrade += onGoodUpgrade;
		StoreEvents.OnBillingSupported += onBillingSupported;
		StoreEvents.OnBillingNotSupported += onBillingNotSupported;
		StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
		StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
		StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
		StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
		StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
		StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
		StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
		StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;

		// The method is called by its name as a string, so renaming InitializeSoomlaStore breaks
		// this without a compile error.
		Invoke ("InitializeSoomlaStore", 0.1f);

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}


	// Virtual items //
	private void InitializeSoomlaStore ()
	{
		SoomlaStore.Initialize (new JadvalAssets ());
	}


	// Virtual items //
	public void BuyItem (string itemId)
	{
		foreach (VirtualCurrencyPack virtualCurrencyPack in StoreInfo.CurrencyPacks) {
			if (virtualCurrencyPack.ItemId == itemId) {
				// The tap point is kept only for coin-pack buys. The cast to Vector2 drops the
				// camera's z, so the stored point has z = 0.
				this.coinParticlePosition = (Vector2)Camera.main.ScreenToWorldPoint (Input.mousePosition);
				break;
			}
		}
		StoreInventory.BuyItem (itemId);
	}

	public void GiveItem (string itemId, int amount, bool forceFixParticlePos = false)
	{
		// Zero goes to GiveItem. A negative amount removes that many, so -3 takes 3.
		if (amount >= 0) {
			if (itemId == "currency_seke") {
				if (forceFixParticlePos) {
					this.coinParticlePosition = new Vector3 (0f, -3f, 0f);
				} else {
					this.coinParticlePosition = (Vector2)Camera.main.ScreenToWorldPoint (Input.mousePosition);
				}
			}
			StoreInventory.GiveItem (itemId, amount);
		} else {
			StoreInventory.TakeItem (itemId, -amount);
		}
	}

	public int GetItemBalance (string itemId)
	{
		// Before start-up this returns 0, which callers cannot tell apart from a real empty
		// balance.
		if (soomlaInitialized) {
			return StoreInventory.GetItemBalance (itemId);
		} else {
			return 0;
		}
	}

	public int GetItemPriceByItemId (string itemId)
	{
		// Only valid for items priced in coins, for example "add_hint_letter" gives 120. A
		// market-priced pack fails the cast and throws.
		return ((PurchaseWithVirtualItem)((PurchasableVirtualItem)StoreInfo.GetItemByItemId (itemId)).PurchaseType).Amount;
	}

	/* StoreController event handlers */

	public void onMarketPurchase (PurchasableVirtualItem pvi,  string payload, Dictionary<string, string> extra)
	{
		print ("sssssssssssssssssssssssssssssssssssssssssssssssssssssss onMarketPurchase" + pvi + payload);
	}
	
	public void onMarketRefund (PurchasableVirtualItem pvi)
	{
	}

	public void onItemPurchased (PurchasableVirtualItem pvi, string payload)
	{
	}

	public void onGoodEquipped (EquippableVG good)
	{
	}
	
	public void onGoodUnequipped (EquippableVG good)
	{
	}

	public void onGoodUpgrade (VirtualGood good, UpgradeVG currentUpgrade)
	{
	}

	public void onBillingSupported ()
	{
	}
	
	public void onBillingNotSupported ()
	{
	}
	
	public void onMarketPurchaseStarted (PurchasableVirtualItem pvi)
	{
	}

	public void onItemPurchaseStarted (PurchasableVirtualItem pvi)
	{
	}

	public void onMarketPurchaseCancelled (PurchasableVirtualItem pvi)
	{
	}

	public void onUnexpectedErrorInStore (string message)
	{
	}

	public void onCurrencyBalanceChanged (VirtualCurrency virtualCurrency, int balance, int amountAdded)
	{
        foreach (VirtualCurrencyPack virtualCurrencyPack in StoreInfo.CurrencyPacks) {
			// A pack is matched by the size of the coin increase alone, so any gain of exactly
			// 600, 1400, 3700, 7500 or 15500 coins grants "premium". "premium" costs 0 coins, so
			// buying it leaves the balance unchanged.
			if (virtualCurrencyPack.CurrencyAmount == amountAdded && virtualCurrencyPack.CurrencyItemId == "currency_seke") {
				BuyItem("premium");
				break;
			}
		}
        
        // Listeners run after the premium grant has been requested.
        CallCurrencyBalanceChangedListeners(virtualCurrency, balance, amountAdded);
	}

	public void AddToCurrencyBalanceChangedListeners(Action<VirtualCurrency, int, int> CurrencyBalanceChangedListener)
	{
		CurrencyBalanceChangedListeners.Add(CurrencyBalanceChangedListener);
	}

	public void RemoveToCurrencyBalanceChangedListeners(Action<VirtualCurrency, int, int> CurrencyBalanceChangedListener)
	{
		CurrencyBalanceChangedListeners.Remove(CurrencyBalanceChangedListener);
	}

	public void CallCurrencyBalanceChangedListeners (VirtualCurrency virtualCurrency, int balance, int amountAdded)
	{
		// A listener that adds or removes itself while it is being called changes the list during
		// foreach, and that throws.
		foreach (Action<VirtualCurrency, int, int> CurrencyBalanceChangedListener in CurrencyBalanceChangedListeners) {
			CurrencyBalanceChangedListener(virtualCurrency, balance, amountAdded);
		}
	}
	
	public void onGoodBalanceChanged (VirtualGood good, int balance, int amountAdded)
	{
		CallGoodBalanceChangedListeners(good, balance, amountAdded);
	}

	public void AddToGoodBalanceChangedListeners(Action<VirtualGood, int, int> GoodBalanceChangedListener)
	{
		GoodBalanceChangedListeners.Add(GoodBalanceChangedListener);
	}
	
	public void RemoveToGoodBalanceChangedListeners(Action<VirtualGood, int, int> GoodBalanceChangedListener)
	{
		GoodBalanceChangedListeners.Remove(GoodBalanceChangedListener);
	}

	public void CallGoodBalanceChangedListeners (VirtualGood virtualGood, int balance, int amountAdded)
	{
		foreach (Action<VirtualGood, int, int> GoodBalanceChangedListener in GoodBalanceChangedListeners) {
			GoodBalanceChangedListener(virtualGood, balance, amountAdded);
		}
	}

	public void onRestoreTransactionsStarted ()
	{
	}
	
	public void onRestoreTransactionsFinished (bool success)
	{
	}

	public void onSoomlaStoreInitialized ()
	{
		// The flag is set before the listeners run, so they already get real balances.
		soomlaInitialized = true;
		print ("onSoomlaStoreInitialized" + this);

		// "FirstTime" is written only when it is empty, so later starts keep it as is.
		if (SaveSystem.GetString ("FirstTime", string.Empty) == string.Empty)
        {
			SaveSystem.SetString ("FirstTime", "True");
		}

		CallSoomlaStoreInitializedListeners ();
	}
	
	public void AddToSoomlaStoreInitializedListeners(Action StoreInitializedListener)
	{
		SoomlaStoreInitializedListeners.Add(StoreInitializedListener);
	}
	
	public void RemoveToSoomlaStoreInitializedListeners(Action StoreInitializedListener)
	{
		SoomlaStoreInitializedListeners.Remove(StoreInitializedListener);
	}

	public void CallSoomlaStoreInitializedListeners ()
	{
		foreach (Action SoomlaStoreInitializedListener in SoomlaStoreInitializedListeners) {
			SoomlaStoreInitializedListener();
		}
	}

}
