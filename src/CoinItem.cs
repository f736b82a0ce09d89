/*
 * Writes the coin balance into this object's Text at start and on request; if reading it throws a
 * null reference, the store warning is shown when assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using System;

public class CoinItem : MonoBehaviour {
	public GameObject storeWarning;

	// Use this for initialization
	void Start () {
		updateBalance ();
	}

	public void updateBalance(){
		try{
			GetComponent<Text>().text = StoreInventory.GetItemBalance ("currency_coin").ToString ();
		}
		catch(NullReferenceException){
			if(storeWarning!=null){
				storeWarning.SetActive(true);
			}
		}
	}
}
