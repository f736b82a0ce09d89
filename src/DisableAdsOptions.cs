using UnityEngine;
using UnityEngine.SceneManagement;
using Soomla.Store;

/// <summary>
/// The no-ads offer shown instead of every other ad when leaving a level. nextState says where the
/// player goes on to, as NextLevelButton or QuitButton would have.
/// </summary>
public class DisableAdsOptions : MonoBehaviour {

	public GameObject IAPwaitPanel;
	public int nextState;
	public static int NEXT_LEVEL = 0;
	public static int QUIT = 1;

	/// <summary>
	/// The payload makes InitStore call goToNextState once the purchase is done.
	/// </summary>
	public void buyNoAds () {
		IAPwaitPanel.SetActive (true);
		StoreInventory.BuyItem ("soomla_no_ads", "bought in game");
	}

	public void goToNextState () {
		GameObject.Find ("Black Screen").GetComponent<Animator> ().SetTrigger ("FadeOut");
		if (nextState == NEXT_LEVEL) {
			// As NextLevelButton: the map opens the next level unless the part ended.
			bool lastPartLevel = GameObject.Find ("GameManager").GetComponent<GameManager> ().lastPartLevel;
			MapManager.initLevel = !lastPartLevel;
			MapManager.initNextLevel = !lastPartLevel;
			Invoke ("loadMap", 1);
		} else {
			Invoke ("loadMap", 0.5f);
		}
	}

	private void loadMap () {
		SceneManager.LoadScene ("scroll map");
	}
}
