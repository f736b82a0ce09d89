/*
 * Shows the gem currency balance from StoreInventory in this object's Text, at start and whenever
 * updateBalance is called.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using System;

public class GemItem : MonoBehaviour
{
	public GameObject storeWarning;
	
	// Use this for initialization
	void Start ()
    {
        updateBalance();
        
	}

    public void updateBalance()
    {
        try
        {
            GetComponent<Text>().text = StoreInventory.GetItemBalance("currency_gem").ToString();
        }
        catch (NullReferenceException)
        {
            if( storeWarning != null )
            {
                storeWarning.SetActive(true);
            }
        }
    }
}
