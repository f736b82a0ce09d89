/*
 * Recovery powerup button: with one available, spends it through the base class and store, mirrors
 * the balance to CloudVariables, adds RecoveryPowerup to GameManager and sets game speed 1.
 */
using UnityEngine;
using UnityEngine.UI;
using Trollpants.CloudOnce;
using Soomla.Store;

public class UseRecovery : UsePowerup {
	
	// Use this for initialization
	void Start () {
		powerupName = Powerups.RING_RECOVERY_POWERUP;
		initialize ();
	}

	new public void use(){
		if(availableItems > 0){
			base.use();
			StoreInventory.TakeItem("soomla_speed_up_ring_recovery",1);
			CloudVariables.recoveryCount = StoreInventory.GetItemBalance("soomla_speed_up_ring_recovery");
			gameManager.gameObject.AddComponent <RecoveryPowerup>();
			gameManager.setGameSpeed(1);
		}
	}

}
