using UnityEngine;

/// <summary>
/// A mine (tag "mine"). A ring touching it during play blows it up and ends the level.
/// </summary>
public class Bomb : MonoBehaviour {

	public GameObject aim;
	public GameObject explosion;
	private GameManager gameManager;

	void Start () {
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}

	public void turnOnAim () {
		aim.SetActive (true);
	}

	public void turnOffAim () {
		aim.SetActive (false);
	}

	void OnTriggerEnter (Collider other) {
		if ((other.gameObject.tag == "Ring" || other.gameObject.tag == "Hidden Ring") && gameManager.getGameState () == GameManager.STATE_PLAY) {
			explosion.SetActive (true);
			gameManager.gameOver (GameManager.GAMEOVER_EXPLOSION);
		}
	}
}
