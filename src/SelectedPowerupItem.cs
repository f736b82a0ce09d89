/*
 * Counts how many of one powerup have been added and shows that count. removeItem notifies the
 * linked add button and destroys this item at zero. setAddButton must run before removeItem, and
 * it copies the powerup name used as the save key.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedPowerupItem : MonoBehaviour {

	Button addButton;
	public Text addedAmountText;
	public string powerupName;
	int addedAmount = 0;

	public void addItem(){
		// Pre-increment, so the first add shows 1.
		this.addedAmountText.text =""+ ++addedAmount;

	}

	public void removeItem(){
		this.addedAmountText.text =""+ --addedAmount;
		addButton.GetComponent<SelectPowerupItem>().removePowerupItem();

		if (addedAmount == 0) {
			Destroy (this.gameObject);
		}
	}

	public void setAddButton(Button addButton){
		this.addButton = addButton;
		this.powerupName = addButton.GetComponent<SelectPowerupItem>().PowerupItemName;
	}

	public int getAddedAmount(){
		return addedAmount;
	}





}
