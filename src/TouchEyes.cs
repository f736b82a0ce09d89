using UnityEngine;

/// <summary>
/// Lives on the GameManager object in mine levels. After the remove-mine power-up sets removeMine,
/// the next tap on a mine removes it.
/// </summary>
public class TouchEyes : MonoBehaviour {

	public bool removeMine;
	// World units between the tap and a mine's centre that still hit the mine.
	private const float tapRadius = 1f;

	void Update () {
		if (removeMine && Input.GetMouseButtonDown (0)) {
			Vector3 point = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			GameObject[] mines = GameObject.FindGameObjectsWithTag ("mine");
			GameObject hit = null;
			float nearest = tapRadius;
			foreach (GameObject mine in mines) {
				point.z = mine.transform.position.z;
				float distance = Vector3.Distance (point, mine.transform.position);
				if (distance <= nearest) {
					nearest = distance;
					hit = mine;
				}
			}
			if (hit != null) {
				foreach (GameObject mine in mines) {
					mine.GetComponent<Bomb> ().turnOffAim ();
				}
				Destroy (hit);
				removeMine = false;
				GetComponent<GameManager> ().setPowerupButtonStatus ();
			}
		}
	}
}
