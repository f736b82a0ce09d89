/*
 * Remove-mine powerup button. It spends one through the base class, then, only if GameManager has
 * a TouchEyes component, takes a store item, mirrors the balance, sets removeMine and turns on aim
 * for each object tagged "mine"; otherwise it only refreshes the powerup buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using Trollpants.CloudOnce;
using Soomla.Store;

public class UseRemoveMine : UsePowerup {
	
	// Use this for initialization
	void Start () {
		powerupName = Powerups.REMOVE_MINE;
		initialize ();
	}

	new public void use(){
		if(availableItems > 0){
			base.use();
			TouchEyes eyes = gameManager.GetComponent <TouchEyes> ();

			if(eyes != null){
				StoreInventory.TakeItem("soomla_remove_mine",1);
				CloudVariables.removeBombsCount = StoreInventory.GetItemBalance("soomla_remove_mine");
				gameManager.GetComponent <TouchEyes> ().removeMine = true;
				gameManager.setGameSpeed(1);
				GameObject[] bombs = GameObject.FindGameObjectsWithTag("mine");
				foreach(GameObject bomb in bombs){
					bomb.GetComponent <Bomb>().turnOnAim();
				}
			}else{
				gameManager.setPowerupButtonStatus ();
			}
		}
	}
}
