/*
 * Builds a TapsellObject game object that survives scene loads, adds a TapsellWrapper to it, and
 * exposes both.
 */
using UnityEngine;

public class TapsellObject
{
    public TapsellWrapper wrapper;
    public GameObject gameObject;

    public TapsellObject()
    {
        gameObject = new GameObject("TapsellObject");
        Object.DontDestroyOnLoad(gameObject);
        wrapper = gameObject.AddComponent<TapsellWrapper>();
    }
}
