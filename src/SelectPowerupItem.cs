/*
 * Pre-game picker for one powerup type: it shows the owned count from the store, and each press
 * moves one item into the shared "Selected Items" panel, whose ArrangeSelectedItems limits total
 * powerups and slots. The picked count is written to PlayerPrefs under powerupItemName, the key
 * UsePowerup reads as its available count in play. Subclasses set the name and store ID in Start,
 * then call initialize.
 */
using UnityEngine;
using UnityEngine.UI;
using Trollpants.CloudOnce;
using Soomla.Store;

public class SelectPowerupItem : MonoBehaviour {

	protected string powerupItemName;
	public AudioClip addPowerupSound;
	public AudioClip removePowerupSound;

	protected string powerupStoreItemID;
	public int availableCount;
	public Text availableItemsText;
	/// <summary>
	/// Items of this type picked so far; 0 means this type has no slot button in the selected
	/// panel.
	/// </summary>
	private int selectedCount=0;
	private Transform selectedItemsPanel;
	private ArrangeSelectedItems selectionManager;
	public Button selectedItemPrefab;
	private Button selectedPowerupButton;
	public Image plusSign;


	public string PowerupItemName{
		get{ return powerupItemName;}
	}

	public string PowerupStoreItemID{
		get{ return powerupStoreItemID;}
	}

	void Start () {

	}

	protected void initialize(){
		availableCount = StoreInventory.GetItemBalance (powerupStoreItemID);
		availableItemsText.text = availableCount.ToString ();
		selectedItemsPanel = GameObject.Find ("Selected Items").transform;
		selectionManager = selectedItemsPanel.GetComponent <ArrangeSelectedItems> ();
	}

	public void addPowerup(){
		// Nothing happens once the total powerup limit is reached. The first pick also needs a
		// free slot and creates the slot button before counting; later picks need only stock.
		if (selectionManager.powerupsRemained > 0) {
			if (selectedCount == 0) {
				if (selectionManager.slotsRemaied > 0) {
					insertPowerupButton ();
					addPowerupItem ();
				}
			} else {
				if(availableCount > 0){
					addPowerupItem();
				}
			}
			
			// With none left to pick, the button is disabled and the plus sign hidden;
			// removePowerupItem turns both back on.
			if(availableCount == 0){
				GetComponent<Button>().interactable = false ;
				if(plusSign != null){
					plusSign.gameObject.SetActive (false);
				}
			}

		}
	}
	
	void insertPowerupButton(){
		// The prefab button is parented to the selected panel at unit scale and zero position,
		// told which add button created it, and takes one slot.
		selectedPowerupButton = Instantiate (selectedItemPrefab);
		selectedPowerupButton.GetComponent <RectTransform> ().SetParent (selectedItemsPanel);
		selectedPowerupButton.GetComponent <RectTransform> ().localScale = Vector3.one;
		selectedPowerupButton.GetComponent <RectTransform> ().localPosition = Vector3.zero;
		selectedPowerupButton.GetComponent<SelectedPowerupItem>().setAddButton(GetComponent<Button>());
		selectionManager.addPowerup(selectedPowerupButton);
		selectionManager.adjustRemainedSlots(-1);
	}

	void addPowerupItem(){
		availableItemsText.text = (--availableCount).ToString ();
		selectedCount++;
		selectedPowerupButton.GetComponent<SelectedPowerupItem>().addItem();
		selectionManager.adjustRemainedPowerups (-1);
		// Overwrites rather than adds, so the key holds the current selection count, e.g. 3 after
		// three picks.
		PlayerPrefs.SetInt (powerupItemName, selectedCount);
		if(PlayerPrefs.GetInt ("SFXEnabled")==1){
		GameObject.Find("SoundManager").GetComponent<AudioSource>().PlayOneShot(addPowerupSound);
		}
		print ("added "+ powerupItemName +": " + PlayerPrefs.GetInt (powerupItemName));
	}

	public void removePowerupItem(){
		selectedCount--;
		availableItemsText.text = (++availableCount).ToString ();
		selectionManager.adjustRemainedPowerups (1);

		// The slot is released only when the last picked item of this type is removed.
		if (selectedCount == 0) {
			selectionManager.removePowerup(selectedPowerupButton);
			selectionManager.adjustRemainedSlots(1);
		}
		if(PlayerPrefs.GetInt ("SFXEnabled")==1){
		GameObject.Find("SoundManager").GetComponent<AudioSource>().PlayOneShot(removePowerupSound);
		}
		GetComponent<Button>().interactable = true ;
		if(plusSign != null){
			plusSign.gameObject.SetActive (true);
		}
	}
}
