using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

/// <summary>
/// While it lasts, the player picks up an uncollected ring with the pointer and moves it. The ring
/// is let go on release, or when it enters a target and sets cancelDrag.
/// </summary>
public class DragRingPowerup : MonoBehaviour {

	public static int duration = 10;
	// World units between the pointer and a ring's centre that still pick the ring up.
	private const float pickRadius = 1f;

	private GameManager gameManager;
	private Ring ring;

	void Start () {
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		Analytics.CustomEvent ("usedPowerup", new Dictionary<string, object>
			{
				{ "powerupName", "drag" }
			});
		Invoke ("remove", duration);
	}

	void Update () {
		if (ring == null && Input.GetMouseButtonDown (0)) {
			pickRing ();
		}
		if (ring != null) {
			if (Input.GetMouseButtonUp (0) || ring.cancelDrag) {
				release ();
			} else {
				Vector3 position = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				position.z = ring.transform.position.z;
				ring.transform.position = position;
			}
		}
	}

	/// <summary>
	/// Takes the uncollected ring nearest to the pointer, within pickRadius.
	/// </summary>
	private void pickRing () {
		Vector3 point = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		float nearest = pickRadius;
		for (int i = 0; i < gameManager.rings.Count; i++) {
			Ring r = gameManager.rings [i];
			point.z = r.transform.position.z;
			float distance = Vector3.Distance (point, r.transform.position);
			if (!r.IsCollected && distance <= nearest) {
				nearest = distance;
				ring = r;
			}
		}
		if (ring != null) {
			ring.isDrag = true;
			ring.GetComponent<Rigidbody> ().useGravity = false;
		}
	}

	private void release () {
		ring.isDrag = false;
		ring.cancelDrag = false;
		ring.GetComponent<Rigidbody> ().useGravity = true;
		ring = null;
	}

	void remove () {
		if (ring != null) {
			release ();
		}
		Destroy (gameManager.GetComponent<DragRingPowerup> ());
		gameManager.setPowerupButtonStatus ();
	}
}
