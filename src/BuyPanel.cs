/*
 * A confirmation panel for buying a store item with in-game currency: show fills it in and opens
 * it, and buyItem asks the Soomla store to buy the item, then plays a sound chosen by item ID. A
 * failed purchase opens a warning picked from the exception text. showCurrencyPakcs leaves for the
 * currency pack scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using UnityEngine.SceneManagement;

public class BuyPanel : MonoBehaviour {

	public Text titleText;
	public Text amountText;
	/// <summary>
	/// Gem price passed on to the coin warning, which offers gems in place of coins the player
	/// lacks.
	/// </summary>
	private int gemsRequired;
	private string itemID;
	public GameObject gemWarningPanel;
	public CoinsWarning coinWarningPanel;
	public AudioClip addLifeSound;
	public AudioClip fullLifeSound;
	public AudioClip infinitLifeSound;

	public void show(string title, string amount, int gemsRequiredInt,string itemID){
		this.itemID = itemID;
		titleText.text = title;
		amountText.text = amount;
		gemsRequired = gemsRequiredInt;
		gameObject.SetActive (true);
	}

	public void buyItem(){
		try{
			StoreInventory.BuyItem(itemID,"item bought in store");
			if(itemID == "soomla_add_life"){
				GameObject.Find("SoundManager").GetComponent<AudioSource>().PlayOneShot(addLifeSound);
			}else if(itemID == "soomla_full_life"){
				GameObject.Find("SoundManager").GetComponent<AudioSource>().PlayOneShot(fullLifeSound);
			}else if(itemID == "soomla_unlimited_energy_oneday_life" 
			         || itemID == "soomla_unlimited_energy_twohour_life"
			         || itemID == "soomla_unlimited_energy_fivehour_life"){
				GameObject.Find("SoundManager").GetComponent<AudioSource>().PlayOneShot(infinitLifeSound);
			}
		}
		catch(System.Exception e){
			// The store reports a shortage only through the message text, so these comparisons
			// must match it exactly; any other failure is only logged.
			if(e.Message == "You tried to buy with itemId: currency_gem but you don't have enough funds to buy it."){
				gemWarningPanel.SetActive(true);
				Debug.Log ("eX: not enough gems...");
			}

			
			if(e.Message == "You tried to buy with itemId: currency_coin but you don't have enough funds to buy it."){
				coinWarningPanel.show(itemID, gemsRequired);
				Debug.Log ("eX: not enough coins...");
			}
			Debug.Log("Soomla/Unity" + e.Message);
		}
	}

	public void showCurrencyPakcs(){
		// Saved first so the currency pack scene can return here.
		StoreManager.storePreviousScene = SceneManager.GetActiveScene ().name;
		GameObject.Find ("Black Screen").GetComponent <Animator> ().SetTrigger ("FadeOut");
		// The 1 second delay lets the fade-out animation play before the scene is replaced.
		Invoke ("loadCurrecyPacks", 1f);
	}

	void loadCurrecyPacks(){
		SceneManager.LoadScene("Store Currency Packs");
	}

}
