/*
 * Opens buyPanel for the remove-mine power-up when removeMineUnlocked is 1 in PlayerPrefs, and
 * shows lockPanel otherwise. The single item costs 1200 coins and the five-pack 4800. The prompt
 * and price texts are built from LanguageManager templates.
 */
using UnityEngine;
using Soomla.Store;

public class RemoveMine : MonoBehaviour
{
    public GameObject lockPanel;

    public BuyPanel buyPanel;

    public void buyRemoveMinePowerup()
    {
        if (PlayerPrefs.GetInt("removeMineUnlocked") == 1)
        {
            string question = string.Format(LanguageManager.languageClass.getString("doYouWantToBuy"), LanguageManager.languageClass.getString("removeMine"));

            string saleText = string.Format(LanguageManager.languageClass.getString("nCoins"), "1200");

            // The single item passes a count of 2 to buyPanel.
            int saleCount = 2;

            buyPanel.show(question, saleText, saleCount, "soomla_remove_mine");
        }
        else
        {
            lockPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Sells the remove-mine five-pack and is gated by the same removeMineUnlocked flag as the
    /// single item.
    /// </summary>
    public void buyStopPumpsPowerup5xPack()
    {
        if (PlayerPrefs.GetInt("removeMineUnlocked") == 1)
        {
            string question = string.Format(LanguageManager.languageClass.getString("doYouWantToBuyX5Pack"), LanguageManager.languageClass.getString("removeMine"));

            string saleText = string.Format(LanguageManager.languageClass.getString("nCoins"), "4800");

            // 2 * 2.4f is a float close to 4.8, which CeilToInt rounds up to 5.
            int saleCount = Mathf.CeilToInt(2 * 2.4f);

            buyPanel.show(question, saleText, saleCount, "soomla_remove_mine_5x_pack");
        }
        else
        {
            lockPanel.SetActive(true);
        }
    }
}
