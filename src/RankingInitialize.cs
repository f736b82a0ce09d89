/*
 * Shows the leaderboard for the current level: the platform overlay on iPhone, an in-game panel
 * elsewhere.
 */
using UnityEngine;
using Trollpants.CloudOnce;



public class RankingInitialize : MonoBehaviour {

	public GameObject rankingPanel;

	public void showRanking(){

		if (Application.platform == RuntimePlatform.IPhonePlayer) {
				
			GameManager gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
			// gameManager.levelNo indexes the leaderboards collection directly.
			Cloud.Leaderboards.ShowOverlay (CloudServicesIntegration.leaderboards [gameManager.levelNo].leaderboardId);

		} else {
					rankingPanel.SetActive (true);
				}

		}


	}
