/*
 * Polls gameManager each frame. After more than 5 taps with no ring in, it shows tossRing. Once
 * any ring is in, it swaps tossRing for veryNice. At exactly 2 rings it triggers veryNice's Out
 * animation.
 */
using UnityEngine;

public class Level1FunnyTutorial : MonoBehaviour 
{
    public GameManager gameManager;

    public GameObject tossRing, veryNice;

    void Update()
    {
        if (gameManager.TapCount > 5 && gameManager.RingsIn == 0 && !tossRing.activeInHierarchy)
        {
            tossRing.SetActive(true);
        }

        // The activeInHierarchy check makes the swap happen once, unless veryNice is later
        // deactivated.
        if (gameManager.RingsIn > 0 && !veryNice.activeInHierarchy)
        {
            tossRing.SetActive(false);
            veryNice.SetActive(true);
        }

        // Sets Out again on every frame while RingsIn stays at 2.
        if (gameManager.RingsIn == 2)
        {
            veryNice.GetComponent<Animator>().SetTrigger("Out");
        }
    }
}
