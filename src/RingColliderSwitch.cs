/*
 * While inside a trigger tagged SwitchCollider, the mesh collider is off and the concave collider
 * object is active; leaving swaps them back.
 */
using UnityEngine;

public class RingColliderSwitch : MonoBehaviour {

	public MeshCollider meshCollider;
	public GameObject concaveCollider;

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "SwitchCollider"){
			meshCollider.enabled = false;
			concaveCollider.SetActive(true);
		}

	}

	void OnTriggerExit(Collider other){
		if(other.gameObject.tag == "SwitchCollider"){
			meshCollider.enabled = true;
			concaveCollider.SetActive (false);
		}
	}
}
