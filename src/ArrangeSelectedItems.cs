/*
 * Lays out the selected powerup buttons in a row and saves the amount chosen for each to
 * PlayerPrefs. addPowerup and removePowerup change the list, re-run the layout and show or hide
 * the guide text. adjustRemainedPowerups updates the counter label and saves every listed item.
 * Start first sets all seven stored powerup keys to zero through resetInventory.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ArrangeSelectedItems : MonoBehaviour {

	/// <summary>
	/// Holds Button objects in the order they were selected; that order sets each button's x
	/// position.
	/// </summary>
	ArrayList powerupList = new ArrayList ();
	string remainedSlotsString;
	public Text remainedText;
	public Text selectGuideText;

	public int slotsRemaied = 3;
	public int powerupsRemained = 5;

	// Use this for initialization
	void Start () {
		// Cached so the label can be rebuilt later as this prefix followed by the count.
		remainedSlotsString = LanguageManager.languageClass.getString("remainedSlots");
		remainedText.text =remainedSlotsString+powerupsRemained.ToString();
		resetInventory ();


	}
	
	public void addPowerup (Button powerupButton) {
		powerupList.Add (powerupButton);
		arrangePowerupSelection ();
		selectGuideText.gameObject.SetActive (false);
	}

	public void removePowerup (Button powerupButton){
		// Re-running the layout after a removal moves the later buttons left to close the gap.
		powerupList.Remove (powerupButton);
		arrangePowerupSelection ();

		if (powerupList.Count == 0) {
			selectGuideText.gameObject.SetActive (true);
		}
	}

	public void adjustRemainedSlots(int adj){
		// Changes only the field: no label update and no save.
		slotsRemaied = slotsRemaied + adj;
	}

	public void adjustRemainedPowerups(int adj){
		powerupsRemained = powerupsRemained + adj;
		remainedText.text = remainedSlotsString+ powerupsRemained.ToString();
		saveInventory ();
	}
	void arrangePowerupSelection(){
		for (int i=0; i< powerupList.Count; i++) {
			RectTransform rect = ((Button)powerupList [i]).GetComponent<RectTransform>();
			Vector3 pos=rect.localPosition;
			// Example: with buttons 80 wide, the third one (i=2) goes to x=160; y and z stay as
			// they were.
			pos.x =  i* rect.rect.width;
			rect.localPosition = pos;
		}

	}

	public void saveInventory(){
		for(int i =0; i<powerupList.Count;i++){
			// Each item's powerupName is the PlayerPrefs key and its added amount is the value.
			string name = ((Button)powerupList[i]).gameObject.GetComponent<SelectedPowerupItem>().powerupName;
			int amount = ((Button)powerupList[i]).gameObject.GetComponent<SelectedPowerupItem>().getAddedAmount();
			PlayerPrefs.SetInt (name, amount);

		}
		print("save inventory");
	}

	public static void resetInventory(){
		PlayerPrefs.SetInt (Powerups.DRAG_RINGS_POWERUP, 0);
		PlayerPrefs.SetInt (Powerups.RING_RECOVERY_POWERUP, 0);
		PlayerPrefs.SetInt (Powerups.MAGNETIC_ROD_POWERUP, 0);
		PlayerPrefs.SetInt (Powerups.FREEZE_RING_LIQUID_POWERUP, 0);
		PlayerPrefs.SetInt (Powerups.STOP_BLACK_RINGS, 0);
		PlayerPrefs.SetInt (Powerups.STOP_PUMPS, 0);
		PlayerPrefs.SetInt (Powerups.REMOVE_MINE, 0);
		print ("reset inventory");
	}
}
