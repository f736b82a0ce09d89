/*
 * Selector for the ring recovery powerup; sets its key and store ID before initialize reads the
 * balance.
 */
using UnityEngine;
using UnityEngine.UI;
using Trollpants.CloudOnce;

public class SelectRecoveryPowerup : SelectPowerupItem {
	
	// Use this for initialization
	void Start () {
		powerupItemName = Powerups.RING_RECOVERY_POWERUP;
		powerupStoreItemID = "soomla_speed_up_ring_recovery";
		initialize ();
	}
}
