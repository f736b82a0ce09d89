/*
 * Pauses black rings for 7 seconds: added to the GameManager object, it turns off gravity on each
 * ring in GameManager.rings tagged "Black Ring" and reports the use to Analytics. Then it turns
 * gravity back on, removes itself and refreshes the powerup buttons.
 */
using UnityEngine;
using Trollpants.CloudOnce;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class StopBlackRingsPowerup : MonoBehaviour {
	GameManager gameManager;
	public static int duration= 7;

	// Use this for initialization
	void Start () {
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager>();

		for(int k=0; k <gameManager.rings.Count; k++){
			if(gameManager.rings[k].tag =="Black Ring"){
				gameManager.rings[k].GetComponent<Rigidbody>().useGravity = false;
			}
		}

		Analytics.CustomEvent("usedPowerup", new Dictionary<string, object>
				{
			{ "powerupName", "stopBlackRings" },
		});

		Invoke ("remove", duration);
	}

	void remove(){
		// The list is walked again at removal time, so the black rings in it then get gravity
		// back.
		for(int k=0; k <gameManager.rings.Count; k++){
			if(gameManager.rings[k].tag =="Black Ring"){
				gameManager.rings[k].GetComponent<Rigidbody>().useGravity = true;
			}
		}
		Destroy(gameManager.GetComponent <StopBlackRingsPowerup> ());
		gameManager.setPowerupButtonStatus ();

	}
}
