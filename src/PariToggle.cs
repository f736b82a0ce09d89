/*
 * Deactivates its own game object on Awake when VersionCheck.bazaarRelease is true.
 */
using UnityEngine;

public class PariToggle : MonoBehaviour 
{
    public GameObject obj;

    void Awake()
    {
        if (VersionCheck.bazaarRelease)
        {
            gameObject.SetActive(false);
        }
    }
}
