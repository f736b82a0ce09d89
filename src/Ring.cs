/*
 * Tracks one ring's contacts with scene triggers. Entering a target's detection trigger counts a
 * normal or hidden ring as collected, while a black ring there ends the game if it stays a full
 * second. A black hole sucks a ring in and starts a countdown on a following label, after which
 * recover restores it; a hollow ends the game for normal rings and credits an achievement for
 * black rings.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ring : MonoBehaviour {

	private GameManager gameManager;
	private DragRingPowerup dragPowerup;
	private bool isCollected;
	private Vector3 target;
	private bool getHit;
	/// <summary>
	/// While STATE_SUCKED further black hole contacts are ignored until recover sets it back.
	/// </summary>
	private int state = STATE_NORMAL;
	private static int STATE_NORMAL = 0;
	private static int STATE_SUCKED = 1;
	private Canvas ringTimeGUI;
	private int currentTime = 0;
	/// <summary>
	/// recover shows suckTime down to 0, one tick per RingRecoveryTime, so with suckTime 10 and 1
	/// second the ring stays sucked for 11 seconds.
	/// </summary>
	private int suckTime = 10;
	public GameObject dragCollider;
	public bool cancelDrag;
	public bool isDrag;
	public bool enteredHollow = false;



	void Start () {

		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		if (tag == "Hidden Ring") {
		
			Invoke("startBlink", Random.Range(0.0f, 2.0f));
		
		}
	
	}

	void startBlink(){
		
		print ("blink...");
		GetComponent<Animator>().SetTrigger("Blink");
	}

	void OnTriggerEnter(Collider other){

		if (other.gameObject.tag == "DetectionTrigger" && gameManager.getGameState () == GameManager.STATE_PLAY ) {
			
			if(tag == "Ring" || tag == "Hidden Ring") {
				print ("enter ring");
				
				gameManager.adjustRingsNumber (1, other.gameObject.GetComponent<Target>().targetNumber);
				isCollected = true;
				dragCollider.SetActive(false);
			} else if ( tag == "Black Ring") {
				print ("black ring enter");
				if ( other.GetComponent<Target>().targetNumber == 1){
					GameObject.Find ("blackHole").GetComponent<ParticleSystem> ().Play ();
				} else {
					GameObject.Find ("blackHole2").GetComponent<ParticleSystem>().Play ();
				}

				if (gameManager.getGameState() != GameManager.STATE_COMPLETE){
					// OnTriggerExit cancels this, so a black ring that leaves the target within
					// one second does not end the game.
					Invoke ("gameOver", 1f);
				}
				
			} 

			if(isDrag){
				cancelDrag = true;
			}
		} 


		if ((other.gameObject.tag == "Black Hole" && state == STATE_NORMAL)) {

			if(tag == "Ring" || tag == "Hidden Ring") {
				if(gameManager.getGameState() == GameManager.STATE_PLAY){
					
					print ("Black Hole");
					GetComponent<Animator> ().enabled = true;
					state = STATE_SUCKED;

					GetComponent<Animator> ().SetTrigger ("Sucked");
					// Cancels any disable still pending so it cannot stop this new animation
					// early.
					CancelInvoke("disableAnimator");
					Invoke ("disableAnimator", 0.65f);
					ringTimeGUI = Instantiate (gameManager.ringTimeGUI );
					ringTimeGUI.GetComponent<GUIFollow>().target = transform;
					recover();
				}
			} 
			
		}

		if ((other.gameObject.tag == "hollow")) {

			if(tag == "Ring" || tag == "Hidden Ring") {
				if(gameManager.getGameState() == GameManager.STATE_PLAY){
					gameManager.gameOver(GameManager.GAMEOVER_BLACKHOLE);
				}
			} 

			if(tag == "Black Ring"){
				// enteredHollow makes each black ring count toward the achievement once.
				if(!enteredHollow && VersionCheck.bazaarRelease == false){
					enteredHollow = true;
					Trollpants.CloudOnce.Achievements.blackKill.Increment(Trollpants.CloudOnce.Achievements.blackKill.Progress + 10);
				}
			}
			GetComponent<Rigidbody> ().useGravity = false;
		}
	
	}
	void disableAnimator(){
		GetComponent<Animator> ().enabled = false;
	}

	void recover(){

		

		// currentTime runs 0 to suckTime inclusive while the label counts down; one step past it
		// the ring returns to normal and the counter resets for the next suck.
		if ( currentTime <= suckTime) {
			ringTimeGUI.GetComponentInChildren<Text> ().text = (suckTime - currentTime++).ToString ();
			Invoke ("recover", gameManager.RingRecoveryTime);

		} else {
			state = STATE_NORMAL;
			GetComponent<Animator> ().enabled = true;
			GetComponent<Animator> ().SetTrigger ("Recover");
			CancelInvoke("disableAnimator");
			Invoke ("disableAnimator", 0.65f);
			Destroy(ringTimeGUI.gameObject);

			currentTime = 0;
		}

	}

	void gameOver (){
		gameManager.gameOver (GameManager.GAMEOVER_BLACKRING);
	}
	void OnTriggerExit(Collider other){

		if (other.gameObject.tag == "DetectionTrigger") {

			if( (tag == "Ring" || tag == "Hidden Ring") ) {
				gameManager.adjustRingsNumber (-1, 1);
				isCollected = false;
		} else if ( tag == "Black Ring") {
			print ("black ring exit");
				CancelInvoke("gameOver");
		} 
		}
	}

	public bool IsCollected {
		get {
			
			return isCollected;
		}
		
		
	}

}
