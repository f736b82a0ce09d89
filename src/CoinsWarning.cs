/*
 * Offers to pay for an item with gems when coins run short. buyWithGem gives one of the item if
 * the gem balance covers gemsRequired, otherwise opens the gem warning, and closes itself either
 * way.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class CoinsWarning : MonoBehaviour {
	string itemID;
	int gemsRequired;
	public Text gemsText;
	public GameObject gemWarningPanel;

	public void show(string itemID, int gemsRequired){
		this.itemID = itemID;
		this.gemsRequired = gemsRequired;
		gemsText.text = gemsRequired.ToString ();
		gameObject.SetActive (true);
	}

	public void buyWithGem(){
		if(StoreInventory.GetItemBalance ("currency_gem")>= gemsRequired){
			StoreInventory.GiveItem (itemID,1);
			StoreInventory.TakeItem ("currency_gem", gemsRequired);
		}
		else{
			gemWarningPanel.SetActive(true);
		}
		gameObject.SetActive(false);
	}
}
