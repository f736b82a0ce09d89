/*
 * Opens buyPanel for the stop-pumps power-up when stopPumpsUnlocked is 1 in PlayerPrefs, and shows
 * lockPanel otherwise. The single item costs 750 coins and the five-pack 3000. ItemBalances reads
 * the single item id under StopPumps.
 */
using UnityEngine;
using Soomla.Store;

public class StopPumps : MonoBehaviour
{
    public GameObject lockPanel;

    public BuyPanel buyPanel;

    public void buyStopPumpsPowerup()
    {
        // Any value but 1 counts as locked, including the 0 for a missing key.
        if (PlayerPrefs.GetInt("stopPumpsUnlocked") == 1)
        {
            string question = string.Format(LanguageManager.languageClass.getString("doYouWantToBuy"), LanguageManager.languageClass.getString("stopPump"));

            string saleText = string.Format(LanguageManager.languageClass.getString("nCoins"), "750");

            int saleCount = 1;

            buyPanel.show(question, saleText, saleCount, "soomla_stop_pumps");
        }
        else
        {
            lockPanel.SetActive(true);
        }
    }

    public void buyStopPumpsPowerup5xPack()
    {
        if (PlayerPrefs.GetInt("stopPumpsUnlocked") == 1)
        {
            string question = string.Format(LanguageManager.languageClass.getString("doYouWantToBuyX5Pack"), LanguageManager.languageClass.getString("stopPump"));

            string saleText = string.Format(LanguageManager.languageClass.getString("nCoins"), "3000");

            // 1 * 3 gives a count of 3.
            int saleCount = Mathf.CeilToInt(1 * 3);

            buyPanel.show(question, saleText, saleCount, "soomla_stop_pumps_5x_pack");
        }
        else
        {
            lockPanel.SetActive(true);
        }
    }
}
