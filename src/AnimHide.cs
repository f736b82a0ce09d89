/*
 * Deactivates its game object and sets MapManager.doBack to true when hide runs.
 */
using UnityEngine;

public class AnimHide : MonoBehaviour {

    public void hide()
    {
        gameObject.SetActive(false);
        MapManager.doBack = true;
    }
}
