/*
 * Shows one level-select entry's state from PlayerPrefs. A saved key of levelName plus
 * "_highscore" unlocks the entry and shows its star count; without that key, the stars, shadow and
 * ring are hidden and the lock image shows. Start must capture star1's sprite before getDetails
 * runs, because that sprite is reused as the empty star.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelDetails : MonoBehaviour {

	public string levelName = string.Empty;
	private int stars;
	public GameObject ring;
	public Image star1, star2, star3, starsShadow;
	public GameObject levelLocked;
	private Sprite blueStar;
	public Sprite goldStar;

	void Start () {
	
		blueStar = star1.sprite;

		getDetails ();
	}

	/// <summary>
	/// Gets the details of the level.
	/// </summary>
	public void getDetails(){
	
		if (PlayerPrefs.HasKey (levelName + "_highscore")) {
			// PlayerPrefs.GetInt returns 0 when the "_stars" key is absent, which leads to the
			// all-blue case.
			stars = PlayerPrefs.GetInt (levelName + "_stars");

			// Locking The Levels
			star1.gameObject.SetActive (true);
			star2.gameObject.SetActive (true);
			star3.gameObject.SetActive (true);

			// Any star count outside 0–3 reaches the default branch and leaves the sprites as they
			// are.
			switch (stars) {
			case 0:
				star1.sprite = blueStar;
				star2.sprite = blueStar;
				star3.sprite = blueStar;
				break;
			case 1:
				star1.sprite = goldStar;
				break;
			case 2:
				star1.sprite = goldStar;
				star2.sprite = goldStar;
				break;
			case 3:
				star1.sprite = goldStar;
				star2.sprite = goldStar;
				star3.sprite = goldStar;
				break;
			default:
				break;
			}

			starsShadow.gameObject.SetActive (true);

			if (stars > 0) {
				ring.SetActive (true);
			} else {
				ring.SetActive (false);
			}

			// Locking The Levels
			levelLocked.GetComponent<Image> ().enabled = false;
			GetComponent<Image> ().enabled = true;


		} else {
			stars = 0;
			// Locking The Levels
			star1.gameObject.SetActive (false);
			star2.gameObject.SetActive (false);
			star3.gameObject.SetActive (false);

			starsShadow.gameObject.SetActive (false);
			ring.SetActive (false);

			// Locking The Levels
			levelLocked.GetComponent<Image> ().enabled = true;
			GetComponent<Image> ().enabled = false;
		}



	}
}
