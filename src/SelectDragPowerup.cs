/*
 * Configures SelectPowerupItem for the drag-rings powerup with its name and store ID, then
 * initializes it.
 */
using UnityEngine;
using Soomla.Store;
using Soomla;
using UnityEngine.UI;

public class SelectDragPowerup : SelectPowerupItem {


	// Use this for initialization
	void Start () {



		powerupItemName = Powerups.DRAG_RINGS_POWERUP;
		powerupStoreItemID = "soomla_drag_rings";
		initialize ();
	}
	
}
