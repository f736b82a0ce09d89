/*
 * Opens buyPanel for the freeze power-up, as a single item or a five-pack, when the PlayerPrefs
 * flag freezeUnlocked is 1; otherwise it shows lockPanel. The question and price come from
 * LanguageManager templates filled with the item name and a coin amount. buyPanel.show receives
 * the question, the price text, a count and the store item id.
 */
using UnityEngine;
using Soomla.Store;

public class Freeze : MonoBehaviour
{

    public GameObject lockPanel;

    public BuyPanel buyPanel;

    public void buyFreezePowerup()
    {
        // Any value but 1 counts as locked, including the 0 that GetInt returns for a missing key.
        if( PlayerPrefs.GetInt("freezeUnlocked") == 1 )
        {
            string question = string.Format(LanguageManager.languageClass.getString("doYouWantToBuy"), LanguageManager.languageClass.getString("freeze"));

            // The coin amount is formatted as text only; the number passed as saleCount is
            // separate.
            string saleText = string.Format(LanguageManager.languageClass.getString("nCoins"), "400");

            int saleCount = 1;

            buyPanel.show(question, saleText, saleCount, "soomla_freeze");
        }
        else
        {
            lockPanel.SetActive(true);
        }
    }

    public void buyFreezePowerup5xPack()
    {
        if (PlayerPrefs.GetInt("freezeUnlocked") == 1)
        {
            string question = string.Format(LanguageManager.languageClass.getString("doYouWantToBuyX5Pack"), LanguageManager.languageClass.getString("freeze"));

            string saleText = string.Format(LanguageManager.languageClass.getString("nCoins"), "1600");

            // Mathf.CeilToInt(1f) evaluates to 1, so the pack passes the same count as the single
            // item.
            int saleCount = Mathf.CeilToInt(1f);

            buyPanel.show(question, saleText, saleCount, "soomla_freeze_5x_pack");
        }
        else
        {
            lockPanel.SetActive(true);
        }
    }
}
