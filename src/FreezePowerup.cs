/*
 * Freezes game time through GameManager and logs an analytics event. After duration seconds it
 * unfreezes time, destroys the FreezePowerup component on the GameManager object and refreshes the
 * powerup buttons.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class FreezePowerup : MonoBehaviour {


	public static int duration = 10;

	GameObject gameManager;
 
	// Use this for initialization
	void Start () {
		gameManager = GameObject.Find("GameManager");
		gameManager.GetComponent<GameManager> ().freezeTime ();
		Analytics.CustomEvent("usedPowerup", new Dictionary <string, object>
			{
				{"powerupName", "freeze"}
			});
		Invoke ("remove", duration);
	}


	void remove(){
		gameManager.GetComponent<GameManager> ().unfreezeTime ();
		Destroy (gameManager.GetComponent<FreezePowerup> ());
		gameManager.GetComponent<GameManager> ().setPowerupButtonStatus ();

	}
}
