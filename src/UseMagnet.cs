/*
 * Magnet powerup button: with one available, spends it through the base class and store, adds
 * MagnetPowerup to GameManager and sets game speed 1.
 */
using UnityEngine;
using UnityEngine.UI;
using Trollpants.CloudOnce;
using Soomla.Store;

public class UseMagnet : UsePowerup {
	
	// Use this for initialization
	void Start () {
		powerupName = Powerups.MAGNETIC_ROD_POWERUP;
		initialize ();
	}

	new public void use(){
		if(availableItems > 0){
			base.use();
			StoreInventory.TakeItem("soomla_magnetic_rod",1);
			gameManager.gameObject.AddComponent <MagnetPowerup>();
			gameManager.setGameSpeed(1);
		}
	}

}
