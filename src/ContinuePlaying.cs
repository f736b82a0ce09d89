using UnityEngine;

/// <summary>
/// The continue offer after a game over: pay a gem or watch a video.
/// </summary>
public class ContinuePlaying : MonoBehaviour {

	public GameObject useGemButton;
	public GameObject notEnoughButton;

	public void continueByGem () {
		GameObject.Find ("GameManager").GetComponent<GameManager> ().continuePlayingByGems (useGemButton, notEnoughButton);
	}

	/// <summary>
	/// InitializeFyber only logs a finished video, so the game continues here once one is shown.
	/// </summary>
	public void continueByVideo () {
		if (InitializeFyber.isVideoAvailable ()) {
			InitializeFyber.ShowVideo ();
			GameObject.Find ("GameManager").GetComponent<GameManager> ().continuePlayingByVideo ();
		}
	}
}
