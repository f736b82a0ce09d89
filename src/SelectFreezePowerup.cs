/*
 * Selector for the freeze powerup; sets its key and store ID before initialize reads the balance.
 */
using UnityEngine;
using UnityEngine.UI;
using Trollpants.CloudOnce;

public class SelectFreezePowerup : SelectPowerupItem {

	// Use this for initialization
	void Start () {
		powerupItemName = Powerups.FREEZE_RING_LIQUID_POWERUP;
		powerupStoreItemID = "soomla_freeze";
		initialize ();

	}

}
