/*
 * Connects game effects to Soomla store events. The constructor subscribes one method per event,
 * and most of those methods are empty. Two handlers do work. Currency balance changes rewrite the
 * texts named Gem Text and Coin Text. Increases in a good's balance apply heart effects through
 * SaveLoad and disable the energy-pack buttons. Both find their UI by object name in whatever
 * scene is loaded when the event fires.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using System.Collections.Generic;

public class StoreEventHandler
{
    /// <summary>
    /// Subscriptions are added per instance and nothing here removes them. Constructing a second
    /// handler makes every event run both sets of methods, so the heart grants would be applied
    /// twice.
    /// </summary>
    public StoreEventHandler()
    {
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
        StoreEvents.OnIabServiceStarted += onIabServiceStarted;
        StoreEvents.OnIabServiceStopped += onIabServiceStopped;
    }

    /// <summary>
    /// Called when a purchase is completed successfully on Android.
    /// </summary>
    /// <param name="pvi">Purchased item</param>
    /// <param name="payload">Developer payload - our fingerprint of the
    /// request.</param>
    /// <param name="extra">This Dictionary includes the following additional
    /// data: Android - 'originalJson' (Original payload), 'signature'
    /// (Payload signature), 'receipt' (Google's receipt), Unity editor
    /// - 'receipt' (Bogus receipt)</param>
    public void onMarketPurchase(PurchasableVirtualItem pvi, string payload,
            Dictionary<string, string> extra)
    {
    }

    /// <summary>
    /// Called when a refund is completed successfully on Android.
    /// </summary>
    /// <param name="pvi">Purchased item</param>
    public void onMarketRefund(PurchasableVirtualItem pvi)
    {
    }

    /// <summary>
    /// This method and the other empty handlers below are subscribed, but the events they receive
    /// change nothing here.
    /// </summary>
    public void onItemPurchased(PurchasableVirtualItem pvi, string payload)
    {
    }

    public void onGoodEquipped(EquippableVG good)
    {
    }

    public void onGoodUnequipped(EquippableVG good)
    {
    }

    public void onGoodUpgrade(VirtualGood good,UpgradeVG currentUpgrade)
    {
    }

    public void onBillingSupported()
    {
    }

    public void onBillingNotSupported()
    {
    }

    public void onMarketPurchaseStarted(PurchasableVirtualItem pvi)
    {
    }

    public void onItemPurchaseStarted(PurchasableVirtualItem pvi)
    {
    }

    public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi)
    {
    }

    public void onUnexpectedErrorInStore(string message)
    {
    }

    /// <summary>
    /// Each change looks up the text by object name. If that object is absent from the current
    /// scene the new balance is not shown, so a text created later has to read the balance itself,
    /// as GemItem does. Gems and coins are checked separately, and any other currency is ignored.
    /// </summary>
    public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance,int amountAdded)
    {
        if (virtualCurrency.ItemId == "currency_gem")
        {
            GameObject textObject = GameObject.Find("Gem Text");

            if (textObject != null)
            {
                textObject.GetComponent<Text>().text = balance.ToString();
            }
        }

        if (virtualCurrency.ItemId == "currency_coin")
        {
            GameObject coinText = GameObject.Find("Coin Text");

            if (coinText != null)
            {
                coinText.GetComponent<Text>().text = balance.ToString();
            }
        }
    }

    public void onGoodBalanceChanged(VirtualGood good, int balance,int amountAdded)
    {
        // Only increases act. A zero or negative amountAdded, such as from using an item, changes
        // nothing.
        if (amountAdded > 0)
        {
            if (good.ItemId == "soomla_add_life")
            {
                // Adds one heart. The buttons are then found by object name, so objects named One
                // Energy Pack and Full Energy Pack must exist in the scene when this item is
                // granted.
                SaveLoad.adjustHeart(1);

                if (SaveLoad.hearts.isFull)
                {
                    GameObject.Find("One Energy Pack").GetComponent<UnityEngine.UI.Button>().interactable = false;
                }
                // Uses the same more-than-3-hearts rule as FullEnergyPack.Start.
                if (SaveLoad.hearts.heartsLeft > 3)
                {
                    GameObject.Find("Full Energy Pack").GetComponent<UnityEngine.UI.Button>().interactable = false;
                }
            }

            if (good.ItemId == "soomla_full_life")
            {
                // Adds 5 hearts and disables both energy buttons without checking the resulting
                // count. Objects with both names must be present.
                SaveLoad.adjustHeart(5);

                GameObject.Find("One Energy Pack").GetComponent<UnityEngine.UI.Button>().interactable = false;
                GameObject.Find("Full Energy Pack").GetComponent<UnityEngine.UI.Button>().interactable = false;
            }

            if (good.ItemId == "soomla_unlimited_energy_twohour_life")
            {
                // The two-hour, five-hour and one-day items pass 1, 2 and 5 to startInfinity. They
                // need no scene objects, unlike the heart items above.
                SaveLoad.hearts.startInfinity(1);
            }

            if (good.ItemId == "soomla_unlimited_energy_fivehour_life")
            {
                SaveLoad.hearts.startInfinity(2);
            }

            if (good.ItemId == "soomla_unlimited_energy_oneday_life")
            {
                SaveLoad.hearts.startInfinity(5);
            }
        }
    }

    public void onRestoreTransactionsStarted()
    {
    }

    public void onRestoreTransactionsFinished(bool success)
    {
    }

    public void onSoomlaStoreInitialized()
    {
    }

    public void onIabServiceStarted()
    {
    }

    public void onIabServiceStopped()
    {
    }
}
