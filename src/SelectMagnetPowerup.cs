/*
 * Selector for the magnet powerup; sets its key and store ID before initialize reads the balance.
 */
using UnityEngine;
using UnityEngine.UI;
using Trollpants.CloudOnce;

public class SelectMagnetPowerup : SelectPowerupItem {

	// Use this for initialization
	void Start () {
		powerupItemName = Powerups.MAGNETIC_ROD_POWERUP;
		powerupStoreItemID = "soomla_magnetic_rod";
		initialize ();
	}

}
