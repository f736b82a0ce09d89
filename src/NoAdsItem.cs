/*
 * Holds only a Text reference set in the Inspector; it has no behaviour.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Soomla;
using Soomla.Store;
using UnityEngine.UI;

public class NoAdsItem : MonoBehaviour {
	public Text purchasedText;
}
