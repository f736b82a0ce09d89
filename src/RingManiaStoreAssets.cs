/*
 * Declares the game's store economy for the Soomla store: two currencies, gem- and coin-priced
 * consumable goods, five-unit packs and two-level upgrades built on those goods, currency packs
 * and a lifetime good sold for market money, and one category. Goods refer to each other only
 * through string IDs, so every ID used in a price, pack, upgrade or category must equal the item
 * ID of an asset the getters at the bottom return. The getters hand these static objects over,
 * each call building a new array around the same instances.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla;
using Soomla.Store;

/// <summary>
/// Holds no instance state; every asset is a static field, so all instances return the same
/// objects.
/// </summary>
public class RingManiaStoreAssets : IStoreAssets {
	/** Static Final Members **/		

	// data version
	public int GetVersion() {
		// The value is a fixed constant that Soomla treats as the version of this asset data, so
		// it is raised by hand when the definitions below change.
		return 8;
	}

	// Currencies

	public const string GEM_CURRENCY_ITEM_ID = "currency_gem";
	/// <summary>
	/// These are compile-time constants, so the static initializers below can use them wherever
	/// they appear in the class.
	/// </summary>
	public const string COIN_CURRENCY_ITEM_ID = "currency_coin";
	public const int  coinRate = 1000;
	
	/// <summary>
	/// The item ID is written as a literal rather than GEM_CURRENCY_ITEM_ID; every gem price and
	/// gem pack points at the constant, so the two strings must stay identical or those purchases
	/// name no currency.
	/// </summary>
	public static VirtualCurrency RINGMANIA_GEM = new VirtualCurrency(
		"Gems",
		"Gems for buying premium items",
		"currency_gem"
		);


	/// <summary>
	/// Same rule as the gem currency: this literal must match COIN_CURRENCY_ITEM_ID, which all coin
	/// prices use.
	/// </summary>
	public static VirtualCurrency RINGMANIA_COIN = new VirtualCurrency(
		"Coins",
		"Coins for buying powerups",
		"currency_coin"
		);

	// Goods

	public const string ADDLIFE_ITEM_ID = "soomla_add_life";
	public const string FULLENERGY_ITEM_ID = "soomla_full_life";
	public const string UNLIMITED_ENERGY_TWOHOUR_ITEM_ID = "soomla_unlimited_energy_twohour_life";
	public const string UNLIMITED_ENERGY_FIVEHOUR_ITEM_ID = "soomla_unlimited_energy_fivehour_life";
	public const string UNLIMITED_ENERGY_ONEDAY_ITEM_ID = "soomla_unlimited_energy_oneday_life";
	public const string STARTER_PACK_ITEM_ID = "soomla_starter_pack";
	public const string SPEED_UP_RING_RECOVERY_ITEM_ID = "soomla_speed_up_ring_recovery";
	public const string SPEED_UP_RING_RECOVERY_5X_PACK_ITEM_ID = "soomla_speed_up_ring_recovery_5x_pack";
	public const string SPEED_UP_RING_RECOVERY_2X_ITEM_ID = "soomla_speed_up_ring_recovery_2x";
	public const string SPEED_UP_RING_RECOVERY_3X_ITEM_ID = "soomla_speed_up_ring_recovery_3x";
	public const string DRAG_RINGS_ITEM_ID = "soomla_drag_rings";
	public const string DRAG_RINGS_5X_Pack_ITEM_ID = "soomla_drag_rings_5x_pack";
	public const string DRAG_RINGS_ITEM_LEVEL2_ID = "soomla_drag_rings_level2";
	public const string DRAG_RINGS_ITEM_LEVEL3_ID = "soomla_drag_rings_level3";
	public const string MAGNETIC_ROD_ITEM_ID = "soomla_magnetic_rod";
	public const string MAGNETIC_ROD_5X_PACK_ITEM_ID = "soomla_magnetic_rod_5x_pack";
	public const string MAGNETIC_ROD_ITEM_LEVEL2_ID = "soomla_magnetic_rod_level2";
	public const string MAGNETIC_ROD_ITEM_LEVEL3_ID = "soomla_magnetic_rod_level3";
	public const string FREEZE_ITEM_ID = "soomla_freeze";
	public const string FREEZE_5X_PACK_ITEM_ID = "soomla_freeze_5x_pack";
	public const string FREEZE_ITEM_LEVEL2_ID = "soomla_freeze_level2";
	public const string FREEZE_ITEM_LEVEL3_ID = "soomla_freeze_level3";
	public const string STOP_BLACK_RINGS_ITEM_ID = "soomla_stop_black_rings";
	public const string STOP_BLACK_RINGS_5X_PACK_ITEM_ID = "soomla_stop_black_rings_5x_pack";
	public const string STOP_PUMPS_ITEM_ID = "soomla_stop_pumps";
	public const string STOP_PUMPS_5X_PACK_ITEM_ID = "soomla_stop_pumps_5x_pack";
	public const string REMOVE_MINE_ITEM_ID = "soomla_remove_mine";
	public const string REMOVE_MINE_5X_PACK_ITEM_ID =  "soomla_remove_mine_5x_pack";
	/// <summary>
	/// The PRODUCT_ID values are market SKUs, and the currency packs also use them as their Soomla
	/// item IDs; the ITEM_ID values are Soomla item IDs only.
	/// </summary>
	public const string FIVE_GEM_PRODUCT_ID = "small_gem_pack";
	public const string TWELVE_GEM_PRODUCT_ID = "medium_gem_pack";
	public const string TWENTY_GEM_PRODUCT_ID = "20_gem_pack";
	public const string THIRTY_GEM_PRODUCT_ID = "large_gem_pack";
	public const string SIXTY_GEM_PRODUCT_ID = "big_gem_pack";
	public const string HUNDRED_GEM_PRODUCT_ID = "huge_gem_pack";
	public const string SMALL_COIN_PRODUCT_ID = "small_coin_pack";
	public const string STACK_COIN_PRODUCT_ID = "stack_of_coins";
	public const string PILE_COIN_PRODUCT_ID = "pile_of_coins";
	public const string LARGE_PILE_COIN_PRODUCT_ID = "large_pile_of_coins";
	public const string MOUNTAIN_COIN_PRODUCT_ID = "mountain_of_coin";
	public const string HUNDRED_COIN_WITH_GEM_ITEM_ID = "soomla_coin_pack_with_gem";
	/// <summary>
	/// No-ads has two IDs: remove_ads is the market SKU passed to the purchase, and soomla_no_ads
	/// is the item ID of the lifetime good.
	/// </summary>
	public const string NO_ADS_LIFETIME_PRODUCT_ID = "remove_ads";
	public const string NO_ADS_LIFETIME_ITEM_ID = "soomla_no_ads";
	public const string STARTER_PACK_PRODUCT_ID = "starter_pack";
	
	/// <summary>
	/// Consumable costing 1 gem; each purchase takes the gems and adds one unit to this good's
	/// balance. It is also the only member of GENERAL_CATEGORY.
	/// </summary>
	public static VirtualGood ADD_LIFE = new SingleUseVG(
		"Add Life",
		"Adds 1 life",
		ADDLIFE_ITEM_ID,
		new PurchaseWithVirtualItem(GEM_CURRENCY_ITEM_ID, 1)
		);


	/// <summary>
	/// Costs 4 gems, against 1 gem for a single life.
	/// </summary>
	public static VirtualGood FULL_LIFE = new SingleUseVG(
		"Full Energy",
		"Full Energy",
		FULLENERGY_ITEM_ID,
		new PurchaseWithVirtualItem(GEM_CURRENCY_ITEM_ID, 4)
		);

	/// <summary>
	/// Gem prices rise with duration: 15 for 2 hours, 30 for 5 hours and 65 for a day, which works
	/// out to 7.5, 6 and about 2.7 gems per hour.
	/// </summary>
	public static VirtualGood UNLIMITED_TWOHOUR_LIFE = new SingleUseVG(
		"Unlimited Energy - 2 Hours",
		"Unlimited Energy - 2 Hours",
		UNLIMITED_ENERGY_TWOHOUR_ITEM_ID,
		new PurchaseWithVirtualItem(GEM_CURRENCY_ITEM_ID, 15)
		);

	public static VirtualGood UNLIMITED_FIVEHOUR_LIFE = new SingleUseVG(
		"Unlimited Energy - 5 Hours",
		"Unlimited Energy - 5 Hours",
		UNLIMITED_ENERGY_FIVEHOUR_ITEM_ID,
		new PurchaseWithVirtualItem(GEM_CURRENCY_ITEM_ID, 30)
		);

	public static VirtualGood UNLIMITED_ONEDAY_LIFE = new SingleUseVG(
		"Unlimited Energy - 1 Day",
		"Unlimited Energy - 1 Day",
		UNLIMITED_ENERGY_ONEDAY_ITEM_ID,
		new PurchaseWithVirtualItem(GEM_CURRENCY_ITEM_ID, 65)
		);

	/// <summary>
	/// One of the two goods sold for market money at 4.99 rather than for currency. Its item ID and
	/// its market SKU differ, so code that works from the SKU must use STARTER_PACK_PRODUCT_ID.
	/// </summary>
	public static VirtualGood STARTER_PACK = new SingleUseVG(
		"Starter pack",
		"Starter pack",
		STARTER_PACK_ITEM_ID,
		new PurchaseWithMarket(new MarketItem(
			STARTER_PACK_PRODUCT_ID,
			4.99))
		);

	/// <summary>
	/// Coin-priced power-ups start here. This one is also the base good of a five-unit pack and of
	/// an upgrade chain below, both of which refer to it by item ID.
	/// </summary>
	public static VirtualGood RECOVER_RINGS = new SingleUseVG(
		"Recover Rings",
		"Recover the rings sucked by black holes.",
		SPEED_UP_RING_RECOVERY_ITEM_ID,
		new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 500)
		);

	public static VirtualGood DRAG_RINGS = new SingleUseVG(
		"Drag Rings",
		"Use your finger to move rings.",
		DRAG_RINGS_ITEM_ID,
		new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 800)
		);

	public static VirtualGood MAGNETIC_ROD = new SingleUseVG(
		"Magnetic Rod",
		"Makes Rings easier to collect.",
		MAGNETIC_ROD_ITEM_ID,
		new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 700)
		);

	public static VirtualGood FREEZE = new SingleUseVG(
		"Freeze",
		"Freezes liquid of the rings.",
		FREEZE_ITEM_ID,
		new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 400)
		);

	public static VirtualGood STOP_BLACK_RINGS = new SingleUseVG(
		"Stop Black Rings",
		"Black Rings will float for few seconds",
		STOP_BLACK_RINGS_ITEM_ID,
		new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 500)
		);

	public static VirtualGood STOP_PUMPS = new SingleUseVG(
		"Stop Pumps",
		"Stops Pumps for few seconds",
		STOP_PUMPS_ITEM_ID,
		new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 750)
		);

	public static VirtualGood REMOVE_MINE = new SingleUseVG(
		"Remove Mine",
		"Removes 1 mine",
		REMOVE_MINE_ITEM_ID,
		new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 1200)
		);

	/// <summary>
	/// The first argument names the good to credit and the second gives the amount, so a purchase
	/// adds 5 drag-ring units. At 3200 coins it costs the same as four singles at 800.
	/// </summary>
	public static VirtualGood RING_DRAG_X5PACK = new SingleUsePackVG(
		DRAG_RINGS_ITEM_ID,
		5,
		"Ring Drag x5 Pack",
		"Buy 5 Drag Rings get one free",
		DRAG_RINGS_5X_Pack_ITEM_ID,
		new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 3200)
		);

	/// <summary>
	/// Costs 2000 coins, the price of four singles at 500.
	/// </summary>
	public static VirtualGood RING_RECOVERY_X5PACK = new SingleUsePackVG(
		SPEED_UP_RING_RECOVERY_ITEM_ID,
		5,
		"Ring Recovery x5 Pack",
		"Buy 5 Ring Recovery get one free",
		SPEED_UP_RING_RECOVERY_5X_PACK_ITEM_ID,
		new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 2000)
		);

	/// <summary>
	/// Costs 2800 coins, the price of four singles at 700.
	/// </summary>
	public static VirtualGood MAGNET_X5PACK = new SingleUsePackVG(
		MAGNETIC_ROD_ITEM_ID,
		5,
		"Magnetic Rod x5 Pack",
		"Buy 5 Magnetic Rod get one free",
		MAGNETIC_ROD_5X_PACK_ITEM_ID,
		new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 2800)
		);

	/// <summary>
	/// Costs 1600 coins, the price of four singles at 400.
	/// </summary>
	public static VirtualGood FREEZE_X5PACK = new SingleUsePackVG(
		FREEZE_ITEM_ID,
		5,
		"Freez x5 Pack",
		"Buy 5 Freez get one free",
		FREEZE_5X_PACK_ITEM_ID,
		new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 1600)
		);

	/// <summary>
	/// Costs 1500 coins for 5 units, which is 300 each against 500 for a single.
	/// </summary>
	public static VirtualGood STOP_BLACK_RINGS_X5PACK = new SingleUsePackVG(
		STOP_BLACK_RINGS_ITEM_ID,
		5,
		"Stop Black Rings x5 Pack",
		"Buy 5 Stop Black Rings get one free",
		STOP_BLACK_RINGS_5X_PACK_ITEM_ID,
		new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 1500)
		);

	/// <summary>
	/// Costs 3000 coins, the price of four singles at 750.
	/// </summary>
	public static VirtualGood STOP_PUMPS_X5PACK = new SingleUsePackVG(
		STOP_PUMPS_ITEM_ID,
		5,
		"Stop Pumps x5 Pack",
		"Buy 5 Stop Pumps get one free",
		STOP_PUMPS_5X_PACK_ITEM_ID,
		new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 3000)
		);

	/// <summary>
	/// Costs 4800 coins, the price of four singles at 1200.
	/// </summary>
	public static VirtualGood REMOVE_MINE_X5PACK = new SingleUsePackVG(
		REMOVE_MINE_ITEM_ID,
		5,
		"Remove Mine x5 Pack",
		"Buy 5 Remove Mine get one free",
		REMOVE_MINE_5X_PACK_ITEM_ID,
		new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 4800)
		);

	/// <summary>
	/// The arguments are the base good, the next level and the previous level. A null previous
	/// makes this the first level of the ring-recovery chain, and the 3X ID makes
	/// RECOVER_RINGS_UPGRADE2 the next level. The two levels must name each other's item IDs or the
	/// chain breaks.
	/// </summary>
	public static VirtualGood RECOVER_RINGS_UPGRADE1 = new UpgradeVG(
		SPEED_UP_RING_RECOVERY_ITEM_ID,
		SPEED_UP_RING_RECOVERY_3X_ITEM_ID,
		null,
		"2X Ring Recovery",
		"Speed up ring recovery by 2X",
		SPEED_UP_RING_RECOVERY_2X_ITEM_ID,
		new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 200)
		);

	/// <summary>
	/// This is the last level: next is null and previous is the 2X item. It costs 400 coins,
	/// against 200 for level one.
	/// </summary>
	public static VirtualGood RECOVER_RINGS_UPGRADE2 = new UpgradeVG(
		SPEED_UP_RING_RECOVERY_ITEM_ID,
		null,
		SPEED_UP_RING_RECOVERY_2X_ITEM_ID,
		"3X Ring Recovery",
		"Speed up ring recovery by 3X",
		SPEED_UP_RING_RECOVERY_3X_ITEM_ID,
		new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 400)
		);

	/// <summary>
	/// The same two-level chain as ring recovery, built on the drag-rings good: LEVEL2 comes first,
	/// and LEVEL3 is named as its next level.
	/// </summary>
	public static VirtualGood DRAG_RINGS_UPGRADE1 = new UpgradeVG(
		DRAG_RINGS_ITEM_ID,
		DRAG_RINGS_ITEM_LEVEL3_ID,
		null,
		"2X Ring Drag",
		"Extends ring drag by 2X",
		DRAG_RINGS_ITEM_LEVEL2_ID,
		new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 200)
		);

	/// <summary>
	/// The last drag-rings level: next is null and previous is DRAG_RINGS_ITEM_LEVEL2_ID.
	/// </summary>
	public static VirtualGood DRAG_RINGS_UPGRADE2 = new UpgradeVG(
		DRAG_RINGS_ITEM_ID,
		null,
		DRAG_RINGS_ITEM_LEVEL2_ID,
		"3X Ring Drag",
		"Extends ring drag by 3X",
		DRAG_RINGS_ITEM_LEVEL3_ID,
		new PurchaseWithVirtualItem(COIN_CURRENCY_ITEM_ID, 400)
		);

	// Currency Packs
	
	public static VirtualCurrencyPack FIVE_GEM_PACK= new VirtualCurrencyPack(
		"5 gems",
		"Starter Gem Pack",
		FIVE_GEM_PRODUCT_ID,
		5,
		GEM_CURRENCY_ITEM_ID,
		new PurchaseWithMarket(new MarketItem(
			FIVE_GEM_PRODUCT_ID,
			0.99))
		);
	
	/// <summary>
	/// The cost per gem falls as packs grow. At 0.99 for 5 gems the price is about 0.198 per gem,
	/// and at 1.99 for 12 it is about 0.166, roughly 16% less, which is the figure the description
	/// uses.
	/// </summary>
	public static VirtualCurrencyPack TWELVE_GEM_PACK = new VirtualCurrencyPack(
		"12 gems",
		"Gems with 16% off",
		TWELVE_GEM_PRODUCT_ID,
		12,
		GEM_CURRENCY_ITEM_ID,
		new PurchaseWithMarket(new MarketItem(
			TWELVE_GEM_PRODUCT_ID,
			1.99))
		);
	
	public static VirtualCurrencyPack TWENTY_GEM_PACK = new VirtualCurrencyPack(
		"20 gems",
		"Gems with 25% off",
		TWENTY_GEM_PRODUCT_ID,
		20,
		GEM_CURRENCY_ITEM_ID,
		null 
		);
	
	public static VirtualCurrencyPack THIRTY_GEM_PACK = new VirtualCurrencyPack(
		"30 gems",
		"Gems with 25% off",
		THIRTY_GEM_PRODUCT_ID,
		30,
		GEM_CURRENCY_ITEM_ID,
		new PurchaseWithMarket(new MarketItem(
			THIRTY_GEM_PRODUCT_ID,
			3.99))
		);
	
	public static VirtualCurrencyPack SIXTY_GEM_PACK = new VirtualCurrencyPack(
		"60 gems",
		"Gems with 33% off",
		SIXTY_GEM_PRODUCT_ID,
		60,
		GEM_CURRENCY_ITEM_ID,
		new PurchaseWithMarket(new MarketItem(
			SIXTY_GEM_PRODUCT_ID,
			6.99))
		);
	
	/// <summary>
	/// At 9.99 for 100 gems the price is about 0.10 per gem, half the 0.198 of the five-gem pack,
	/// which matches the 50% claim.
	/// </summary>
	public static VirtualCurrencyPack HUNDRED_GEM_PACK = new VirtualCurrencyPack(
		"100 gems",
		"Best Gem Price - 50% off",
		HUNDRED_GEM_PRODUCT_ID,
		100,
		GEM_CURRENCY_ITEM_ID,
		new PurchaseWithMarket(new MarketItem(
			HUNDRED_GEM_PRODUCT_ID,
			9.99))
		);

	/// <summary>
	/// Coin packs pass the SKU and price straight to PurchaseWithMarket instead of wrapping them in
	/// a MarketItem as the gem packs do. 5000 coins for 0.99 comes to about 5050 coins per unit of
	/// price.
	/// </summary>
	public static VirtualCurrencyPack SMALL_COINS_PACK = new VirtualCurrencyPack(
		"5000 coins",
		"Best Coin Price - 50% off",
		SMALL_COIN_PRODUCT_ID,
		5000,
		COIN_CURRENCY_ITEM_ID,
		new PurchaseWithMarket(
			SMALL_COIN_PRODUCT_ID,
			.99
		));
	
	public static VirtualCurrencyPack STACK_COINS_PACK = new VirtualCurrencyPack(
		"15000 coins",
		"Best Coin Price - 50% off",
		STACK_COIN_PRODUCT_ID,
		15000,
		COIN_CURRENCY_ITEM_ID,
		new PurchaseWithMarket(
			STACK_COIN_PRODUCT_ID,
			1.99
		));
	
	public static VirtualCurrencyPack PILE_COINS_PACK = new VirtualCurrencyPack(
		"35000 coins",
		"Best Coin Price - 50% off",
		PILE_COIN_PRODUCT_ID,
		35000,
		COIN_CURRENCY_ITEM_ID,
		new PurchaseWithMarket(
			PILE_COIN_PRODUCT_ID,
			3.99
		));
	
	public static VirtualCurrencyPack LARGE_PILE_COINS_PACK = new VirtualCurrencyPack(
		"70000 coins",
		"Best Coin Price - 50% off",
		LARGE_PILE_COIN_PRODUCT_ID,
		70000,
		COIN_CURRENCY_ITEM_ID,
		new PurchaseWithMarket(
			LARGE_PILE_COIN_PRODUCT_ID,
			6.99
		));
	
	/// <summary>
	/// 120000 coins for 9.99 comes to about 12012 coins per unit of price, a little over twice the
	/// small pack's rate.
	/// </summary>
	public static VirtualCurrencyPack MOUNTAIN_COINS_PACK = new VirtualCurrencyPack(
		"120000 coins",
		"Best Coin Price - 50% off",
		MOUNTAIN_COIN_PRODUCT_ID,
		120000,
		COIN_CURRENCY_ITEM_ID,
		new PurchaseWithMarket(
			MOUNTAIN_COIN_PRODUCT_ID,
			9.99
		));
	
	// Categories

	public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
		"General", new List<string>( new string[] { ADDLIFE_ITEM_ID} )
		);

	// LifeTimeVGs
	public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
		"No Ads",
		"No More Ads!",
		NO_ADS_LIFETIME_ITEM_ID,
		new PurchaseWithMarket(NO_ADS_LIFETIME_PRODUCT_ID, 0.99)
		);


	/** IStoreAssets implementation **/			

	public VirtualCurrency[] GetCurrencies()  {
		// Returns both currency objects; every gem and coin price above refers to one of their
		// item IDs.
		return new VirtualCurrency[]{RINGMANIA_GEM, RINGMANIA_COIN};
	}
	
	public VirtualGood[] GetGoods() {
		// Holds all 25 goods defined above, including the base goods that packs and upgrades point
		// to. Removing a base good from this list while keeping its pack or upgrade leaves that ID
		// reference without a target.
		return new VirtualGood[] { ADD_LIFE, FULL_LIFE, UNLIMITED_TWOHOUR_LIFE, UNLIMITED_FIVEHOUR_LIFE, UNLIMITED_ONEDAY_LIFE, DRAG_RINGS, RECOVER_RINGS,
			MAGNETIC_ROD, FREEZE, STOP_BLACK_RINGS, STOP_PUMPS, REMOVE_MINE, RING_DRAG_X5PACK, RING_RECOVERY_X5PACK, MAGNET_X5PACK, FREEZE_X5PACK, 
			STOP_BLACK_RINGS_X5PACK, STOP_PUMPS_X5PACK, REMOVE_MINE_X5PACK,NO_ADS_LTVG, STARTER_PACK,
			RECOVER_RINGS_UPGRADE1, RECOVER_RINGS_UPGRADE2, DRAG_RINGS_UPGRADE1, DRAG_RINGS_UPGRADE2
		};
	}

	/// <summary>
	/// Returns the market-priced currency packs. Buying one adds its amount (the fourth constructor
	/// argument) to the currency named by the fifth.
	/// </summary>
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[] { FIVE_GEM_PACK, TWELVE_GEM_PACK, THIRTY_GEM_PACK, SIXTY_GEM_PACK, HUNDRED_GEM_PACK,
			SMALL_COINS_PACK, STACK_COINS_PACK, PILE_COINS_PACK, LARGE_PILE_COINS_PACK, MOUNTAIN_COINS_PACK
		};
	}
	
	public VirtualCategory[] GetCategories() {
		// Returns a single category, which holds only the add-life good.
		return new VirtualCategory[]{ GENERAL_CATEGORY };
	}
}
