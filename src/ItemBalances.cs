/*
 * Writes "You Have: N" into this object's Text, where N is the StoreInventory balance of the
 * single item chosen by powerupName. It does so at start and whenever refreshBalance is called.
 */
using UnityEngine;
using Soomla.Store;



public class ItemBalances : MonoBehaviour
{
    public string powerupName;
    private UnityEngine.UI.Text balanceText;

    void Start()
    {
        refreshBalance();
    }

    public void refreshBalance()
    {
        int balance = 0;
        // Matching is exact and case-sensitive. An unlisted name leaves balance at 0, so "freeze"
        // shows "You Have: 0". The five-pack item ids are never read here.
        switch( powerupName )
        {
            case "Ring Drag":
                balance = StoreInventory.GetItemBalance("soomla_drag_rings");
                break;
            case "Recovery":
                balance = StoreInventory.GetItemBalance("soomla_speed_up_ring_recovery");
                break;
            case "Magnetic Rod":
                balance = StoreInventory.GetItemBalance("soomla_magnetic_rod");
                break;
            case "Freeze":
                balance = StoreInventory.GetItemBalance("soomla_freeze");
                break;
            case "StopBlackRings":
                balance = StoreInventory.GetItemBalance("soomla_stop_black_rings");
                break;
            case "StopPumps":
                balance = StoreInventory.GetItemBalance("soomla_stop_pumps");
                break;
        }
        // The Text is fetched with GetComponent on every refresh, so this object must carry a UI
        // Text.
        GetComponent<UnityEngine.UI.Text>().text = "You Have: " + balance;
        
    }
}
