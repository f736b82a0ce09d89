/*
 * Opens buyPanel for the ring-drag power-up when ringDragUnlocked is 1 in PlayerPrefs, and shows
 * lockPanel otherwise. The single item costs 800 coins and the five-pack 3200. The prompt and
 * price texts are localized through LanguageManager.
 */
using UnityEngine;
using Soomla.Store;

public class RingDrag : MonoBehaviour
{
    public GameObject lockPanel;

    public BuyPanel buyPanel;

    public void buyRingDragPowerup ()
    {
        // Any value other than 1, including the default 0 for a missing key, shows lockPanel
        // instead.
        if (PlayerPrefs.GetInt("ringDragUnlocked") == 1)
        {
            string question = string.Format(LanguageManager.languageClass.getString("doYouWantToBuy"), LanguageManager.languageClass.getString("drag"));

            string saleText = string.Format(LanguageManager.languageClass.getString("nCoins"), "800");

            int saleCount = 1;

            buyPanel.show(question, saleText, saleCount, "soomla_drag_rings");
        }
        else
        {
            lockPanel.SetActive(true);
        }
	}

    public void buyRingDragPowerup5xPack()
    {
        if (PlayerPrefs.GetInt("ringDragUnlocked") == 1)
        {
            string question = string.Format(LanguageManager.languageClass.getString("doYouWantToBuyX5Pack"), LanguageManager.languageClass.getString("drag"));

            string saleText = string.Format(LanguageManager.languageClass.getString("nCoins"), "3200");

            // 2 * 1.5f is 3.0, so CeilToInt gives a count of 3.
            int saleCount = Mathf.CeilToInt(2 * 1.5f);

            buyPanel.show(question, saleText, saleCount, "soomla_drag_rings_5x_pack");
        }
        else
        {
            lockPanel.SetActive(true);
        }
    }
}
