using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu screen: the way to the map and the sound settings. MusicEnabled and SFXEnabled hold
/// 1 or 0 and are read by every other screen.
/// </summary>
public class MainMenu : MonoBehaviour {

	public GameObject loadingPanel;

	void Start () {
		if (!PlayerPrefs.HasKey ("MusicEnabled")) {
			PlayerPrefs.SetInt ("MusicEnabled", 1);
		}
		if (!PlayerPrefs.HasKey ("SFXEnabled")) {
			PlayerPrefs.SetInt ("SFXEnabled", 1);
		}
		playMusic ();
	}

	public void gotoMap () {
		GameObject.Find ("Black Screen").GetComponent<Animator> ().SetTrigger ("FadeOut");
		// The 1 s delay lets the fade-out finish before the scene changes.
		Invoke ("loadMap", 1);
	}

	private void loadMap () {
		SceneManager.LoadScene ("scroll map");
	}

	public void toggleMusic () {
		PlayerPrefs.SetInt ("MusicEnabled", PlayerPrefs.GetInt ("MusicEnabled") == 1 ? 0 : 1);
		playMusic ();
	}

	public void toggleSFX () {
		PlayerPrefs.SetInt ("SFXEnabled", PlayerPrefs.GetInt ("SFXEnabled") == 1 ? 0 : 1);
	}

	/// <summary>
	/// Levels and the cinematic destroy "MainMusic", so it may be missing.
	/// </summary>
	private void playMusic () {
		GameObject music = GameObject.Find ("MainMusic");
		if (music != null) {
			if (PlayerPrefs.GetInt ("MusicEnabled") == 1) {
				music.GetComponent<AudioSource> ().Play ();
			} else {
				music.GetComponent<AudioSource> ().Pause ();
			}
		}
	}
}
