/*
 * Fires the Animator's blink trigger forever, each time after a random 3 to 8 second delay.
 */
using UnityEngine;

public class Blink : MonoBehaviour
{
	void Start ()
    {
        Invoke("blink", UnityEngine.Random.Range(3f, 8f));
	}
	
	void blink ()
    {
        GetComponent<Animator>().SetTrigger("blink");

        Invoke("blink", UnityEngine.Random.Range(3f, 8f));
	}
}
