/*
 * Stop-black-rings button: with one available, spends it through the base class and store, mirrors
 * the balance to CloudVariables, adds StopBlackRingsPowerup to GameManager and sets game speed 1.
 */
using UnityEngine;
using UnityEngine.UI;
using Trollpants.CloudOnce;
using Soomla.Store;

public class UseStopBlackRings : UsePowerup {
	
	// Use this for initialization
	void Start () {
		powerupName = Powerups.STOP_BLACK_RINGS;
		initialize ();
	}

	new public void use(){
		if(availableItems > 0){
			base.use();
			StoreInventory.TakeItem("soomla_stop_black_rings",1);
			CloudVariables.stopBlackCount = StoreInventory.GetItemBalance("soomla_stop_black_rings");
			gameManager.gameObject.AddComponent <StopBlackRingsPowerup>();
			gameManager.setGameSpeed(1);
		}
	}

}
