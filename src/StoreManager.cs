using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The stores' back button. The map sets returnScene; BuyPanel sets storePreviousScene when it
/// sends the player from another store to the currency packs.
/// </summary>
public class StoreManager : MonoBehaviour {

	public GameObject waitPanel;
	public static string returnScene = "scroll map";
	public static string storePreviousScene;

	public void back () {
		if (SceneManager.GetActiveScene ().name == "Store Currency Packs" && !string.IsNullOrEmpty (storePreviousScene)) {
			string scene = storePreviousScene;
			storePreviousScene = null;
			SceneManager.LoadScene (scene);
		} else {
			SceneManager.LoadScene (returnScene);
		}
	}
}
