using UnityEngine;

/*
 * class for storing leaderboard id related to the game
 * */


public class LeaderboardData{

	public string leaderboardId = string.Empty;

	/// <summary>
	/// RankingInitialize looks entries up by level number.
	/// </summary>
	public LeaderboardData(string leaderboardId){
		this.leaderboardId = leaderboardId;
	}
}
