using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The panel that starts a level from the map. levelNameString is static so the map can set the
/// level before the panel opens.
/// </summary>
public class DetailsPanel : MonoBehaviour {

	public static string levelNameString;
	public GameObject warningPanel;

	public void show (string levelName) {
		levelNameString = levelName;
		gameObject.SetActive (true);
	}

	/// <summary>
	/// As GameButtons.RetryButton: a heart is taken when one is left, otherwise the warning shows.
	/// </summary>
	public void play () {
		SaveLoad.checkLives ();
		if (SaveLoad.hearts.heartsLeft > 0) {
			Time.timeScale = 1;
			GameObject.Find ("Black Screen").GetComponent<Animator> ().SetTrigger ("FadeOut");
			Invoke ("loadLevel", 0.5f);
			SaveLoad.adjustHeart (-1);
		} else {
			warningPanel.SetActive (true);
		}
	}

	void loadLevel () {
		SceneManager.LoadScene (levelNameString);
	}
}
