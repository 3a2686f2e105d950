using Soomla;
using Soomla.Store;

/// <summary>
/// Store catalogue: one coin currency, five coin packs bought on the market, three single-use hint
/// items, and a lifetime "premium" good.
/// </summary>
public class JadvalAssets : IStoreAssets
{
	/** Static Final Members **/
	public const string SEKE_CURRENCY_ITEM_ID = "currency_seke";
	/// <summary>
	/// Each pack's item id is also its market product id, so it must match the product defined on
	/// the market.
	/// </summary>
	public const string PACK_1_PRODUCT_ID = "pack1";
	public const string PACK_2_PRODUCT_ID = "pack2";
	public const string PACK_3_PRODUCT_ID = "pack3";
	public const string PACK_4_PRODUCT_ID = "pack4";
	public const string PACK_5_PRODUCT_ID = "pack5";
	public const string ADDHINTLETTER_ITEM_ID = "add_hint_letter";
	public const string HIDEEXTRABUTTON_ITEM_ID = "hide_extra_button";
	public const string REGENERATETABLE_ITEM_ID = "regenerate_table";
	public const string Premium_PRODUCT_ID = "premium";
	
	public int GetVersion ()
	{
		// Raise this whenever the catalogue changes, so Soomla reloads its stored item data.
		return 2;
	}

	public VirtualCurrency[] GetCurrencies ()
	{
		return new VirtualCurrency[]{ SEKE_CURRENCY };
	}
	
	public VirtualGood[] GetGoods ()
	{
		// "premium" must stay listed here, because IAPBazzar buys it by id after every coin-pack
		// purchase.
		return new VirtualGood[]{ Premium_LTVG, AddHintLetter, HideExtraButton, RegenerateTable};
	}

	public VirtualCurrencyPack[] GetCurrencyPacks ()
	{
		// Pack coin amounts must stay different from other coin grants, because IAPBazzar spots a
		// pack purchase by the amount added.
		return new VirtualCurrencyPack[]{ PACK_1, PACK_2, PACK_3, PACK_4, PACK_5  };
	}

	public VirtualCategory[] GetCategories ()
	{	
		return new VirtualCategory[]{ };
	}

	/** Static Final Members **/
	// Virtual Currencies
	public static VirtualCurrency SEKE_CURRENCY = new VirtualCurrency (
	    "Seke",
   		"",
   		SEKE_CURRENCY_ITEM_ID
	);
	
	// Virtual Currency Packs
	public static VirtualCurrencyPack PACK_1 = new VirtualCurrencyPack (
		"600 Seke",                            // name
	    "",                                    // description
		PACK_1_PRODUCT_ID,                        // item id
		600,                                                	// number of currencies in the pack
		SEKE_CURRENCY_ITEM_ID,               					// the currency associated with this pack
		new PurchaseWithMarket (PACK_1_PRODUCT_ID, 1000));// purchase type and value
	/// <summary>
	/// Larger packs give more coins per price unit: 600 for 1000 is 0.6, while 15500 for 20000 is
	/// 0.775.
	/// </summary>
	public static VirtualCurrencyPack PACK_2 = new VirtualCurrencyPack (
		"1400 Seke",                            // name
		"",                                    // description
		PACK_2_PRODUCT_ID,                        // item id
		1400,                                                // number of currencies in the pack
		SEKE_CURRENCY_ITEM_ID,               					// the currency associated with this pack
		new PurchaseWithMarket (PACK_2_PRODUCT_ID, 2000)); // purchase type and value
	public static VirtualCurrencyPack PACK_3 = new VirtualCurrencyPack (
		"3700 Seke",                            // name
		"",                                    // description
		PACK_3_PRODUCT_ID,                        // item id
		3700,                                                // number of currencies in the pack
		SEKE_CURRENCY_ITEM_ID,               					// the currency associated with this pack
		new PurchaseWithMarket (PACK_3_PRODUCT_ID, 5000));// purchase type and value
	public static VirtualCurrencyPack PACK_4 = new VirtualCurrencyPack (
		"7500 Seke",                            // name
		"",                                    // description
		PACK_4_PRODUCT_ID,                        // item id
		7500,                                                // number of currencies in the pack
		SEKE_CURRENCY_ITEM_ID,               					// the currency associated with this pack
		new PurchaseWithMarket (PACK_4_PRODUCT_ID, 10000));// purchase type and value
	public static VirtualCurrencyPack PACK_5 = new VirtualCurrencyPack (
		"15500 Seke",                            // name
		"",                                    // description
		PACK_5_PRODUCT_ID,                        // item id
		15500,                                                // number of currencies in the pack
		SEKE_CURRENCY_ITEM_ID,               					// the currency associated with this pack
		new PurchaseWithMarket (PACK_5_PRODUCT_ID, 20000));// purchase type and value
	

		// Virtual Goods
   	public static VirtualGood AddHintLetter = new SingleUseVG(
    	"Add Hint Letter",                                              // name
     	"",                                                             // description
    	ADDHINTLETTER_ITEM_ID,                                           // item id
     	new PurchaseWithVirtualItem(SEKE_CURRENCY_ITEM_ID, 120)	// the way this virtual good is purchased
   	);
    /// <summary>
    /// Single-use goods keep a count. Each buy costs coins and adds one.
    /// </summary>
    public static VirtualGood HideExtraButton = new SingleUseVG(
    	"Hide Extra Button",                                              // name
     	"",                                                             // description
    	HIDEEXTRABUTTON_ITEM_ID,                                           // item id
     	new PurchaseWithVirtualItem(SEKE_CURRENCY_ITEM_ID, 60)	// the way this virtual good is purchased
   	);
    /// <summary>
    /// The cheapest item, at 20 coins.
    /// </summary>
    public static VirtualGood RegenerateTable = new SingleUseVG(
    	"Regenerate Table",                                              // name
     	"",                                                             // description
    	REGENERATETABLE_ITEM_ID,                                           // item id
     	new PurchaseWithVirtualItem(SEKE_CURRENCY_ITEM_ID, 20)	// the way this virtual good is purchased
   	);
    /// <summary>
    /// Priced at 0 coins, so it can be granted right after any pack purchase without taking coins.
    /// As a lifetime good it stays owned once bought.
    /// </summary>
    public static VirtualGood Premium_LTVG = new LifetimeVG (
    	"Premium",                           // name
		"No More Ads!",                           // description
		Premium_PRODUCT_ID,                          // item id
		new PurchaseWithVirtualItem (SEKE_CURRENCY_ITEM_ID, 0)); // the way this virtual good is purchased
	
}
