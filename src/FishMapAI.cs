/*
 * Fires the Animator's getAway trigger after a delay, through Invoke.
 */
using UnityEngine;

public class FishMapAI : MonoBehaviour {

	public void getAway (float delay) {
		Invoke ("swimAway", delay);
	}

	void swimAway () {
		GetComponent<Animator> ().SetTrigger ("getAway");
	}
}
