/*
 * Builds a horizontal strip of owned powerup buttons when the scene starts. Seven Soomla store
 * item IDs are checked in a fixed order, and each one with a positive balance gets a copy of its
 * prefab button. Each copy is made a child of this object, scaled to one and placed at a running x
 * offset. The offset then grows by the button's width, and the container is widened to match. The
 * guide text is hidden once any button is added; if none is owned, it is left as it was.
 */
using UnityEngine;
using UnityEngine.UI;

public class InitSelectionLayout : MonoBehaviour {

    public Button btn_ringDrag_powerup;
    public Button btn_ringRecovery_powerup;
    public Button btn_freeze_powerup;
	public Button btn_magneticRod_powerup;
	public Button btn_stopBlackRings_powerup;
	public Button btn_stopPumps_powerup;
	public Button btn_removeMine_powerup;

	public Text addGuideText;


	void Start () {
		// Left edge for the next button. It starts at the container origin, and only x ever
		// changes.
		Vector3 pos = new Vector3 (0,0,0);
		// A balance of zero or less means the item isn't owned, so no button is created.
		if (Soomla.Store.StoreInventory.GetItemBalance("soomla_speed_up_ring_recovery")>0) { 
			Button btn_ringRecovery = GameObject.Instantiate( btn_ringRecovery_powerup);
			// SetParent keeps the world transform by default, so the local scale and position are
			// set right after it.
			btn_ringRecovery.GetComponent<RectTransform>().SetParent(this.transform);
			btn_ringRecovery.GetComponent<RectTransform>().localScale = Vector3.one;
			btn_ringRecovery.GetComponent<RectTransform>().localPosition = pos;
			// Example: with buttons 100 wide, if ring recovery and freeze are the only items
			// owned, ring recovery sits at x=0 and freeze at x=100.
			pos.x += btn_ringRecovery.GetComponent<RectTransform>().rect.width;

			// Only the width changes; the height is carried over from the container's current
			// rect.
			Rect size = GetComponent<RectTransform>().rect;
			size.width = pos.x;
			// In the example above, the container ends up 200 wide after the freeze button is
			// added.
			GetComponent<RectTransform>().sizeDelta = new Vector2(size.width, size.height);
			addGuideText.gameObject.SetActive (false);
		}
		// The same steps repeat for each item, so a button's slot depends only on which earlier
		// items are owned.
		if (Soomla.Store.StoreInventory.GetItemBalance("soomla_drag_rings")>0) {
			Button ringDrag = GameObject.Instantiate(btn_ringDrag_powerup);
			ringDrag.GetComponent<RectTransform>().SetParent(this.transform);
			ringDrag.GetComponent<RectTransform>().localScale = Vector3.one;
			ringDrag.GetComponent<RectTransform>().localPosition = pos;
			pos.x += ringDrag.GetComponent<RectTransform>().rect.width;

			Rect size = GetComponent<RectTransform>().rect;
			size.width = pos.x;
			GetComponent<RectTransform>().sizeDelta = new Vector2(size.width, size.height);
			addGuideText.gameObject.SetActive (false);
		}
		if (Soomla.Store.StoreInventory.GetItemBalance("soomla_magnetic_rod")>0) {
			Button btn_magneticRod = GameObject.Instantiate( btn_magneticRod_powerup);
			btn_magneticRod.GetComponent<RectTransform>().SetParent(this.transform);
			btn_magneticRod.GetComponent<RectTransform>().localScale = Vector3.one;
			btn_magneticRod.GetComponent<RectTransform>().localPosition  = pos;
			pos.x += btn_magneticRod.GetComponent<RectTransform>().rect.width;

			Rect size = GetComponent<RectTransform>().rect;
			size.width = pos.x;
			GetComponent<RectTransform>().sizeDelta = new Vector2(size.width, size.height);
			addGuideText.gameObject.SetActive (false);
		}
		// Freeze comes fourth, after ring recovery, drag rings and the magnetic rod.
		if (Soomla.Store.StoreInventory.GetItemBalance("soomla_freeze")>0) {
			Button btn_freeze = GameObject.Instantiate( btn_freeze_powerup);
			btn_freeze.GetComponent<RectTransform>().SetParent(this.transform);
			btn_freeze.GetComponent<RectTransform>().localScale = Vector3.one;
			btn_freeze.GetComponent<RectTransform>().localPosition = pos;
			pos.x += btn_freeze.GetComponent<RectTransform>().rect.width;

			Rect size = GetComponent<RectTransform>().rect;
			size.width = pos.x;
			GetComponent<RectTransform>().sizeDelta = new Vector2(size.width, size.height);
			addGuideText.gameObject.SetActive (false);
		}
		if (Soomla.Store.StoreInventory.GetItemBalance("soomla_stop_black_rings")>0) {
			Button btn_stop_black_rings = GameObject.Instantiate( btn_stopBlackRings_powerup);
			btn_stop_black_rings.GetComponent<RectTransform>().SetParent(this.transform);
			btn_stop_black_rings.GetComponent<RectTransform>().localScale = Vector3.one;
			btn_stop_black_rings.GetComponent<RectTransform>().localPosition = pos;
			pos.x += btn_stop_black_rings.GetComponent<RectTransform>().rect.width;

			Rect size = GetComponent<RectTransform>().rect;
			size.width = pos.x;
			GetComponent<RectTransform>().sizeDelta = new Vector2(size.width, size.height);
			addGuideText.gameObject.SetActive (false);
		}
		if (Soomla.Store.StoreInventory.GetItemBalance("soomla_stop_pumps")>0) {
			Button btn_stop_pumps = GameObject.Instantiate( btn_stopPumps_powerup);
			btn_stop_pumps.GetComponent<RectTransform>().SetParent(this.transform);
			btn_stop_pumps.GetComponent<RectTransform>().localScale = Vector3.one;
			btn_stop_pumps.GetComponent<RectTransform>().localPosition = pos;
			pos.x += btn_stop_pumps.GetComponent<RectTransform>().rect.width;

			Rect size = GetComponent<RectTransform>().rect;
			size.width = pos.x;
			GetComponent<RectTransform>().sizeDelta = new Vector2(size.width, size.height);
			addGuideText.gameObject.SetActive (false);
		}
		// The mine remover is checked last, so when it is owned it is always the rightmost button.
		if (Soomla.Store.StoreInventory.GetItemBalance("soomla_remove_mine")>0) {
			Button btn_remove_mine = GameObject.Instantiate( btn_removeMine_powerup);
			btn_remove_mine.GetComponent<RectTransform>().SetParent(this.transform);
			btn_remove_mine.GetComponent<RectTransform>().localScale = Vector3.one;
			btn_remove_mine.GetComponent<RectTransform>().localPosition = pos;
			pos.x += btn_remove_mine.GetComponent<RectTransform>().rect.width;

			Rect size = GetComponent<RectTransform>().rect;
			size.width = pos.x;
			GetComponent<RectTransform>().sizeDelta = new Vector2(size.width, size.height);
			addGuideText.gameObject.SetActive (false);
		}
	}
}
