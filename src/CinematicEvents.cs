/*
 * Hooks for a cutscene Animator. On start it destroys the object named MainMusic. nextFrame
 * advances the animation only from three named states. The other methods load the Main scene, send
 * each fish away after a random delay and fade the ring glow.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CinematicEvents : MonoBehaviour
{
    public Animator ringGlowAnim;

    public GameObject[] fishes;

    void Start()
    {
        Destroy(GameObject.Find("MainMusic"));
    }

	public void gotoMainMenu()
    {
        SceneManager.LoadScene("Main");
    }

    public void nextFrame()
    {
        Animator animator = GetComponent<Animator>();

        // Only layer 0 is checked. In any other state the trigger is not set and a message is
        // printed.
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("Frame 1")
            || animator.GetCurrentAnimatorStateInfo(0).IsName("Frame sleep")
            || animator.GetCurrentAnimatorStateInfo(0).IsName("Frame 3 idle"))
        {
            animator.SetTrigger("nextFrame");
        }
        else
        {
            print("Next frame is not working here");
        }
    }

    public void getFishesAway()
    {
        for (int i = 0; i < fishes.Length; i++)
        {
            // Each fish must carry a FishMapAI. Each gets its own random delay from 0 to 0.5, so
            // they do not all leave at once.
            fishes[i].GetComponent<FishMapAI>().getAway(Random.Range(0f, 0.5f));
        }
    }

    public void hideRingGlow()
    {
        ringGlowAnim.SetTrigger("Disapear");
    }
}
