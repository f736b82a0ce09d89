/*
 * Drag powerup button: with one available, spends it through the base class and store, mirrors the
 * balance to CloudVariables, adds DragRingPowerup and sets game speed 1.
 */
using UnityEngine;
using UnityEngine.UI;
using Trollpants.CloudOnce;
using Soomla.Store;
public class UseDrag : UsePowerup {

	// Use this for initialization
	void Start () {
		powerupName = Powerups.DRAG_RINGS_POWERUP;
		initialize ();
	}

	new public void use(){
		if(availableItems > 0){
			base.use();
			StoreInventory.TakeItem("soomla_drag_rings",1);
			CloudVariables.dragCount = StoreInventory.GetItemBalance("soomla_drag_rings");
			gameManager.gameObject.AddComponent <DragRingPowerup>();
			gameManager.setGameSpeed(1);
		}
	}
}
