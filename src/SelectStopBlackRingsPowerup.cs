/*
 * Selector for the stop-black-rings powerup; sets its key and store ID before initialize reads the
 * balance.
 */
using UnityEngine;
using UnityEngine.UI;
using Trollpants.CloudOnce;

public class SelectStopBlackRingsPowerup : SelectPowerupItem {

	// Use this for initialization
	void Start () {
		powerupItemName = Powerups.STOP_BLACK_RINGS;
		powerupStoreItemID = "soomla_stop_black_rings";
		initialize ();
	}
	

}
