/*
 * Component carrying only a target number, 1 unless set in the Inspector.
 */
using UnityEngine;

public class Target : MonoBehaviour {

	public int targetNumber=1;

}
