/*
 * Freeze powerup button: with one available, spends it through the base class and store, mirrors
 * the balance to CloudVariables, adds FreezePowerup and sets game speed 1.
 */
using UnityEngine;
using UnityEngine.UI;
using Trollpants.CloudOnce;
using Soomla.Store;

public class UseFreeze : UsePowerup {
	
	// Use this for initialization
	void Start () {
		powerupName = Powerups.FREEZE_RING_LIQUID_POWERUP;
		initialize ();
	}

	new public void use(){
		if(availableItems > 0){
			base.use();
			StoreInventory.TakeItem("soomla_freeze",1);
			CloudVariables.freezeCount = StoreInventory.GetItemBalance("soomla_freeze");
			gameManager.gameObject.AddComponent <FreezePowerup>();
			gameManager.setGameSpeed(1);

		}
	}

}
