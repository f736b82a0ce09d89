/*
 * Counts rings in this trigger zone by telling GameManager of each object tagged Ring that enters
 * (+1) or leaves (-1).
 */
using UnityEngine;

public class RingDetect : MonoBehaviour {
	GameManager gameManager;

	// Use this for initialization
	void Start () {
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	void OnTriggerEnter(Collider other){
		print ("enter");
		if (other.gameObject.tag == "Ring") {
			gameManager.adjustRingsNumber(1,1);
		}

	}

	void OnTriggerExit(Collider other){
		if(other.gameObject.tag == "Ring"){
			gameManager.adjustRingsNumber(-1,1);
		}
	}

}
