/*
 * Starts a restore of store purchases and shows the result text from LanguageManager.
 * restorePurchases opens a wait panel that the success and failure methods close; the
 * already-restored message leaves it alone because no restore was started.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class RestorePurchasesItem : MonoBehaviour {
	public GameObject restoreMessage;
	public Text messageText;
	public GameObject waitPanel;

	public void restorePurchases(){
		// A second restore is not started once the store reports transactions as restored.
		if (!SoomlaStore.TransactionsAlreadyRestored ()) {
			waitPanel.SetActive (true);
			SoomlaStore.RestoreTransactions();
		}
		else
		{
			showAlreadyRestoredWarning();
		}
	}

	public void showFailedWarning(){
		messageText.text = LanguageManager.languageClass.getString("restoreFailed");
		waitPanel.SetActive (false);
		restoreMessage.SetActive (true);
	}

	public void showAlreadyRestoredWarning(){
		messageText.text = LanguageManager.languageClass.getString("alreadyRestored");
		restoreMessage.SetActive (true);
	}

	public void showSuccessMessage(){
		messageText.text = LanguageManager.languageClass.getString ("restoreSuccessful");
		waitPanel.SetActive (false);
		restoreMessage.SetActive (true);
	}

}
