/*
 * Periodically pushes rings near a pipe with a random force. pump repeats itself every time
 * seconds after an initial startDelay and, unless pumps are disabled, plays bubbles and sound and
 * a quarter second later calls pushRings on the rings the trigger volume currently holds.
 */
using UnityEngine;
using System.Collections.Generic;

public class PipeLeaking : MonoBehaviour {

	public ParticleSystem bubbleParticle;

	/// <summary>
	/// Kept in step by the trigger callbacks, which add and remove the parent Ring of any child
	/// named Ring_trigger.
	/// </summary>
	private List<Ring> ringsInRange = new List<Ring> ();

	private GameManager gameManager;

	public bool horizontal = true;

	public int horizontalDir = 1;
	public int verticalDir = 1;

	public float startDelay;

	public float time = 5.0f; 

	public AudioClip pumpSound;





	// Use this for initialization
	void Start () {

		Invoke ("pump", startDelay);

		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager>();
			
		
	}

	void pump(){

		if (!gameManager.DisablePumps) {

			bubbleParticle.Play();
			if(PlayerPrefs.GetInt("SFXEnabled") == 1){
				GameObject.Find("SFXManager").GetComponent<AudioSource>().PlayOneShot (pumpSound, 1f);
			}

			Invoke("pushRings", 0.25f);
		}
		// Rescheduled even while pumps are disabled, so the cycle resumes as soon as the flag
		// clears.
		Invoke ("pump", time);
	}

	void pushRings(){
		print ("Pumppppp!!! :" + ringsInRange.Count);

		if (gameManager.getGameState () == GameManager.STATE_PLAY) {
			for (int i =0; i< ringsInRange.Count; i++){
			
			
				if(horizontal){

					// Force along the pipe axis lies between horizontalDir times 7 and times 8,
					// with a sideways part up to 5.5 either way.
					ringsInRange[i].GetComponent<Rigidbody>().AddForceAtPosition( new Vector3 (Random.Range( horizontalDir * 7f, horizontalDir * 8f), Random.Range(-5.5f, 5.5f),0),transform.position);
				
				}else {

					ringsInRange[i].GetComponent<Rigidbody>().AddForceAtPosition(	new Vector3 (Random.Range( -5.5f, 5.5f), Random.Range(verticalDir * 7f, verticalDir * 8f), 0),transform.position);

				} 
			
			}
		}
	}




	void OnTriggerEnter(Collider other){

		if (other.gameObject.name == "Ring_trigger") {
			ringsInRange.Add (other.transform.parent.GetComponent<Ring>());
		}

	
	}
	
	
	void OnTriggerExit(Collider other){
		
		if (other.gameObject.name == "Ring_trigger") {
			ringsInRange.Remove (other.transform.parent.GetComponent<Ring>());
		}
	}
}
