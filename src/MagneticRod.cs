/*
 * Offers the magnetic rod power-up through buyPanel, as a single item for 700 coins or a five-pack
 * for 2800. It uses fixed English texts instead of LanguageManager and checks no unlock flag.
 */
using UnityEngine;
using Soomla.Store;

public class MagneticRod : MonoBehaviour
{
    public BuyPanel buyPanel;

	// Use this for initialization
	void Start ()
    {
	
	}

    public void buyMagneticRodPowerup()
    {
        string question = "Do you want to buy Magnetic Rod Power-up?";

        string saleText = "700 Coins";

        int saleCount = 1;

        buyPanel.show(question, saleText, saleCount, "soomla_magnetic_rod");
    }

    public void buyMagneticRodPowerup5xPack()
    {
        string question = "Do you want to buy Magnetic Rod x 5 Pack Power-up?";

        string saleText = "2800 Coins";

        // Mathf.CeilToInt(2f) gives a count of 2.
        int saleCount = Mathf.CeilToInt(2f);

        buyPanel.show(question, saleText, saleCount, "soomla_magnetic_rod_5x_pack");
    }
}
