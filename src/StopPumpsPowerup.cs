/*
 * Disables pumps for 6 seconds: added to the GameManager object, it sets GameManager.DisablePumps
 * and reports the use to Analytics, then clears the flag, removes itself and refreshes the powerup
 * buttons.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class StopPumpsPowerup : MonoBehaviour {
	private GameManager gameManager;
	public static int duration= 6;

	// Use this for initialization
	void Start () {
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager>();
		gameManager.DisablePumps = true;

		Analytics.CustomEvent("usedPowerup", new Dictionary<string, object>
				{
			{ "powerupName", "stopPumps" },
		});

		Invoke ("remove", duration);
	}

	void remove(){
		gameManager.DisablePumps = false;
		Destroy(gameManager.GetComponent <StopPumpsPowerup> ());
		gameManager.setPowerupButtonStatus ();
	}
}
