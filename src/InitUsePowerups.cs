/*
 * Builds the in-game powerup bar from saved inventory counts. Start checks seven PlayerPrefs
 * counts in a fixed order and, for each above zero, instantiates that powerup's button into the
 * next free container slot; when none is owned it disables the Button on this object. isAvailable
 * answers the same question without creating anything, and resetInventory zeroes all seven counts.
 */
using UnityEngine;
using UnityEngine.UI;

public class InitUsePowerups : MonoBehaviour {


	public Button dragPowerupPrefab;
	public Button recoveryPowerupPrefab;
	public Button magnetPowerupPrefab;
	public Button freezePowerupPrefab;
	public Button stopBlackRingsPowerupPrefab;
	public Button stopPumpsPowerupPrefab;
	public Button removeMinePowerupPrefab;

	/// <summary>
	/// Filled from index 0 without gaps, so it needs at least as many slots as owned powerup kinds,
	/// up to seven, or indexing runs past its end.
	/// </summary>
	public Transform[] powerupContainers;

	public bool showStatus;

	

	void Start () {

		// Next free slot; for example owning only magnet and stop pumps puts magnet in slot 0 and
		// stop pumps in slot 1.
		int i = 0;
		print ("adding powerups...");

		if (PlayerPrefs.GetInt(Powerups.DRAG_RINGS_POWERUP) > 0) {

			Button btn = Instantiate(dragPowerupPrefab);

			btn.GetComponent<RectTransform>().SetParent(powerupContainers[i++]);
			// Scale and position are reset after parenting so the button sits at the slot's origin
			// at unit scale regardless of where it was instantiated.
			btn.GetComponent<RectTransform>().localScale = Vector3.one;
			btn.GetComponent<RectTransform>().localPosition = Vector3.zero;

				}

		if (PlayerPrefs.GetInt(Powerups.RING_RECOVERY_POWERUP) > 0) {
			
			Button btn = Instantiate(recoveryPowerupPrefab);
			
			btn.GetComponent<RectTransform>().SetParent(powerupContainers[i++]);
			btn.GetComponent<RectTransform>().localScale = Vector3.one;
			btn.GetComponent<RectTransform>().localPosition = Vector3.zero;
			
		}

		if (PlayerPrefs.GetInt(Powerups.MAGNETIC_ROD_POWERUP) > 0) {
			
			Button btn = Instantiate(magnetPowerupPrefab);
			
			btn.GetComponent<RectTransform>().SetParent(powerupContainers[i++]);
			btn.GetComponent<RectTransform>().localScale = Vector3.one;
			btn.GetComponent<RectTransform>().localPosition = Vector3.zero;
			
		}

		if (PlayerPrefs.GetInt(Powerups.FREEZE_RING_LIQUID_POWERUP) > 0) {
			
			Button btn = Instantiate(freezePowerupPrefab);
			
			btn.GetComponent<RectTransform>().SetParent(powerupContainers[i++]);
			btn.GetComponent<RectTransform>().localScale = Vector3.one;
			btn.GetComponent<RectTransform>().localPosition = Vector3.zero;
			
		}

		if (PlayerPrefs.GetInt(Powerups.STOP_BLACK_RINGS) > 0) {
			
			Button btn = Instantiate(stopBlackRingsPowerupPrefab);
			
			btn.GetComponent<RectTransform>().SetParent(powerupContainers[i++]);
			btn.GetComponent<RectTransform>().localScale = Vector3.one;
			btn.GetComponent<RectTransform>().localPosition = Vector3.zero;
			

		}

		if (PlayerPrefs.GetInt(Powerups.STOP_PUMPS) > 0) {
			
			Button btn = Instantiate(stopPumpsPowerupPrefab);
			
			btn.GetComponent<RectTransform>().SetParent(powerupContainers[i++]);
			btn.GetComponent<RectTransform>().localScale = Vector3.one;
			btn.GetComponent<RectTransform>().localPosition = Vector3.zero;
			
		}

		
		if (PlayerPrefs.GetInt(Powerups.REMOVE_MINE) > 0) {
			
			Button btn = Instantiate(removeMinePowerupPrefab);
			
			btn.GetComponent<RectTransform>().SetParent(powerupContainers[i++]);
			btn.GetComponent<RectTransform>().localScale = Vector3.one;
			btn.GetComponent<RectTransform>().localPosition = Vector3.zero;
		}

		// i counts buttons placed, so zero means nothing is owned and the bar's own button is made
		// non-interactable.
		if (i == 0) {

			GetComponent<Button> ().interactable = false;	
				}

	
		


	
	}

	/// <summary>
	/// Same seven keys as Start; an unset key reads as 0, so that powerup counts as not owned.
	/// </summary>
	public bool isAvailable(){
	
		return PlayerPrefs.GetInt (Powerups.DRAG_RINGS_POWERUP) > 0
				|| PlayerPrefs.GetInt (Powerups.RING_RECOVERY_POWERUP) > 0
				|| PlayerPrefs.GetInt (Powerups.MAGNETIC_ROD_POWERUP) > 0
				|| PlayerPrefs.GetInt (Powerups.FREEZE_RING_LIQUID_POWERUP) > 0
				|| PlayerPrefs.GetInt (Powerups.STOP_BLACK_RINGS) > 0
				|| PlayerPrefs.GetInt (Powerups.STOP_PUMPS) > 0
				|| PlayerPrefs.GetInt (Powerups.REMOVE_MINE) > 0;

	}

	public void toggleShowStatus(){
		showStatus = !showStatus;

	}

	/// <summary>
	/// Zeroes the counts only; buttons already built by Start stay in place.
	/// </summary>
	public static void resetInventory ()
	{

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
