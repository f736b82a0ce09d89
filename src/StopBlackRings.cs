/*
 * Opens buyPanel for the stop-black-rings power-up when stopBlackRingsUnlocked is 1 in
 * PlayerPrefs, and shows lockPanel otherwise. The single item costs 500 coins and the five-pack
 * 2000. ItemBalances reads the single item id under StopBlackRings.
 */
using UnityEngine;
using Soomla.Store;

public class StopBlackRings : MonoBehaviour
{
    public GameObject lockPanel;

    public BuyPanel buyPanel;

    public void buyStopBlackRingsPowerup()
    {
        // Any value but 1 counts as locked, including the 0 for a missing key.
        if (PlayerPrefs.GetInt("stopBlackRingsUnlocked") == 1)
        {
            string question = string.Format(LanguageManager.languageClass.getString("doYouWantToBuy"), LanguageManager.languageClass.getString("stopBlackRings"));

            string saleText = string.Format(LanguageManager.languageClass.getString("nCoins"), "500");

            int saleCount = 1;

            buyPanel.show(question, saleText, saleCount, "soomla_stop_black_rings");
        }
        else
        {
            lockPanel.SetActive(true);
        }
    }

    public void buyStopBlackRingsPowerup5xPack()
    {
        if (PlayerPrefs.GetInt("stopBlackRingsUnlocked") == 1)
        {
            string question = string.Format(LanguageManager.languageClass.getString("doYouWantToBuyX5Pack"), LanguageManager.languageClass.getString("stopBlackRings"));

            string saleText = string.Format(LanguageManager.languageClass.getString("nCoins"), "2000");

            // The integer 1 * 2 is converted to float for CeilToInt, which gives 2.
            int saleCount = Mathf.CeilToInt(1 * 2);

            buyPanel.show(question, saleText, saleCount, "soomla_stop_black_rings_5x_pack");
        }
        else
        {
            lockPanel.SetActive(true);
        }
    }
}
