/*
 * Opens buyPanel for the ring-recovery power-up when ringRecoveryUnlocked is 1 in PlayerPrefs, and
 * shows lockPanel otherwise. The single item costs 500 coins and the five-pack 2000. ItemBalances
 * reads the single item id under the name Recovery.
 */
using UnityEngine;
using Soomla.Store;

public class RingRecovery : MonoBehaviour
{
    public GameObject lockPanel;

    public BuyPanel buyPanel;

    public void buyRingRecoveryPowerup()
    {
        // Any value but 1 counts as locked, including the 0 for a missing key.
        if (PlayerPrefs.GetInt("ringRecoveryUnlocked") == 1)
        {
            string question = string.Format(LanguageManager.languageClass.getString("doYouWantToBuy"), LanguageManager.languageClass.getString("ringRecovery"));

            string saleText = string.Format(LanguageManager.languageClass.getString("nCoins"), "500");

            int saleCount = 1;

            buyPanel.show(question, saleText, saleCount, "soomla_speed_up_ring_recovery");
        }
        else
        {
            lockPanel.SetActive(true);
        }
    }

    public void buyRingRecoveryPowerup5xPack()
    {
        if (PlayerPrefs.GetInt("ringRecoveryUnlocked") == 1)
        {
            string question = string.Format(LanguageManager.languageClass.getString("doYouWantToBuyX5Pack"), LanguageManager.languageClass.getString("ringRecovery"));

            string saleText = string.Format(LanguageManager.languageClass.getString("nCoins"), "2000");

            // 1 * 2f is 2.0, so CeilToInt gives a count of 2.
            int saleCount = Mathf.CeilToInt(1 * 2f);

            buyPanel.show(question, saleText, saleCount, "soomla_speed_up_ring_recovery_5x_pack");
        }
        else
        {
            lockPanel.SetActive(true);
        }
    }
}
