/*
 * Base for in-game powerup buttons: initialize reads the available count from PlayerPrefs under
 * powerupName, and use spends one, saves the new count, opens the powerup panel through
 * GameManager and disables the ShowPowerupButton.
 */
using UnityEngine;
using UnityEngine.UI;
using Trollpants.CloudOnce;

public class UsePowerup : MonoBehaviour {
	protected int availableItems;
	public Text availableText;
	protected string powerupName;
	protected GameManager gameManager;
		
	protected void initialize(){
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		availableItems = PlayerPrefs.GetInt (powerupName);
		print (powerupName);
		print ("item count: "+availableItems);
		availableText.text = availableItems.ToString ();
	}

	/// <summary>
	/// Subclasses hide this with new and check the count first; it has no check of its own, so
	/// callers must ensure availableItems is above 0.
	/// </summary>
	public void use(){
		availableText.text = (--availableItems).ToString ();
		PlayerPrefs.SetInt (powerupName, availableItems);

		gameManager.showPowerupPanel ();
		GameObject.Find ("ShowPowerupButton").GetComponent<Button>().interactable = false;
	}
}
