/*
 * Selector for the stop-pumps powerup; sets its key and store ID before initialize reads the
 * balance.
 */
using UnityEngine;
using UnityEngine.UI;
using Trollpants.CloudOnce;

public class SelectStopPumpsPowerup : SelectPowerupItem {

	// Use this for initialization
	void Start () {
		powerupItemName = Powerups.STOP_PUMPS;
		powerupStoreItemID = "soomla_stop_pumps";
		initialize ();
	}



}
