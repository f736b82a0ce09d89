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
	/// While hearts are unlimited the level loads and no heart is taken (GameManager.addLife gives
	/// none back).
	/// </summary>
	public void play () {
		SaveLoad.checkLives ();
		if (SaveLoad.hearts.heartsLeft > 0 || SaveLoad.hearts.isInfinit) {
			Time.timeScale = 1;
			GameObject.Find ("Black Screen").GetComponent<Animator> ().SetTrigger ("FadeOut");
			Invoke ("loadLevel", 0.5f);
			if (!SaveLoad.hearts.isInfinit) {
				SaveLoad.adjustHeart (-1);
			}
		} else {
			warningPanel.SetActive (true);
		}
	}

	void loadLevel () {
		SceneManager.LoadScene (levelNameString);
	}
}
