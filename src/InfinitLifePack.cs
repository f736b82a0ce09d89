/*
 * Three button handlers offer timed unlimited-life packs through buyPanel, priced at 15, 30 and 65
 * gems. Each builds a localized question and formats the gem price with the nGem template. It
 * passes the same number as the count, along with the store item id.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfinitLifePack : MonoBehaviour
{
    public BuyPanel buyPanel;
	
	public void buyTwoHoursPack ()
    {
        string question = LanguageManager.languageClass.getString("doYouWantToBuy2H");

        string saleText = string.Format(LanguageManager.languageClass.getString("nGem"), "15");

        int saleCount = 15;

        // StoreEventHandler.onGoodBalanceChanged answers this item id with startInfinity(1).
        buyPanel.show(question, saleText, saleCount, "soomla_unlimited_energy_twohour_life");
	}
	
	public void buyFiveHoursPack ()
    {
        string question = LanguageManager.languageClass.getString("doYouWantToBuy5H");

        string saleText = string.Format(LanguageManager.languageClass.getString("nGem"), "30");

        int saleCount = 30;

        // StoreEventHandler.onGoodBalanceChanged answers this item id with startInfinity(2).
        buyPanel.show(question, saleText, saleCount, "soomla_unlimited_energy_fivehour_life");
	}
	
	public void buyOneDayPack ()
    {
        string question = LanguageManager.languageClass.getString("doYouWantToBuy1D");

        string saleText = string.Format(LanguageManager.languageClass.getString("nGem"), "65");

        int saleCount = 65;

        // StoreEventHandler.onGoodBalanceChanged answers this item id with startInfinity(5).
        buyPanel.show(question, saleText, saleCount, "soomla_unlimited_energy_oneday_life");
	}
}
