/*
 * Runs a two-mission tutorial from Ring triggers on this collider. In mission 1, entering rings
 * are counted until ringsCount is reached; then mission1 is hidden, mission2 is shown and a
 * countdown from maxSeconds starts. In mission 2, countSeconds ticks once a second while the rings
 * stay in. A ring leaving cancels the tick, and reaching ringsCount again resumes it. At 0 the
 * state moves to mission 3, and a second later gravity play is enabled and nextLesson is shown;
 * its button fades the screen and loads Lesson2.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BaseTutorial : MonoBehaviour {

    public GameManager gameManager;

    public GameObject mission1, mission2, nextLesson;

    /// <summary>
    /// missionNo goes 1, 2, 3 and never back; 3 makes every trigger and tick do nothing.
    /// </summary>
    private int missionNo = 1;

    public int ringsCount = 2;

    /// <summary>
    /// Counts rings currently inside: raised on enter in missions 1 and 2, lowered on every Ring
    /// exit, and never reset between missions.
    /// </summary>
    private int ringsIn = 0;

    /// <summary>
    /// Not read before mission 1 completes, when it is set to maxSeconds.
    /// </summary>
    private int seconds = 5;

    public int maxSeconds = 5;

    public Text secondsText;

    void OnTriggerEnter(Collider other)
    {
        if (missionNo == 1)
        {         
            if (other.gameObject.tag == "Ring")
            {
                ringsIn++;

                if (PlayerPrefs.GetInt("SFXEnabled") == 1)
                {
                    Instantiate(gameManager.collectSound);
                }

                if (ringsIn == ringsCount)
                {
                    print("mission 1 completed.");
                    mission1.GetComponent<Animator>().SetTrigger("hide");

                    mission2.SetActive(true);
                    missionNo = 2;
                    seconds = maxSeconds;
                    secondsText.text = seconds.ToString();
                    secondsText.gameObject.SetActive(true);

                    // All required rings are already inside at this point, and ringsIn carries
                    // over unchanged into mission 2.
                    Invoke("countSeconds", 1f);
                }
            }
        }
        else if (missionNo == 2)
        {
            if (other.gameObject.tag == "Ring")
            {
                ringsIn++;

                // Unlike mission 1, the collect sound here also needs
                // gameManager.playTutorialNoGravity.
                if (gameManager.playTutorialNoGravity && PlayerPrefs.GetInt("SFXEnabled") == 1)
                {
                    Instantiate(gameManager.collectSound);
                }

                // Only equality resumes the tick. With ringsCount 2, a ring leaving drops ringsIn
                // to 1 and re-entry brings it back to 2; seconds keeps its value, so the countdown
                // does not restart.
                if (ringsIn == ringsCount)
                {
                    Invoke("countSeconds", 1f);
                }
            }
        }
    }
        
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Ring")
        {
            ringsIn--;
            if (missionNo == 2)
            {
                // A ring leaving during mission 2 pauses the countdown. It restarts only when the
                // ring count is reached again.
                CancelInvoke("countSeconds");
            }
        }
    }

    /// <summary>
    /// Each call lowers seconds by one and reschedules itself while seconds is above 0. maxSeconds
    /// 5 shows 4, 3, 2, 1, 0 over five seconds. The missionNo check makes a late tick after mission
    /// 3 do nothing.
    /// </summary>
    void countSeconds()
    {
        if (missionNo == 2)
        {
            seconds -= 1;
            secondsText.text = seconds.ToString();

            if (seconds > 0)
            {
                Invoke("countSeconds", 1f);
            }
            else
            {
                missionNo = 3;
                mission2.GetComponent<Animator>().SetTrigger("hide");
                Invoke("showNextLession", 1f);
            }
        }
    }
    void showNextLession()
    {
        gameManager.setPlayTutorialGravity(true);
        mission2.SetActive(false);

        nextLesson.SetActive(true);
    }

    public void goToNextLesson()
    {
        // The object is found by the name Black Screen. The half-second delay lets its FadeOut
        // start before the scene is replaced.
        GameObject.Find("Black Screen").GetComponent<Animator>().SetTrigger("FadeOut");

        Invoke("loadNextLesson", 0.5f);
    }

    void loadNextLesson()
    {
        SceneManager.LoadScene("Lesson2");
    }
}
