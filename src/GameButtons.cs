/*
 * Handles end-of-level and pause buttons: each fades the black screen, then loads a scene after a
 * delay through Invoke; quitting and retrying also spend one heart.
 */
using UnityEngine;
using System.Security;
using System.Security.Cryptography;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;




public class GameButtons : MonoBehaviour {

	public int currentLevelNo;
	public GameObject warningPanel;
	public GameObject blackScreen;

	public void QuitToMainMenu(){
		// Invoke runs on scaled time, so a paused timeScale of 0 would keep the scene load from
		// ever firing.
		Time.timeScale = 1;
		blackScreen.SetActive (true);
		blackScreen.GetComponent<Animator> ().SetTrigger ("FadeOut");
		Invoke ("quit", 0.5f);
		SaveLoad.adjustHeart (-1);

	}
	public void RetryButton(){
		SaveLoad.checkLives ();
		// Retry proceeds only with a heart left after checkLives; otherwise the warning panel
		// opens and no heart is spent.
		if (SaveLoad.hearts.heartsLeft > 0) {
			Time.timeScale = 1;
			blackScreen.SetActive (true);
			blackScreen.GetComponent<Animator> ().SetTrigger ("FadeOut");
			Invoke ("retry", 0.5f);
			SaveLoad.adjustHeart (-1);
		} else {
			warningPanel.SetActive (true);
		}
	}
	public void NextLevel(){
		Time.timeScale = 1;
		blackScreen.SetActive (true);
		blackScreen.GetComponent<Animator> ().SetTrigger ("FadeOut");
		Invoke ("loadLevel", 1f);
		
	}

		void retry(){
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
		
	}
	void loadLevel(){

		
			
			// Pre-increments the number, so currentLevelNo 3 loads scene Level4.
			SceneManager.LoadScene ("Level" + ++currentLevelNo);
		
	}
	void quit(){
		SceneManager.LoadScene ("Main");
	}




}
