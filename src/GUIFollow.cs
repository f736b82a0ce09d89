using UnityEngine;

/// <summary>
/// Keeps a label (the sucked ring's countdown) on its target.
/// </summary>
public class GUIFollow : MonoBehaviour {

	public Transform target;

	void Update () {
		transform.position = target.position;
	}
}
