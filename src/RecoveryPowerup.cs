/*
 * Speeds up ring recovery for a fixed time: added to the GameManager object, it lowers
 * GameManager.RingRecoveryTime at start, reports the use to Analytics, and after duration seconds
 * restores 1 and removes itself.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class RecoveryPowerup : MonoBehaviour {
		private GameObject gameManager;
	private float[] times = new float[3]{0.66f, 0.5f, 0.33f};
	private int powerupLevel = 1;
	public static int duration= 5;
	// Use this for initialization
	void Start () {
		gameManager = GameObject.Find ("GameManager");
		// powerupLevel 1 picks times[1], so recovery time becomes 0.5 until remove runs.
		gameManager.GetComponent<GameManager> ().RingRecoveryTime = times [powerupLevel];

		Analytics.CustomEvent("usedPowerup", new Dictionary<string, object>
		                      {
			{ "powerupName", "recovery" },
		});

		Invoke ("remove", duration);
	}

	void remove(){
		Destroy(gameManager.GetComponent <RecoveryPowerup> ());
		gameManager.GetComponent<GameManager> ().RingRecoveryTime = 1;
		gameManager.GetComponent<GameManager> ().setPowerupButtonStatus ();
	}

}
