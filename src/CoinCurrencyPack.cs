/*
 * Shows the market price of one coin pack, chosen by packContent, and buys coin packs through the
 * Soomla store, logging failures instead of throwing. It also trades one gem for coins and saves
 * the game shortly afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class CoinCurrencyPack : MonoBehaviour {
	public Text priceText;
	/// <summary>
	/// Coin amount of the pack this price label belongs to; the default 5 matches no case in Start,
	/// so the label keeps its text unless the Inspector sets 5000, 15000, 35000, 70000 or 120000.
	/// </summary>
	public int packContent=5;
	
	void Start () {
		switch(packContent){
		case 5000:
			priceText.text = ((PurchaseWithMarket)RingManiaStoreAssets.SMALL_COINS_PACK.PurchaseType).MarketItem.MarketPriceAndCurrency;
			break;
		case 15000:
			priceText.text = ((PurchaseWithMarket)RingManiaStoreAssets.STACK_COINS_PACK.PurchaseType).MarketItem.MarketPriceAndCurrency;
			break;
		case 35000:
			priceText.text = ((PurchaseWithMarket)RingManiaStoreAssets.PILE_COINS_PACK.PurchaseType).MarketItem.MarketPriceAndCurrency;
			break;
		case 70000:
			priceText.text = ((PurchaseWithMarket)RingManiaStoreAssets.LARGE_PILE_COINS_PACK.PurchaseType).MarketItem.MarketPriceAndCurrency;
			break;
		case 120000:
			priceText.text = ((PurchaseWithMarket)RingManiaStoreAssets.MOUNTAIN_COINS_PACK.PurchaseType).MarketItem.MarketPriceAndCurrency;
			break;
		default:
		break;
		}
	}

	public void buySmallPack(bool isTest){
		buyCurrencyPack (RingManiaStoreAssets.SMALL_COINS_PACK.ItemId, isTest);
	}

	public void buyStackPack(bool isTest){
		buyCurrencyPack (RingManiaStoreAssets.STACK_COINS_PACK.ItemId, isTest);
	}

	public void buyPilePack(bool isTest){
		buyCurrencyPack (RingManiaStoreAssets.PILE_COINS_PACK.ItemId, isTest);
	}

	public void buyLargePilePack(bool isTest){
		buyCurrencyPack (RingManiaStoreAssets.LARGE_PILE_COINS_PACK.ItemId, isTest);
	}

	public void buyMountainPack(bool isTest){
		buyCurrencyPack (RingManiaStoreAssets.MOUNTAIN_COINS_PACK.ItemId, isTest);
	}

	void buyCurrencyPack(string itemID, bool isTest){
		try{
			StoreInventory.BuyItem(itemID);
		}
		catch(System.Exception e){
			Debug.Log("Soomla/Unity" + e.Message);
		}
	}

	public void buy1000coisWithGem(){
		// Needs at least 1 gem; one gem is taken and RingManiaStoreAssets.coinRate coins are
		// given.
		if (StoreInventory.GetItemBalance ("currency_gem") >=1) {
			StoreInventory.TakeItem ("currency_gem", 1);
			StoreInventory.GiveItem ("currency_coin", RingManiaStoreAssets.coinRate);
			if(PlayerPrefs.GetInt("SFXEnabled")!=0){
				GameObject.Find("BuyCoinSound").GetComponent <AudioSource>().Play ();
			}
			// Restarting the timer means a burst of trades saves only once: taps at 0 s and 1.5 s
			// cancel the first save and leave a single save at 3.5 s.
			CancelInvoke("saveGame");
			Invoke ("saveGame", 2.0f);
		}
		else{
			print ("***eX/ You don't have enough funds.");
		}

	}

	void saveGame(){
		SaveLoad.binarySave ();
	}

	void buyCurrencyPack(string itemID){
		try{
			StoreInventory.BuyItem(itemID);
		}
		catch(System.Exception e){
			Debug.Log("Soomla/Unity" + e.Message);
		}
	}
}
