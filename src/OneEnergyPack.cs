/*
 * Offers one heart for 1 gem through buyPanel. At start, it disables its Button when hearts are
 * full or infinite.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneEnergyPack : MonoBehaviour
{
    public BuyPanel buyPanel;

	// Use this for initialization
	void Start ()
	{
        // Checked only once; StoreEventHandler disables the object named One Energy Pack by name
        // after a purchase fills the hearts.
        if (SaveLoad.hearts.isFull || SaveLoad.hearts.isInfinit)
        {
            GetComponent<Button>().interactable = false;
        }
	}
	
	public void buyOneEnergy()
    {
        string question = LanguageManager.languageClass.getString("doYouWantToBuy1Heart");

        string saleText = string.Format(LanguageManager.languageClass.getString("nGem"), "1");

        int saleCount = 1;

        buyPanel.show(question, saleText, saleCount, "soomla_add_life");
	}
}
