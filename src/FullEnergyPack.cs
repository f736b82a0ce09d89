/*
 * Offers a full-hearts purchase for 4 gems through buyPanel. At start, it disables its own Button
 * when more than 3 hearts remain or hearts are infinite.
 */
using UnityEngine;
using UnityEngine.UI;

public class FullEnergyPack : MonoBehaviour
{
    public BuyPanel buyPanel;

	// Use this for initialization
	void Start ()
    {
        // Checked once in Start; hearts gained later do not re-run this check here.
        if( SaveLoad.hearts.heartsLeft > 3 || SaveLoad.hearts.isInfinit )
        {
           GetComponent<Button>().interactable = false;
        }
	}
	
	public void buyFullEnergy ()
	{
        string question = LanguageManager.languageClass.getString("doYouWantToBuyFullHeart");

        string saleText = string.Format(LanguageManager.languageClass.getString("nGem"), "4");

        // The count matches the 4 shown in the gem price text.
        int saleCount = 4;

        buyPanel.show(question, saleText, saleCount, "soomla_full_life");
	}
}
