// Stand-in for the Soomla store SDK and, behind it, the phone's market (not Soomla): a catalogue from
// the IStoreAssets, balances kept in PlayerPrefs, store events, and a market that answers unpaid
// unless a test's own call sets it to pay.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Soomla
{
}

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion ();
		VirtualCurrency[] GetCurrencies ();
		VirtualGood[] GetGoods ();
		VirtualCurrencyPack[] GetCurrencyPacks ();
		VirtualCategory[] GetCategories ();
	}

	public class PurchaseType
	{
	}

	public class PurchaseWithMarket : PurchaseType
	{
		public string ProductId;
		public double Price;
		public PurchaseWithMarket (string productId, double price) { ProductId = productId; Price = price; }
	}

	public class PurchaseWithVirtualItem : PurchaseType
	{
		public string TargetItemId;
		public int Amount;
		public PurchaseWithVirtualItem (string targetItemId, int amount) { TargetItemId = targetItemId; Amount = amount; }
	}

	public abstract class VirtualItem
	{
		public string Name, Description, ItemId;
		protected VirtualItem (string name, string description, string itemId) { Name = name; Description = description; ItemId = itemId; }
		public override string ToString () { return ItemId; }
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency (string name, string description, string itemId) : base (name, description, itemId) { }
	}

	public abstract class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;
		protected PurchasableVirtualItem (string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId) { PurchaseType = purchaseType; }
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public int CurrencyAmount;
		public string CurrencyItemId;
		public VirtualCurrencyPack (string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
			: base (name, description, itemId, purchaseType) { CurrencyAmount = currencyAmount; CurrencyItemId = currencyItemId; }
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood (string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId, purchaseType) { }
	}

	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG (string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId, purchaseType) { }
	}

	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG (string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId, purchaseType) { }
	}

	public class EquippableVG : LifetimeVG
	{
		public EquippableVG (string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId, purchaseType) { }
	}

	public class UpgradeVG : LifetimeVG
	{
		public UpgradeVG (string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId, purchaseType) { }
	}

	public class VirtualCategory
	{
	}

	public static class StoreEvents
	{
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static Action<PurchasableVirtualItem> OnMarketRefund, OnMarketPurchaseStarted, OnItemPurchaseStarted, OnMarketPurchaseCancelled;
		public static Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static Action<EquippableVG> OnGoodEquipped, OnGoodUnEquipped;
		public static Action<VirtualGood, UpgradeVG> OnGoodUpgrade;
		public static Action OnBillingSupported, OnBillingNotSupported, OnRestoreTransactionsStarted, OnSoomlaStoreInitialized;
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged;
		public static Action<bool> OnRestoreTransactionsFinished;

		/// <summary>Drops every handler, for a fresh run in the same process.</summary>
		public static void Reset ()
		{
			foreach (var field in typeof (StoreEvents).GetFields ())
				field.SetValue (null, null);
		}
	}

	public static class SoomlaStore
	{
		public static void Initialize (IStoreAssets assets)
		{
			StoreInfo.items = assets.GetCurrencies ().Cast<VirtualItem> ().Concat (assets.GetGoods ()).Concat (assets.GetCurrencyPacks ()).ToList ();
			StoreEvents.OnSoomlaStoreInitialized?.Invoke ();
		}
	}

	public static class StoreInfo
	{
		internal static List<VirtualItem> items = new List<VirtualItem> ();

		public static List<VirtualCurrencyPack> CurrencyPacks { get { return items.OfType<VirtualCurrencyPack> ().ToList (); } }

		public static VirtualItem GetItemByItemId (string itemId)
		{
			VirtualItem item = items.FirstOrDefault (i => i.ItemId == itemId);
			if (item == null)
				throw new ArgumentException ("No virtual item with id " + itemId);
			return item;
		}
	}

	/// <summary>The phone's market: unpaid unless a test's own call sets it to pay.</summary>
	public static class Market
	{
		static bool pays;

		public static void SetPays (bool value) { pays = value; }

		internal static bool Purchase (PurchasableVirtualItem item)
		{
			Debug.Log ("market: purchase " + item.ItemId + (pays ? " paid" : " not paid"));
			return pays;
		}
	}

	public static class StoreInventory
	{
		public static int GetItemBalance (string itemId) { return PlayerPrefs.GetInt ("soomla.balance." + itemId, 0); }

		public static void GiveItem (string itemId, int amount) { Change (StoreInfo.GetItemByItemId (itemId), amount); }

		public static void TakeItem (string itemId, int amount) { Change (StoreInfo.GetItemByItemId (itemId), -amount); }

		public static void BuyItem (string itemId)
		{
			PurchasableVirtualItem item = (PurchasableVirtualItem)StoreInfo.GetItemByItemId (itemId);
			if (item.PurchaseType is PurchaseWithMarket)
			{
				// The market purchase finishes inside this call, including its events and balance
				// change. Soomla instead reports the market result later through events.
				StoreEvents.OnMarketPurchaseStarted?.Invoke (item);
				if (!Market.Purchase (item))
				{
					StoreEvents.OnMarketPurchaseCancelled?.Invoke (item);
					return;
				}
				StoreEvents.OnMarketPurchase?.Invoke (item, "", new Dictionary<string, string> ());
				Change (item, 1);
				return;
			}
			PurchaseWithVirtualItem price = (PurchaseWithVirtualItem)item.PurchaseType;
			if (GetItemBalance (price.TargetItemId) < price.Amount)
				throw new InvalidOperationException ("Not enough " + price.TargetItemId + " for " + itemId);
			StoreEvents.OnItemPurchaseStarted?.Invoke (item);
			TakeItem (price.TargetItemId, price.Amount);
			Change (item, 1);
			StoreEvents.OnItemPurchased?.Invoke (item, "");
		}

		static void Change (VirtualItem item, int amount)
		{
			if (item is VirtualCurrencyPack pack)
			{
				Change (StoreInfo.GetItemByItemId (pack.CurrencyItemId), pack.CurrencyAmount * amount);
				return;
			}
			int balance = GetItemBalance (item.ItemId) + amount;
			if (item is LifetimeVG)
				balance = Math.Min (Math.Max (balance, 0), 1);
			PlayerPrefs.SetInt ("soomla.balance." + item.ItemId, balance);
			if (item is VirtualCurrency currency)
				StoreEvents.OnCurrencyBalanceChanged?.Invoke (currency, balance, amount);
			else
				StoreEvents.OnGoodBalanceChanged?.Invoke ((VirtualGood)item, balance, amount);
		}
	}
}
