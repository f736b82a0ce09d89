/*
 * Shows the market price of a gem pack, the starter pack or the no-ads item, chosen by
 * packContent, and buys them through the Soomla store with failures only logged. Other methods
 * take a gem in debug builds, grant the starter pack contents by hand, and show the starter pack
 * result on the map.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class GemCurrencyPack : MonoBehaviour {

	public Text priceText;
	/// <summary>
	/// 0 selects the no-ads item, 1 the starter pack, and 5, 12, 30, 60 or 100 a gem pack; any
	/// other value leaves the label unchanged.
	/// </summary>
	public int packContent=5;
	
	void Start () {
		switch(packContent){
		case 0:
			priceText.text =((PurchaseWithMarket)RingManiaStoreAssets.NO_ADS_LTVG.PurchaseType).MarketItem.MarketPriceAndCurrency;
			break;
		case 1:
			priceText.text =((PurchaseWithMarket)RingManiaStoreAssets.STARTER_PACK.PurchaseType).MarketItem.MarketPriceAndCurrency;
			break;
		case 5:
			priceText.text = ((PurchaseWithMarket)RingManiaStoreAssets.FIVE_GEM_PACK.PurchaseType).MarketItem.MarketPriceAndCurrency;
			break;
		case 12:
			priceText.text = ((PurchaseWithMarket)RingManiaStoreAssets.TWELVE_GEM_PACK.PurchaseType).MarketItem.MarketPriceAndCurrency;
			break;
		case 30:
			priceText.text = ((PurchaseWithMarket)RingManiaStoreAssets.THIRTY_GEM_PACK.PurchaseType).MarketItem.MarketPriceAndCurrency;
			break;
		case 60:
			priceText.text = ((PurchaseWithMarket)RingManiaStoreAssets.SIXTY_GEM_PACK.PurchaseType).MarketItem.MarketPriceAndCurrency;
			break;
		case 100:
			priceText.text = ((PurchaseWithMarket)RingManiaStoreAssets.HUNDRED_GEM_PACK.PurchaseType).MarketItem.MarketPriceAndCurrency;
			break;
		default:
			break;
		}
	}

	public void buyStarterPack(){
		buyCurrencyPack (RingManiaStoreAssets.STARTER_PACK.ItemId, false);
	}

	public void buy5gems(bool isTest){
		buyCurrencyPack (RingManiaStoreAssets.FIVE_GEM_PACK.ItemId, isTest);
		if(isTest){
			print ("analytic sent.");
		}
	}
	
	public void buy12gems(bool isTest){
		buyCurrencyPack (RingManiaStoreAssets.TWELVE_GEM_PACK.ItemId, isTest);
	}
	
	public void buy30gems(bool isTest){
		buyCurrencyPack (RingManiaStoreAssets.THIRTY_GEM_PACK.ItemId, isTest);
	}
	
	public void buy60gems(bool isTest){
		buyCurrencyPack (RingManiaStoreAssets.SIXTY_GEM_PACK.ItemId, isTest);
	}
	
	public void buy100gems(bool isTest){
		buyCurrencyPack (RingManiaStoreAssets.HUNDRED_GEM_PACK.ItemId, isTest);
	}

	public void buyNoAds(){
		buyCurrencyPack (RingManiaStoreAssets.NO_ADS_LTVG.ItemId, false);
	}

	void buyCurrencyPack(string itemID, bool isTest){
		try{
			StoreInventory.BuyItem(itemID);
		}
		catch(System.Exception e){
			Debug.Log("Soomla/Unity" + e.Message);
		}
	}

	public void takeGem(){
		// Outside a debug build the balance is left as it is and only a warning is logged.
		if(VersionCheck.isDebugBuild){
			StoreInventory.TakeItem ("currency_gem", 1);
		}
		else{
			Debug.LogWarning ("Only available in debug build.");
		}
	}

	/// <summary>
	/// Gives the starter pack contents directly, 5000 coins and 65 gems, without a store purchase,
	/// then lets MapManager handle the energy part.
	/// </summary>
	public void testStarterPack(){
		StoreInventory.GiveItem("currency_coin", 5000);
		StoreInventory.GiveItem("currency_gem",65);
		MapManager mapManager = GameObject.Find("MapManager").GetComponent <MapManager> ();
		mapManager.processInfinityFromStarterPack();
	}

	/// <summary>
	/// Besides the energy handling, this hides the starter pack panel through its "hide" animation
	/// trigger and opens the success panel.
	/// </summary>
	void postProcessStarterPack(){
		//processing which energy got bought for user
		MapManager mapManager = GameObject.Find ("MapManager").GetComponent <MapManager> ();
		mapManager.processInfinityFromStarterPack ();
		mapManager.starterPackPanel.GetComponent <Animator> ().SetTrigger ("hide");
		mapManager.starterPackSuccessPanel.SetActive (true);
	}
	
}
