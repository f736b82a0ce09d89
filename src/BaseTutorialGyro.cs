/*
 * Reacts to each Ring entering this collider according to currentMission, a public field this
 * class reads but does not set. Missions 1 to 3 hide the current panel, show the next one and swap
 * which trigger object is active. Mission 4 runs a one-second countdown from secondsLeft while the
 * ring stays in, paused on exit. When it reaches 0, mission4 is hidden, and a second later gravity
 * play is enabled and completed is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseTutorialGyro : MonoBehaviour {
	
	public GameManager gameManager;

    public GameObject mission1, mission2, mission3, mission4;

    public GameObject mission1Trigger, mission2Trigger, mission3Trigger, mission4Trigger;

    public Text counterText;

    public GameObject completed;

    /// <summary>
    /// Public, so the starting mission can be set from the Inspector.
    /// </summary>
    public int currentMission = 1;

    /// <summary>
    /// Counts down from 5 across all of mission 4 and is never reset here.
    /// </summary>
    private int secondsLeft = 5;

    void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Ring")
        {
            if (currentMission == 1)
            {
                mission1.GetComponent<Animator>().SetTrigger("hide");
                mission2.SetActive(true);
                mission2Trigger.SetActive(true);
                mission1Trigger.SetActive(false);
            }
            else if (currentMission == 2)
            {
                mission2.GetComponent<Animator>().SetTrigger("hide");
                mission3.SetActive(true);
                mission3Trigger.SetActive(true);
                mission2Trigger.SetActive(false);
            }
            else if (currentMission == 3)
            {
                mission3.GetComponent<Animator>().SetTrigger("hide");
                mission4.SetActive(true);
                mission4Trigger.SetActive(true);
                mission3Trigger.SetActive(false);
            }
            else if (currentMission == 4 && secondsLeft > 0)
            {
                // One countdown at a time, and none once it has reached 0.
                CancelInvoke("countDown");
                Invoke("countDown", 1f);
            }

            // Plays for every Ring entry in any mission, including after the countdown has ended,
            // whenever SFXEnabled is 1.
            if (PlayerPrefs.GetInt("SFXEnabled") == 1)
            {
                Instantiate(gameManager.collectSound);
            }
		}
	}

    void countDown()
    {
        // Pre-decrement: from 5 the first four ticks leave 4, 3, 2, 1 and reschedule; the fifth
        // leaves 0 and ends. counterText is updated after either branch.
        if (--secondsLeft > 0)
        {
            Invoke("countDown", 1f);
        }
        else
        {
            // secondsLeft is now 0, so later entries in OnTriggerEnter no longer start a
            // countdown.
            Invoke("tutorialCompleted", 1f);

            mission4.GetComponent<Animator>().SetTrigger("hide");
        }

        counterText.text = secondsLeft.ToString();
    }

    void OnTriggerExit(Collider other)
    {
        // A ring leaving during mission 4 pauses the countdown. secondsLeft is kept, so re-entry
        // resumes from there.
        if (currentMission == 4 && other.gameObject.tag == "Ring")
        {
            CancelInvoke("countDown");
        }
    }

    void tutorialCompleted()
    {
        gameManager.setPlayTutorialGravity(true);
        completed.SetActive(true);
    }
}
