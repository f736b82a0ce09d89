/*
 * Connects the Soomla store to the game's saved state, UI and analytics. Start attaches handlers
 * to StoreEvents, initializes SoomlaStore with RingManiaStoreAssets, seeds PlayerPrefs defaults
 * and grants level-based rewards through updateItems. After that, the store raises events.
 * Real-money purchases log analytics, add to a running spend total, react to the purchase payload,
 * save the game and close the wait panel. Virtual-good purchases turn energy packs into hearts and
 * notifications. Balance changes are copied into CloudVariables and on-screen text. UI objects are
 * reached with GameObject.Find by name, so renaming scene objects breaks these handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Soomla.Store;
using Trollpants.CloudOnce;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Analytics = UnityEngine.Analytics;

public class InitStore : MonoBehaviour {
    /// <summary>
    /// The handlers are attached before SoomlaStore.Initialize so that events raised once the store
    /// is running reach this object. Inventory calls further down, such as GiveItem, only run after
    /// initialization has been requested.
    /// </summary>
    void Start() {
        StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
        StoreEvents.OnMarketPurchase += onMarketPurchase;
        StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
        StoreEvents.OnItemPurchased += onItemPurchased;
        StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
        StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
        StoreEvents.OnMarketItemsRefreshStarted += onMarketItemRefreshStarted;
        StoreEvents.OnMarketItemsRefreshFinished += onMarketItemsRefreshFinished;
        StoreEvents.OnMarketItemsRefreshFailed += onMarketItemRefreshFailed;
        StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;

        SoomlaStore.Initialize(new RingManiaStoreAssets());

        // No flag guards this grant. It depends only on the session counter reading exactly 1 when
        // Start runs, so whatever increments sessionCount decides when the 3 gems are given.
        if(PlayerPrefs.GetInt("sessionCount") == 1){ // give 3 gems for new game
			StoreInventory.GiveItem ("currency_gem", 3);
		}

        // This creates the spent-total key only when it is missing, so a stored total is never
        // reset. onMarketPurchase reads the key and adds each purchase price to it.
        if (!PlayerPrefs.HasKey("spentAmount")) {
            PlayerPrefs.SetFloat("spentAmount", 0);
        }

        // This runs after the store is initialized because updateItems calls
        // StoreInventory.GiveItem. Each powerup key below is written as 0 only when it is absent,
        // so existing counts survive.
        updateItems();
        if (!PlayerPrefs.HasKey(Powerups.DRAG_RINGS_POWERUP)) {
            PlayerPrefs.SetInt(Powerups.DRAG_RINGS_POWERUP, 0);
        }

        if (!PlayerPrefs.HasKey(Powerups.RING_RECOVERY_POWERUP)) {
            PlayerPrefs.SetInt(Powerups.RING_RECOVERY_POWERUP, 0);
        }

        if (!PlayerPrefs.HasKey(Powerups.MAGNETIC_ROD_POWERUP)) {
            PlayerPrefs.SetInt(Powerups.MAGNETIC_ROD_POWERUP, 0);
        }

        if (!PlayerPrefs.HasKey(Powerups.FREEZE_RING_LIQUID_POWERUP)) {
            PlayerPrefs.SetInt(Powerups.FREEZE_RING_LIQUID_POWERUP, 0);
        }
    }

    /// <summary>
    /// Grants 3 of a powerup once per install after the matching level has a saved highscore. Each
    /// grant is guarded by its own flag key, and only the flag's presence is checked, not its
    /// value. For example, once Level8_highscore exists and ringDragUnlocked does not, 3 drag rings
    /// are given and the flag is set. Every later call then skips that branch. The method is public
    /// and static, so other code can call it after a level is cleared.
    /// </summary>
    public static void updateItems() {
        if (PlayerPrefs.HasKey("Level3_highscore") && !PlayerPrefs.HasKey("freezeUnlocked")) {
            StoreInventory.GiveItem("soomla_freeze", 3);
            PlayerPrefs.SetInt("freezeUnlocked", 1);
        }

        if (PlayerPrefs.HasKey("Level8_highscore") && !PlayerPrefs.HasKey("ringDragUnlocked")) {
            StoreInventory.GiveItem("soomla_drag_rings", 3);
            PlayerPrefs.SetInt("ringDragUnlocked", 1);
        }
        
        if (PlayerPrefs.HasKey("Level11_highscore") && !PlayerPrefs.HasKey("stopBlackRingsUnlocked")) {
            StoreInventory.GiveItem("soomla_stop_black_rings", 3);
            PlayerPrefs.SetInt("stopBlackRingsUnlocked", 1);
        }

        if (PlayerPrefs.HasKey("Level31_highscore") && !PlayerPrefs.HasKey("ringRecoveryUnlocked")) {
            StoreInventory.GiveItem("soomla_speed_up_ring_recovery", 3);
            PlayerPrefs.SetInt("ringRecoveryUnlocked", 1);
        }

        if (PlayerPrefs.HasKey("Level42_highscore") && !PlayerPrefs.HasKey("stopPumpsUnlocked")) {
            StoreInventory.GiveItem("soomla_stop_pumps", 3);
            PlayerPrefs.SetInt("stopPumpsUnlocked", 1);
        }
    }

    void onUnexpectedError(int obj) {
        print("***eX-Unity/ Market Purchse unexpected error");
        GameObject storeManager = GameObject.Find("Store Manager");
        if (storeManager != null) {
            storeManager.GetComponent<StoreManager>().waitPanel.SetActive(false);
        }
        else if (SceneManager.GetActiveScene().name == "scroll map") {
            GameObject.Find("IAP Wait").SetActive(false);
        }
        else {
            GameObject noAdsPanel = GameObject.Find("NoAds Message");
            if (noAdsPanel != null) {
                noAdsPanel.GetComponent<DisableAdsOptions>().IAPwaitPanel.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Closes the purchase wait panel by trying three locations in order: the Store Manager's
    /// panel, then the IAP Wait object in the scroll map scene, then the NoAds Message panel. Only
    /// the first match is closed.
    /// </summary>
    void onMarketPurchaseCancelled(PurchasableVirtualItem pvi) {
        print("***eX-Unity/ Market Purchse Canceled");
        GameObject storeManager = GameObject.Find("Store Manager");
        if (storeManager != null) {
            storeManager.GetComponent<StoreManager>().waitPanel.SetActive(false);
        }
        else if (SceneManager.GetActiveScene().name == "scroll map") {
            GameObject.Find("IAP Wait").SetActive(false);
        }
        else {
            GameObject noAdsPanel = GameObject.Find("NoAds Message");
            if (noAdsPanel != null) {
                noAdsPanel.GetComponent<DisableAdsOptions>().IAPwaitPanel.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only the Store Manager's wait panel is shown here. Purchases started from other scenes do
    /// not open a panel through this handler, though the cancel handler may close one.
    /// </summary>
    void onMarketPurchaseStarted(PurchasableVirtualItem pvi) {
        print("***eX-Unity/ Market Purchse Started");
        GameObject storeManager = GameObject.Find("Store Manager");
        if (storeManager != null) {
            storeManager.GetComponent<StoreManager>().waitPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Reads the stored spend total once, and each matching case writes back that total plus its
    /// price. For example, with 1.98 stored, a small gem pack writes 2.97. The analytics
    /// transaction uses a fixed decimal price and the currency USD rather than the store's price.
    /// Item ids not listed still reach the save and wait-panel code after the switch.
    /// </summary>
    public void onMarketPurchase(PurchasableVirtualItem pvi, string payload,
      Dictionary<string, string> extra) { // this should only be used for gems and no ads!
        print("***eX-Unity/ Market Purchse done");
        string currency = "USD";
        print(extra);

		float moneySpent = PlayerPrefs.GetFloat ("spentAmount");
        print("Payload: " + payload);
        switch (pvi.ItemId) {
        case "small_gem_pack": //#SMALL
			Analytics.Analytics.Transaction(pvi.Name, 0.99M, currency);
			Analytics.Analytics.CustomEvent ("buyGems", new Dictionary<string, object> {
				{"gemPack", "5 Gems Pack"},

			});

			PlayerPrefs.SetFloat ("spentAmount", moneySpent+0.99f); // set the money to add up to in-app purchases

            print("Payload: " + payload);
            // This payload marks a purchase made from the in-game Buy Gems prompt. In that case
            // the ContinuePlaying component on the Buy Gems object resumes play using gems. Only
            // the small pack case checks for it.
            if (payload == "bought in game") {
                ContinuePlaying cpl = GameObject.Find("Buy Gems").GetComponent<ContinuePlaying>();
                cpl.continueByGem();
                print("continue by gem");
            }
            Debug.Log(Time.realtimeSinceStartup + "---> 5 Gems purchased.");
            break;
        case "medium_gem_pack": //#MEDIUM
			Analytics.Analytics.Transaction(pvi.Name, 1.99M, currency);
			Analytics.Analytics.CustomEvent("buyGems", new Dictionary<string, object>
				{
					{"gemPack", "12 Gems Pack"},

				});
				
				PlayerPrefs.SetFloat ("spentAmount", moneySpent+1.99f); // set the money to add up to in-app purchases

            Debug.Log(Time.realtimeSinceStartup + "---> 12 Gems purchased.");
            break;
        case "large_gem_pack": //MEDLARGE
			Analytics.Analytics.Transaction(pvi.Name, 3.99M, currency);
			Analytics.Analytics.CustomEvent("buyGems", new Dictionary<string, object>
				{
					{"gemPack", "30 Gems Pack"},

				});
				
				PlayerPrefs.SetFloat ("spentAmount", moneySpent+3.99f); // set the money to add up to in-app purchases

            Debug.Log(Time.realtimeSinceStartup + "---> 30 Gems purchased.");
            break;
        case "big_gem_pack": //LARGE
			Analytics.Analytics.Transaction(pvi.Name, 6.99M, currency);
			Analytics.Analytics.CustomEvent("buyGems", new Dictionary<string, object>
				{
					{"gemPack", "60 Gems Pack"},

				});
				
				PlayerPrefs.SetFloat ("spentAmount", moneySpent+6.99f); // set the money to add up to in-app purchases

            Debug.Log(Time.realtimeSinceStartup + "---> 60 Gems purchased.");
            break;
        case "huge_gem_pack": //MEGA
			Analytics.Analytics.Transaction(pvi.Name, 9.99M, currency);
			Analytics.Analytics.CustomEvent("buyGems", new Dictionary<string, object>
				{
					{"gemPack", "100 Gems Pack"},

				});
				
				PlayerPrefs.SetFloat ("spentAmount", moneySpent+9.99f); // set the money to add up to in-app purchases

            Debug.Log(Time.realtimeSinceStartup + "---> 100 Gems purchased.");
            break;
        case "soomla_no_ads":
			Analytics.Analytics.Transaction(pvi.Name, 0.99M, currency);
				PlayerPrefs.SetFloat ("spentAmount", moneySpent+0.99f); // set the money to add up to in-app purchases

                // If the no-ads item was bought from the in-game prompt, the NoAds Message panel
                // advances to its next state. Otherwise, the Remove Ads button is disabled. In the
                // Store Currency Packs scene, the localized purchased label is also shown.
                if (payload == "bought in game") {
                    DisableAdsOptions ao = GameObject.Find("NoAds Message").GetComponent<DisableAdsOptions>();
                    ao.goToNextState();
                }
                else {
                    GameObject.Find("Remove Ads Button").GetComponent<Button>().interactable = false;
                    if (SceneManager.GetActiveScene().name == "Store Currency Packs") {
                        GameObject.Find("NoAds Purchased").GetComponent<Text>().text = LanguageManager.languageClass.getString("purchased");
                    }
                }
                Debug.Log(Time.realtimeSinceStartup + "---> No ads purchased.");
                break;
            // Unlike the gem cases, this case gives its contents directly: 5000 coins and 65 gems.
            // It also sets boughtStarterPack, then has the MapManager process the pack's
            // unlimited-energy part. A MapManager object must be in the scene for that last step.
            case "soomla_starter_pack": //$4.99 starter pack
			Analytics.Analytics.Transaction(pvi.Name, 4.99M, currency);
			PlayerPrefs.SetFloat ("spentAmount", moneySpent+4.99f); // set the money to add up to in-app purchases

			PlayerPrefs.SetInt ("boughtStarterPack", 1);
			StoreInventory.GiveItem ("currency_coin", 5000);
			StoreInventory.GiveItem ("currency_gem", 65); //give 65 gems

				MapManager mm = GameObject.Find ("MapManager").GetComponent<MapManager> ();
				mm.processInfinityFromStarterPack ();
                break;
        }
        // Saving happens for every market purchase, whether or not its id matched a case, and
        // before any UI cleanup.
        saveGame();
        GameObject storeManager = GameObject.Find("Store Manager");
        if (storeManager != null) {
            storeManager.GetComponent<StoreManager>().waitPanel.SetActive(false);
        }
        // The purchase sound plays only when sound effects are enabled, the item is not no-ads,
        // and a Store Manager was found. In practice, that limits the sound to the store scene.
        if (PlayerPrefs.GetInt("SFXEnabled") != 0 && pvi.ItemId != "soomla_no_ads" && storeManager != null) {
            GameObject.Find("BuyGemSound").GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Wraps the binary save so every purchase path persists through the same call.
    /// </summary>
    void saveGame() {
        SaveLoad.binarySave();
    }

    /// <summary>
    /// Energy goods are taken back out of inventory right after being granted, so buying one acts
    /// as a one-time conversion into hearts. Powerup goods stay in inventory; this handler only
    /// logs analytics for them.
    /// </summary>
    void onItemPurchased(PurchasableVirtualItem pvi, string payload) {
        print("item purchased");
        print(payload);
        if (pvi.ItemId == "soomla_add_life") {
            SaveLoad.adjustHeart(1);
            StoreInventory.TakeItem("soomla_add_life", 1);

			// The one-heart button is disabled when the hearts are full after adding one.
			if (SaveLoad.hearts.isFull) {
				GameObject.Find("One Energy Pack").GetComponent<Button>().interactable = false;
			}
			// Example: 3 hearts plus one makes 4, which passes the check and disables the full
			// pack button.
			if (SaveLoad.hearts.heartsLeft > 3) { // more than 3
				GameObject.Find("Full Energy Pack").GetComponent<Button>().interactable = false;
			}
			Analytics.Analytics.CustomEvent ("addHeart", new Dictionary<string, object> {
				{"heartPack", "OneHeart"},

			}); 

			// A refill makes a pending hearts-recovered reminder out of date, so it is cancelled.
			NotificationManager.CancelScheduledNotification (NotificationManager.HEALTH_RECOVERED_NOTIFICATION_TEXT);
        }
        else if (pvi.ItemId == "soomla_full_life") {
            // Both energy buttons are disabled without checking the resulting count, because this
            // pack is treated as a full refill.
            SaveLoad.adjustHeart(5);
            StoreInventory.TakeItem("soomla_full_life", 1);
            GameObject.Find("One Energy Pack").GetComponent<Button>().interactable = false;
            GameObject.Find("Full Energy Pack").GetComponent<Button>().interactable = false;
			Analytics.Analytics.CustomEvent ("addHeart", new Dictionary<string, object> {
				{"heartPack", "FullHeart"},

			}); 

			NotificationManager.CancelScheduledNotification (NotificationManager.HEALTH_RECOVERED_NOTIFICATION_TEXT);
        }
        else if (pvi.ItemId == "soomla_unlimited_energy_twohour_life" ||
          pvi.ItemId == "soomla_unlimited_energy_oneday_life" ||
          pvi.ItemId == "soomla_unlimited_energy_fivehour_life") {
            // Every unlimited-energy duration first adds 5 hearts, then starts the timed period
            // with the hours passed to startInfinity.
            SaveLoad.adjustHeart(5);
            switch (pvi.ItemId) {
            case "soomla_unlimited_energy_twohour_life":
                SaveLoad.hearts.startInfinity(2);
                print("2hour infinity started");
                StoreInventory.TakeItem("soomla_unlimited_energy_twohour_life", 1);
                Analytics.Analytics.CustomEvent("Unlimited Start", new Dictionary<string, object> {
                        { "Duration", "2 Hours" },
                    });

				// On iPhone, any pending recovered and unlimited-end notifications are cancelled
				// before scheduling. Other platforms go straight to scheduling.
				if (Application.platform == RuntimePlatform.IPhonePlayer) {
					NotificationManager.CancelScheduledNotification (NotificationManager.HEALTH_RECOVERED_NOTIFICATION_TEXT);
					NotificationManager.CancelScheduledNotification (NotificationManager.UNLIMITED_HEARTS_END_NOTIFICATION_TEXT);
				}
				// 105 minutes is 15 minutes short of the 2 hours logged for this pack. The
				// reminder therefore fires before the period ends. The other cases follow the same
				// rule: 285 for 5 hours and 1425 for 24 hours.
				NotificationManager.ScheduleNotification(NotificationManager.UNLIMITED_HEARTS_END_NOTIFICATION_TEXT, 
					DateTime.Now.AddMinutes(105));

                break;
            case "soomla_unlimited_energy_fivehour_life":
                SaveLoad.hearts.startInfinity(5);
                StoreInventory.TakeItem("soomla_unlimited_energy_fivehour_life", 1);
                Analytics.Analytics.CustomEvent("Unlimited Start", new Dictionary<string, object> {
                        { "Duration", "5 Hours" },
                    });

				if (Application.platform == RuntimePlatform.IPhonePlayer) {
					NotificationManager.CancelScheduledNotification (NotificationManager.HEALTH_RECOVERED_NOTIFICATION_TEXT);
					NotificationManager.CancelScheduledNotification (NotificationManager.UNLIMITED_HEARTS_END_NOTIFICATION_TEXT);
				}
				NotificationManager.ScheduleNotification(NotificationManager.UNLIMITED_HEARTS_END_NOTIFICATION_TEXT, 
					DateTime.Now.AddMinutes(285));

                break;
            case "soomla_unlimited_energy_oneday_life":
                SaveLoad.hearts.startInfinity(24);
                StoreInventory.TakeItem("soomla_unlimited_energy_oneday_life", 1);
                Analytics.Analytics.CustomEvent("Unlimited Start", new Dictionary<string, object> {
                        { "Duration", "24 Hours" },
                    });
				if (Application.platform == RuntimePlatform.IPhonePlayer) {
					NotificationManager.CancelScheduledNotification (NotificationManager.HEALTH_RECOVERED_NOTIFICATION_TEXT);
					NotificationManager.CancelScheduledNotification (NotificationManager.UNLIMITED_HEARTS_END_NOTIFICATION_TEXT);
				}
				NotificationManager.ScheduleNotification(NotificationManager.UNLIMITED_HEARTS_END_NOTIFICATION_TEXT, 
					DateTime.Now.AddMinutes(1425));

                break;
            }
        }
        else if (pvi.ItemId == "soomla_speed_up_ring_recovery") {
            // Bought powerups are only counted in analytics here. Their inventory balances are
            // mirrored by onGoodBalanceChanged.
            Analytics.Analytics.CustomEvent("buyPowerup", new Dictionary<string, object> {
                        { "Powerup", "Recovery" },
                    });
        }
        else if (pvi.ItemId == "soomla_drag_rings") {
            Analytics.Analytics.CustomEvent("buyPowerup", new Dictionary<string, object> {
                        { "Powerup", "Drag" },
                    });
        }
        else if (pvi.ItemId == "soomla_freeze") {
            Analytics.Analytics.CustomEvent("buyPowerup", new Dictionary<string, object> {
                        { "Powerup", "Freeze" },
                    });
        }
        else if (pvi.ItemId == "soomla_magnetic_rod") {
            Analytics.Analytics.CustomEvent("buyPowerup", new Dictionary<string, object> {
                        { "Powerup", "Magnet" },
                    });
        }
    }

	/// <summary>
	/// Gem and coin balances are checked independently. The label text updates only if its object
	/// exists in the current scene, but CloudVariables is updated either way, so cloud data stays
	/// current off-screen.
	/// </summary>
	public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded) {
        
        if (virtualCurrency.ItemId == "currency_gem") {
            GameObject g = GameObject.Find("Gem Text");
            if (g != null) {
                g.GetComponent<Text>().text = balance.ToString();
            }
            CloudVariables.gems = balance;
		}
		if (virtualCurrency.ItemId == "currency_coin") {
			GameObject g = GameObject.Find("Coin Text");
            if (g != null) {
                g.GetComponent<Text>().text = balance.ToString();
            }
            CloudVariables.coins = balance;
		}
	}

    /// <summary>
    /// Copies the new balance of five powerup goods into CloudVariables. Goods with any other id,
    /// including the magnetic rod, are not mirrored.
    /// </summary>
    public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded) {
        if (good.ItemId == "soomla_drag_rings") {
            CloudVariables.dragCount = balance;
        }
        else if (good.ItemId == "soomla_speed_up_ring_recovery") {
            CloudVariables.recoveryCount = balance;
        }
        else if (good.ItemId == "soomla_freeze") {
            CloudVariables.freezeCount = balance;
        }
        else if (good.ItemId == "soomla_stop_black_rings") {
            CloudVariables.stopBlackCount = balance;
        }
        else if (good.ItemId == "soomla_stop_pumps") {
            CloudVariables.stopPumpsCount = balance;
        }
    }

    void onMarketItemRefreshStarted() {
        print("ex/ starting martek items refresh");
    }

    /// <summary>
    /// For each refreshed market item with a known product id, the matching asset's purchase type
    /// is replaced with a PurchaseWithMarket built from that item. The asset then carries the
    /// market's data. Unknown ids are only printed.
    /// </summary>
    void onMarketItemsRefreshFinished(List<MarketItem> marketItems) {
        print("ex/ Market Items refreshed...");
        print("ex/ item count: " + marketItems.Count);
        foreach (var item in marketItems) {
            print(item.ProductId + " - " + item.MarketDescription + " - " + item.MarketPriceAndCurrency);
            switch (item.ProductId) {
            case "small_gem_pack": //Small 
                RingManiaStoreAssets.FIVE_GEM_PACK.PurchaseType = new PurchaseWithMarket(item);
                break;
            case "medium_gem_pack": //Medium
                RingManiaStoreAssets.TWELVE_GEM_PACK.PurchaseType = new PurchaseWithMarket(item);
                break;
            case "large_gem_pack": //MedLarge
                RingManiaStoreAssets.THIRTY_GEM_PACK.PurchaseType = new PurchaseWithMarket(item);
                break;
            case "big_gem_pack": //Large
                RingManiaStoreAssets.SIXTY_GEM_PACK.PurchaseType = new PurchaseWithMarket(item);
                break;
            case "huge_gem_pack": //Mega
                RingManiaStoreAssets.HUNDRED_GEM_PACK.PurchaseType = new PurchaseWithMarket(item);
                break;
            case "remove_ads": //No ads
                RingManiaStoreAssets.NO_ADS_LTVG.PurchaseType = new PurchaseWithMarket(item);
                break;
            case "small_coin_pack":
                RingManiaStoreAssets.SMALL_COINS_PACK.PurchaseType = new PurchaseWithMarket(item);
                break;
            case "stack_of_coins":
                RingManiaStoreAssets.STACK_COINS_PACK.PurchaseType = new PurchaseWithMarket(item);
                break;
            case "pile_of_coins":
                RingManiaStoreAssets.PILE_COINS_PACK.PurchaseType = new PurchaseWithMarket(item);
                break;
            case "large_pile_of_coins":
                RingManiaStoreAssets.LARGE_PILE_COINS_PACK.PurchaseType = new PurchaseWithMarket(item);
                break;
            case "mountain_of_coin":
                RingManiaStoreAssets.MOUNTAIN_COINS_PACK.PurchaseType = new PurchaseWithMarket(item);
                break;
            case "starter_pack":
				RingManiaStoreAssets.STARTER_PACK.PurchaseType = new PurchaseWithMarket(item);
				break;
            }
        }
    }

    void onMarketItemRefreshFailed(string str) {
        print("ex/ market item refresh failed: --> " + str);
    }

    /// <summary>
    /// Acts only in the Store Currency Packs scene. A successful restore shows the success message
    /// and marks no-ads as purchased in the UI, whichever items were restored. A failed restore
    /// only shows the warning.
    /// </summary>
    void onRestoreTransactionsFinished(bool success) {
        if (SceneManager.GetActiveScene().name == "Store Currency Packs") {
            if (success) {
                GameObject.Find("Restore Purchases").GetComponent<RestorePurchasesItem>().showSuccessMessage();
                GameObject.Find("Remove Ads Button").GetComponent<Button>().interactable = false;
                GameObject.Find("NoAds Purchased").GetComponent<Text>().text = LanguageManager.languageClass.getString("purchased");
            }
            else {
                GameObject.Find("Restore Purchases").GetComponent<RestorePurchasesItem>().showFailedWarning();
            }
        }
    }

}
