/*
 * An empty MonoBehaviour that TapsellObject attaches to its persistent game object.
 */
using UnityEngine;

public class TapsellWrapper : MonoBehaviour {

}
