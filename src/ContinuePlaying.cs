using UnityEngine;
using Soomla.Store;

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
	/// The not-enough button: with this payload InitStore continues the level once the small gem
	/// pack is bought.
	/// </summary>
	public void buy5gems () {
		StoreInventory.BuyItem (RingManiaStoreAssets.FIVE_GEM_PACK.ItemId, "bought in game");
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
