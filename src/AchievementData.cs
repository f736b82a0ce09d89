/*
 * Holds an id and a step count, set together by the constructor.
 */
using UnityEngine;

public class AchievementData{


	public string id;
	public int steps;

	public AchievementData (string id, int steps){
		this.id = id;
		this.steps = steps;

	}


	
}
