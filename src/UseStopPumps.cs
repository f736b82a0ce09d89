/*
 * Stop-pumps button: with one available, spends it through the base class and store, mirrors the
 * balance to CloudVariables, adds StopPumpsPowerup and sets game speed 1.
 */
using UnityEngine;
using UnityEngine.UI;
using Trollpants.CloudOnce;
using Soomla.Store;

public class UseStopPumps : UsePowerup {
	
	// Use this for initialization
	void Start () {
		powerupName = Powerups.STOP_PUMPS;
		initialize ();
	}
	
	new public void use(){
		if(availableItems > 0){
			base.use();
			StoreInventory.TakeItem("soomla_stop_pumps",1);
			CloudVariables.stopPumpsCount = StoreInventory.GetItemBalance("soomla_stop_pumps");
			gameManager.gameObject.AddComponent <StopPumpsPowerup>();
			gameManager.setGameSpeed(1);
		}

	}
	
}
