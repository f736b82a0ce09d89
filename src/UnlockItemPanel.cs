/*
 * Fills an unlock announcement panel for the powerup key held in the static itemToUnlock. init
 * matches that key against the Powerups keys and sets the type text, localized name and icon, then
 * mutes the panel's audio when sound effects are off.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockItemPanel : MonoBehaviour {

	/// <summary>
	/// Static, so a value set before this panel exists is still seen by init.
	/// </summary>
	public static string itemToUnlock;
	public Text itemTypeText;
	public Text itemNameText;
	public Image itemIcon;
	public Sprite ringDragSprite;
	public Sprite ringRecoverySprite;
	public Sprite freezeSprite; 
	public Sprite stopBlackRingsSprite; 
	public Sprite stopPumpsSprite; 
	public Sprite removeBombSprite; 

	public bool init(){

		// Keys are compared by string value; any other value, including null or the magnetic rod
		// key, leaves text and icon unchanged.
		if (itemToUnlock == Powerups.DRAG_RINGS_POWERUP) {

			itemTypeText.text = LanguageManager.languageClass.getString("powerupUnlocked");
			itemNameText.text = LanguageManager.languageClass.getString("dragPowerup");
			itemIcon.sprite = ringDragSprite;
			


		}else if (itemToUnlock == Powerups.RING_RECOVERY_POWERUP) {
			
			itemTypeText.text = LanguageManager.languageClass.getString("powerupUnlocked");
			itemNameText.text = LanguageManager.languageClass.getString("recoveryPowerup");
			itemIcon.sprite = ringRecoverySprite;
			

		}else if (itemToUnlock == Powerups.FREEZE_RING_LIQUID_POWERUP) {
			
			itemTypeText.text = LanguageManager.languageClass.getString("powerupUnlocked");
			itemNameText.text = LanguageManager.languageClass.getString("freezePowerup");
			itemIcon.sprite = freezeSprite;
			
		}else if (itemToUnlock == Powerups.STOP_BLACK_RINGS) {
			
			itemTypeText.text = LanguageManager.languageClass.getString("powerupUnlocked");
			itemNameText.text = LanguageManager.languageClass.getString("stopBlackRingsPowerup");
			itemIcon.sprite = stopBlackRingsSprite;
			
		}else if (itemToUnlock == Powerups.STOP_PUMPS) {
			
			itemTypeText.text = LanguageManager.languageClass.getString("powerupUnlocked");
			itemNameText.text = LanguageManager.languageClass.getString("stopPumpsPowerup");
			itemIcon.sprite = stopPumpsSprite;
			
		}else if (itemToUnlock == Powerups.REMOVE_MINE) {
			
			itemTypeText.text = LanguageManager.languageClass.getString("powerupUnlocked");
			itemNameText.text = LanguageManager.languageClass.getString("removeMinePowerup");
			itemIcon.sprite = removeBombSprite;
			
		}

		// An SFXEnabled of 0, or an unset key, disables the AudioSource; any other value leaves it
		// as it is.
		if (PlayerPrefs.GetInt ("SFXEnabled") == 0) {
			GetComponent <AudioSource>().enabled = false;
		}


		// Returns true whatever the key matched.
		return true;
	}
}
