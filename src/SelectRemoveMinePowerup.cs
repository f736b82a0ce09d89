/*
 * Selector for the remove-mine powerup; sets its key and store ID before initialize reads the
 * balance.
 */
using UnityEngine;
using UnityEngine.UI;
using Trollpants.CloudOnce;

public class SelectRemoveMinePowerup : SelectPowerupItem {

	// Use this for initialization
	void Start () {
		powerupItemName = Powerups.REMOVE_MINE;
		powerupStoreItemID = "soomla_remove_mine";
		initialize ();

	}

}
