/*
 * Pulls uncollected rings toward MagnetPoint, then toward MagnetPoint2, and restores gravity when
 * it ends. Start finds both points and the GameManager, logs analytics and schedules remove after
 * three seconds. Once any ring comes within 0.5 of MagnetPoint, release stays true for this
 * component's lifetime. From then on, every uncollected ring heads to MagnetPoint2 instead.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class MagnetPowerup : MonoBehaviour {


	GameObject magnetPoint;
	GameObject magnetPoint2;
	bool activePowerup;
	GameManager gameManager;
 	float distance; 
	bool release;
	void Start () {
		magnetPoint = GameObject.Find ("MagnetPoint");
		magnetPoint2 = GameObject.Find ("MagnetPoint2");
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager>();
		Analytics.CustomEvent("usedPowerup", new Dictionary <string, object>
			{
				{"powerupName", "magnet"}
			});
		Invoke ("remove", 3.0f);
	}

	void remove(){
		// The rings it held up fall again.
		for (int i = 0; i < gameManager.rings.Count; i++) {
			gameManager.rings [i].GetComponent<Rigidbody> ().useGravity = true;
		}
		// Destroying the component on the GameManager object stops Update.
		Destroy (gameManager.GetComponent<MagnetPowerup>());
		gameManager.setPowerupButtonStatus ();
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < gameManager.rings.Count; i++) {
			if(!gameManager.rings[i].IsCollected){
			distance= Vector3.Distance(gameManager.rings[i].transform.position, magnetPoint.transform.position); 
					print(distance);
			if(distance>=0.5f && !release){
					
					gameManager.rings [i].GetComponent<Rigidbody> ().useGravity = false;
					// Lerp by deltaTime covers that fraction of the remaining distance each frame,
					// so the ring slows down as it gets close.
					gameManager.rings [i].transform.position = Vector3.Lerp (gameManager.rings [i].transform.position, magnetPoint.transform.position, Time.deltaTime);
				}
				else{
					release=true;
				}
				if(release){
					gameManager.rings [i].transform.position = Vector3.Lerp (gameManager.rings [i].transform.position, magnetPoint2.transform.position, Time.deltaTime);
					// LookRotation takes the point's position as a direction vector; the ring is
					// then tipped 90 degrees about its x axis.
					gameManager.rings [i].transform.rotation = Quaternion.LookRotation (magnetPoint2.transform.position);
					gameManager.rings [i].transform.Rotate(90,0,0);
				}
			}else{
				// Collected rings get gravity back right away.
				gameManager.rings [i].GetComponent<Rigidbody> ().useGravity = true;

			}
		}
	}
}
