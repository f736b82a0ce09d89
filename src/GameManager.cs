/*
 * Runs one level of a ring-collecting physics game. It turns device tilt into gravity, pushes
 * rings with explosion forces on each pump tap, counts down a once-per-second timer and decides
 * between success and game over. The integer gameState gates almost every method: Start chooses a
 * tutorial or play state, pause and resume switch it, showResult and gameOver set end states, and
 * the continue methods restore play. Rings report in through adjustRingsNumber, and once every
 * non-black ring is in, showResult scores the run, awards stars, coins and unlocks, then saves.
 * Progress is kept in PlayerPrefs and SaveLoad.binarySave.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Soomla.Store;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using Trollpants.CloudOnce;

public class GameManager : MonoBehaviour {

	public int levelNo;
	public bool lastPartLevel;

	private float aspectRatio;

	public GameObject leftWall;
	public GameObject rightWall;
	public float wallPosition;
	public float maxTime = 60;
	public int maxTap = 100;
	public GameObject tutorialPanel;
	public GameObject scorePanel;
	public GameObject scoreStar2;
	public GameObject scoreStar3;
	public Text levelText;
	public Text scoreText;
	public GameObject pausePanel;
	public GameObject gameoverPanel;

	private GameObject soundManager;

	public GameObject ring;
	public List<Ring> rings;
	public int blackRings;

	private int ringsIn;

	Vector3 gravityVector;

	public float environmentScale = 1;

	public GameObject source1;
	public GameObject source2;
	public float power = 200;
	public float radius = 15;

	public bool hasPlayTutorial;
	public bool playTutorialNoGravity;

	public bool hasTutorial;
	public bool noGravityTutorial;
	public bool hasSecondaryTutorial;

	public bool hasTimeLimit;
	private float elapsedTime;
	private float timeBonus = 1;
	public Text timeText;

	public bool hasTapLimit;
	private int tapCount;
	public Text tapText;

	private GameObject leftParticle;
	private GameObject rightParticle;

	public GameObject collectSound;
	public GameObject starSound1;
	public GameObject starSound2;
	public GameObject starSound3;
	public GameObject gamoverSound;

	public Canvas ringTimeGUI;
	public Button showPowerupButton;
	public GameObject powerupPanel;
	private UnityEngine.DeviceType deviceType;
	private float ringRecoveryTime = 1;

	public static bool supportsGyro;

	/// <summary>
	/// Current phase, compared against the STATE_ constants below; most input, timer and
	/// end-of-level methods act only in STATE_PLAY or STATE_TUTORIAL_PLAY.
	/// </summary>
	private int gameState = STATE_PLAY;
	public static int STATE_PAUSE = 1;
	public static int STATE_COMPLETE = 2;
	public static int STATE_GAMEOVER = 3;
	public static int STATE_TUTORIAL = 4;
	public static int STATE_TUTORIAL_PLAY = 5;
	public static int STATE_PLAY = 0;
	/// <summary>
	/// Cause of the last game over, kept so the continue methods know whether to restore time
	/// (GAMEOVER_TIMEOUT) or just resume (GAMEOVER_BLACKRING).
	/// </summary>
	private int gameoverType;
	private static int GAMEOVER_TIMEOUT = 0;
	private static int GAMEOVER_TAPSOUT = 1;
	public static int GAMEOVER_BLACKRING = 2;
	public static int GAMEOVER_BLACKHOLE = 3;
	public static int GAMEOVER_EXPLOSION = 4;

	private ProgressBar progressBar;

	public int finalBonus;
	private bool usedRevive;
	private bool disablePumps;
	private bool isFreezeTime;

	void Awake(){
		// Removes any menu music object left from the previous scene, if one is found.
		Destroy (GameObject.Find ("MainMusic"));

		// On the very first run the counter is created as 1 and then immediately raised, so it
		// reads 2 after the first level load.
		if (!PlayerPrefs.HasKey ("levelsPlayed")) {
			PlayerPrefs.SetInt ("levelsPlayed", 1);
		}
		int levelsPlayed = PlayerPrefs.GetInt ("levelsPlayed");
		PlayerPrefs.SetInt ("levelsPlayed", levelsPlayed + 1);
		if(!PlayerPrefs.HasKey("totalScore")) {
			PlayerPrefs.SetInt ("totalScore", 0);
		}
	}

	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Analytics.CustomEvent ("tries", new Dictionary<string, object>{ { "level", levelNo } });
		PlayerPrefs.SetInt ("LastPlayedLevel", levelNo);
		OneSignal.SendTag ("lastPlayedLevel", levelNo.ToString ());

		// Layer pairs that must not collide; Start later adds the pair (0, 9).
		Physics.IgnoreLayerCollision (11, 12);
		Physics.IgnoreLayerCollision (0, 13);
		Physics.IgnoreLayerCollision (13, 13);
		aspectRatio = Screen.width / (float)Screen.height;
		// Walls are placed relative to a 9:16 portrait screen: aspect 0.5625 gives x = ±6, and a
		// wider 0.75 screen gives ±8.
		wallPosition = aspectRatio * 6f / 0.5625f;
		leftWall.transform.position = new Vector3 (-wallPosition, 0, 0);
		rightWall.transform.position = new Vector3 (wallPosition, 0, 0);
		// Only matters until Update runs in a play state, since Update rewrites gravity every
		// frame there.
		Physics.gravity *= environmentScale;

		Camera.main.transparencySortMode = TransparencySortMode.Orthographic;

		//tutorial play
		if (hasPlayTutorial) {
			gameState = STATE_TUTORIAL_PLAY;
			playTutorialNoGravity = true;
		} else if (hasTutorial) {
			gameState = STATE_TUTORIAL;
			// STATE_TUTORIAL is not a play state, so Update never overwrites this zero gravity
			// while the tutorial is shown.
			if (noGravityTutorial) {
				Physics.gravity = Vector3.zero;
			}
		} else {
			gameState = STATE_PLAY;
		}

		if (hasTimeLimit) {
			// Splits the limit into minutes and seconds, e.g. maxTime 90 shows "1:30".
			int timeSeconds = (int)maxTime % 60;
			int timeMinutes = (int)maxTime / 60;
			timeText.text = string.Format ("{0:D}:{1:D2}", timeMinutes, timeSeconds);
			timeText.transform.parent.gameObject.SetActive (true);
		}
		// The progress bar is looked up only outside tutorial play; calcTime uses it whenever it
		// runs in STATE_PLAY.
		if (gameState != STATE_TUTORIAL_PLAY) {
			progressBar = GameObject.Find ("ProgressBar").GetComponent<ProgressBar> ();
		}

		// Drives the countdown once per second; Invoke timing follows Time.timeScale, so pausing
		// also halts it.
		InvokeRepeating ("calcTime", 1, 1);

		if(hasTapLimit){
			tapText.text = maxTap.ToString();
			tapText.transform.parent.gameObject.SetActive (true);

			// With no time panel shown, the tap panel is moved to the time panel's x position to
			// take its slot.
			if (!hasTimeLimit) {
				Vector3 position = tapText.rectTransform.parent.position;
				position.x = timeText.rectTransform.parent.position.x;
				tapText.rectTransform.parent.position = position;
			}
		}

		leftParticle = GameObject.Find ("Left Particle");
		rightParticle = GameObject.Find ("Right Particle");

		soundManager = GameObject.Find ("SoundManager");
		print("sound: "+PlayerPrefs.GetInt("MusicEnabled"));
		if(PlayerPrefs.GetInt("MusicEnabled") ==1){
			soundManager.GetComponent<AudioSource> ().Play ();
		}

		MapManager.showStarterPack = true;
		Physics.IgnoreLayerCollision (0, 9);
	}

	// Update is called once per frame
	void Update () {

		// The Escape key (Android back button) pauses only from a play state.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (gameState == STATE_PLAY || gameState == STATE_TUTORIAL_PLAY) {
				pause ();
			}
		}
		if (gameState == STATE_PLAY || gameState == STATE_TUTORIAL_PLAY) {
			if (SystemInfo.supportsAccelerometer) {
				if (!playTutorialNoGravity) {
					// Tilt sets gravity each frame, e.g. a phone held upright reads about (0, -1,
					// 0) and gives (0, -14, 0) at scale 1.
					Physics.gravity = Input.acceleration * 14 * environmentScale;
				} else {
					Physics.gravity = Vector3.zero;
				}
			} else {
				if (!playTutorialNoGravity) {
					// Devices without an accelerometer get fixed downward gravity instead.
					Physics.gravity = new Vector3 (0, -9.8f * environmentScale, 0);
				} else {
					Physics.gravity = Vector3.zero;
				}
			}

		}

	}

	public void setPlayTutorialGravity(bool hasGravity){
		playTutorialNoGravity = !hasGravity;
	}


	/// <summary>
	/// Called with +1 when a ring lands and -1 when one leaves; targetNumber selects the
	/// "fireExplosion" particle object to play for that target.
	/// </summary>
	public void adjustRingsNumber(int i, int targetNumber = 1){
		if (i < 0) {
			// A ring leaving cancels a success that may be pending from the 0.65 s delay below, so
			// the level is not completed after losing a ring.
			CancelInvoke ("showResult");
		} else {
			GameObject.Find ("fireExplosion" + targetNumber).GetComponent<ParticleSystem> ().Play ();
			if (PlayerPrefs.GetInt ("SFXEnabled") == 1) {
				GameObject collectSoundObj = Instantiate (collectSound);
				Destroy (collectSoundObj, 2.6f);
			}
		}

		ringsIn += i;
		print (ringsIn);

		// Success needs every non-black ring in and plain play state, e.g. 10 rings with 2 black
		// needs ringsIn of 8.
		if (ringsIn == rings.Count - blackRings && gameState == STATE_PLAY) {
			// Forces normal downward gravity so tilt no longer moves rings during the result
			// delay.
			Physics.gravity = new Vector3 (0, -9.81f, 0);
			print ("success");
			Invoke ("showResult", 0.65f);
		}
	}

	/// <summary>
	/// Counts a tap while in a play state, stopping at maxTap and not counting while time is
	/// frozen.
	/// </summary>
	void calcTaps(){
		if(gameState == STATE_PLAY  || gameState == STATE_TUTORIAL_PLAY){
			if (maxTap > tapCount && !isFreezeTime) {
				tapCount++;
			}
		}
	}

	/// <summary>
	/// Runs each second through InvokeRepeating and once directly after a time continue. It
	/// advances elapsedTime, refreshes the clock and progress bar, and ends the game on a time
	/// limit once no time is left.
	/// </summary>
	void calcTime(){

		if(gameState == STATE_PLAY){
			// After elapsedTime reaches maxTime this branch stops, so later ticks go to the
			// timeout check and do not count further.
			if (maxTime - elapsedTime > 0) {
				elapsedTime++;

				int timeLeft = (int)(maxTime - elapsedTime);
				if (hasTimeLimit) {
					int timeSeconds = timeLeft % 60;
					int timeMinutes = timeLeft / 60;
					timeText.text = string.Format ("{0:D}:{1:D2}", timeMinutes, timeSeconds);

					// From 9 seconds left the hurry-up text is triggered to blink, unless its
					// animator is already in the blink state.
					if (timeLeft < 10) {
						if (!GameObject.Find ("HurryUp text").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("HurryUp_Blink")) {
							GameObject.Find ("HurryUp text").GetComponent<Animator> ().SetTrigger ("blink");
						}
					}
				}

				// Fraction of time remaining, e.g. 45 of 60 seconds left gives 0.75.
				timeBonus = (maxTime - elapsedTime) / maxTime;

				progressBar.setTarget (timeBonus);

			} else if (hasTimeLimit) {
				gameOver (GAMEOVER_TIMEOUT);
			}
		}
	}

	/// <summary>
	/// Only pauses from a play state, so repeated calls while paused change nothing.
	/// </summary>
	public void pause(){
		if (gameState == STATE_PLAY || gameState == STATE_TUTORIAL_PLAY ) {
			gameState = STATE_PAUSE;
			// Sets time scale to a tiny positive value, which stops timed Invokes and physics in
			// practice.
			Time.timeScale = 0.00000001f;
			soundManager.GetComponent<AudioSource> ().Pause ();
			pausePanel.SetActive (true);
			Resources.UnloadUnusedAssets ();
			GC.Collect ();
		}
	}

	public void resume(){
		// Resume always returns to plain play or tutorial play depending on hasPlayTutorial,
		// whatever state was active before.
		if (!hasPlayTutorial) {
			gameState = STATE_PLAY;
		} else {
			gameState = STATE_TUTORIAL_PLAY;
		}
		pausePanel.SetActive (false);
		Time.timeScale = 1;
		if(PlayerPrefs.GetInt("MusicEnabled") ==1){
			soundManager.GetComponent<AudioSource> ().Play ();
		}
	}

	public void skipLevel(){
		showResult ();
	}

	/// <summary>
	/// Ends the level with a win. It scores from remaining time, picks 1 to 3 stars, updates
	/// highscores, stars and leaderboards, unlocks the next level and items, gives a heart and
	/// coins, then saves.
	/// </summary>
	void showResult(){
		gameState = STATE_COMPLETE;
		Screen.sleepTimeout = SleepTimeout.SystemSetting;

		//check for slomo
		setGameSpeed (1);

		soundManager.GetComponent<AudioSource>().volume = 0.5f;
		levelText.text = string.Format (LanguageManager.languageClass.getString("level"), levelNo);

		int bonus = 1000;

		// Time score: with maxTime 60 and elapsedTime 20, 40/60 × 2500 = 1666.67 rounds up to
		// 1667; the clamp keeps it within 0 to 2500.
		int timeBonusCalc = (int)(Mathf.Ceil ((maxTime - elapsedTime) / maxTime * 2500));

		int totalScore = Mathf.Clamp (timeBonusCalc, 0, 2500);
		print ("score: " + totalScore);
		int stars = 0;

		// Star thresholds: 1000 or less is one star, under 1875 two, otherwise three; 1667 gives
		// two stars.
		if (totalScore <= 1000) {
			print ("*");
			scoreStar2.SetActive (false);
			scoreStar3.SetActive (false);
			if (PlayerPrefs.GetInt ("SFXEnabled") == 1) {
				Instantiate (starSound1);
			}
			stars = 1;
		} else if (totalScore < 1875) {
			print ("* *");
			scoreStar3.SetActive (false);
			if (PlayerPrefs.GetInt ("SFXEnabled") == 1) {
				Instantiate (starSound2);
			}
			stars = 2;
		} else {
			print ("* * *");
			if (PlayerPrefs.GetInt ("SFXEnabled") == 1) {
				Instantiate (starSound3);
			}
			stars = 3;
		}

		// Every win adds a flat 1000, so 1667 becomes 2667 on screen.
		totalScore += bonus;
		scoreText.text = totalScore.ToString ();

		print ("Time bonus: " + timeBonusCalc + " - " + elapsedTime);

		if (totalScore > PlayerPrefs.GetInt (SceneManager.GetActiveScene ().name+"_highscore")) {
			PlayerPrefs.SetInt ("Level"+levelNo+"_highscore", totalScore);
			print("Level"+levelNo+"New highscore: " + PlayerPrefs.GetInt (SceneManager.GetActiveScene ().name+"_highscore"));
			int totalHighscore = 0;
			// Total of all level highscores; levels never played have no key and add 0.
			for (int i =  1; i <= VersionCheck.levelCount; i++) {
				totalHighscore += PlayerPrefs.GetInt ("Level"+ i + "_highscore");
			}
			print ("total highscore: " + totalHighscore);

			//submit total highscore to leaderboard
			if (!VersionCheck.bazaarRelease) {
				Leaderboards.totalHighscores.SubmitScore (totalHighscore, null);
			}
		}

		int starsColected = PlayerPrefs.GetInt (SceneManager.GetActiveScene().name+"_stars");
		// Stars are only raised, never lowered, and the map is told the difference, e.g. 1 saved
		// and 3 earned adds 2.
		if (stars > starsColected) {
			MapManager.haveNewStars = true;
			MapManager.newStars += (stars - starsColected);
			PlayerPrefs.SetInt (SceneManager.GetActiveScene().name+"_stars", stars);
		}

		// Creates the next level's highscore and star entries once, with 0, leaving existing
		// entries untouched on replays.
		if (!lastPartLevel && !PlayerPrefs.HasKey("Level"+(levelNo+1)+"_highscore")) {
			PlayerPrefs.SetInt ("Level"+(levelNo+1)+"_highscore", 0);
			PlayerPrefs.SetInt ("Level"+(levelNo+1)+"_stars", 0);
			OneSignal.SendTag ("lastUnlockedLevel", (levelNo+1).ToString ());
		}

		unlockItems ();
		addLife ();

		scorePanel.SetActive (true);
		// Coin reward is a twentieth of the score with integer division, e.g. 2667 gives 133.
		finalBonus = totalScore / 20;
		GameObject.Find ("Bonus Text").GetComponent<Text> ().text = "+" + finalBonus;
		print ("bonus: "+finalBonus);
		StoreInventory.GiveItem ("currency_coin", finalBonus);

		//submit score to leaderboard
		if (!VersionCheck.bazaarRelease) {
			Cloud.Leaderboards.SubmitScore (CloudServicesIntegration.leaderboards [levelNo].leaderboardId, totalScore, null);
			if (totalScore > CloudServicesIntegration.getLevelHighscore (levelNo)) {
				CloudServicesIntegration.setLevelHighscore (levelNo, totalScore);
			}
		}

		SaveLoad.binarySave ();
	}

	/// <summary>
	/// Grants each powerup once at its level: the PlayerPrefs flag stops repeats, 3 items are given
	/// and mirrored to the cloud count, the unlock panel is told which item to show, and the map's
	/// back action is turned off. Achievements for levels 2, 10 and 36 are requested on every
	/// qualifying win.
	/// </summary>
	void unlockItems(){
		if (levelNo == 2) {
			if (!PlayerPrefs.HasKey ("freezeUnlocked")) {
				PlayerPrefs.SetInt ("isItemUnlocked", 1);
				UnlockItemPanel.itemToUnlock = Powerups.FREEZE_RING_LIQUID_POWERUP;
				StoreInventory.GiveItem ("soomla_freeze", 3);
				PlayerPrefs.SetInt ("freezeUnlocked", 1);

				Trollpants.CloudOnce.CloudVariables.freezeCount = 3;

				MapManager.doBack = false;
			}
			if (!VersionCheck.bazaarRelease) {
				Achievements.journeyBegins.Unlock (null);
			}
		}
		if (levelNo == 7 && !PlayerPrefs.HasKey ("ringDragUnlocked")) {
			PlayerPrefs.SetInt ("isItemUnlocked", 1);
			UnlockItemPanel.itemToUnlock = Powerups.DRAG_RINGS_POWERUP;
			StoreInventory.GiveItem ("soomla_drag_rings", 3);
			PlayerPrefs.SetInt ("ringDragUnlocked", 1);

			Trollpants.CloudOnce.CloudVariables.dragCount = 3;

			MapManager.doBack = false;
		}
		if (levelNo == 10) {
			if (!PlayerPrefs.HasKey ("stopBlackRingsUnlocked")) {
				PlayerPrefs.SetInt ("isItemUnlocked", 1);
				UnlockItemPanel.itemToUnlock = Powerups.STOP_BLACK_RINGS;
				StoreInventory.GiveItem ("soomla_stop_black_rings", 3);
				PlayerPrefs.SetInt ("stopBlackRingsUnlocked", 1);

				Trollpants.CloudOnce.CloudVariables.stopBlackCount = 3;

				MapManager.doBack = false;
			}
			if (!VersionCheck.bazaarRelease) {
				Achievements.ringHunter.Unlock (null);
			}
		}
		if (levelNo == 30 && !PlayerPrefs.HasKey ("ringRecoveryUnlocked")) {
			PlayerPrefs.SetInt ("isItemUnlocked", 1);
			UnlockItemPanel.itemToUnlock = Powerups.RING_RECOVERY_POWERUP;
			StoreInventory.GiveItem ("soomla_speed_up_ring_recovery", 3);
			PlayerPrefs.SetInt ("ringRecoveryUnlocked", 1);

			Trollpants.CloudOnce.CloudVariables.recoveryCount = 3;

			MapManager.doBack = false;
		}
		// Level 36 awards its achievement only if completed in under 15 counted seconds.
		if (levelNo == 36 && elapsedTime < 15 && !VersionCheck.bazaarRelease) {
			Achievements.ringMania.Unlock(null);
		}
		if (levelNo == 41 && !PlayerPrefs.HasKey ("stopPumpsUnlocked")) {
			PlayerPrefs.SetInt ("isItemUnlocked", 1);
			UnlockItemPanel.itemToUnlock = Powerups.STOP_PUMPS;
			StoreInventory.GiveItem ("soomla_stop_pumps", 3);
			PlayerPrefs.SetInt ("stopPumpsUnlocked", 1);

			Trollpants.CloudOnce.CloudVariables.stopPumpsCount = 3;

			MapManager.doBack = false;
		}
		if (levelNo == 50 && !PlayerPrefs.HasKey ("removeMineUnlocked")) {
			PlayerPrefs.SetInt ("isItemUnlocked", 1);
			UnlockItemPanel.itemToUnlock = Powerups.REMOVE_MINE;
			StoreInventory.GiveItem ("soomla_remove_mine", 3);
			PlayerPrefs.SetInt ("removeMineUnlocked", 1);

			Trollpants.CloudOnce.CloudVariables.removeBombsCount = 3;

			MapManager.doBack = false;
		}
	}

	/// <summary>
	/// Restores normal time first so the fade animation and the delayed load run even when called
	/// from the paused state.
	/// </summary>
	public void showLevelSelection(){
		Time.timeScale = 1;
		GameObject.Find ("Black Screen").GetComponent<Animator>().SetTrigger("FadeOut");
		Invoke("loadLevelSelection", 0.5f);
	}

	void loadLevelSelection(){
		SceneManager.LoadScene("scroll map");
	}

	/// <summary>
	/// Only acts from STATE_PLAY, so a second cause arriving after the first is ignored.
	/// </summary>
	public void gameOver(int gameoverType){

		if (gameState == STATE_PLAY) {

			gameState = STATE_GAMEOVER;
			this.gameoverType = gameoverType;
			Screen.sleepTimeout = SleepTimeout.SystemSetting;

			//check for slomo
			setGameSpeed (1);

			soundManager.GetComponent<AudioSource>().volume = 0.5f;

			// Explosions play no game over sound here.
			if (PlayerPrefs.GetInt ("SFXEnabled") == 1 && gameoverType != GAMEOVER_EXPLOSION) {
				Instantiate (gamoverSound);
			}
			gameoverPanel.SetActive (true);

			if (gameoverType == GAMEOVER_TIMEOUT) {
				GameObject.Find ("Gameover Message").GetComponent<Text> ().text = LanguageManager.languageClass.getString ("timeOver");

				// Rings still missing for the offer text, e.g. 10 rings, 2 black and 5 in leaves
				// 3.
				int ringsLeft = rings.Count - blackRings - ringsIn;
				GameObject.Find ("Offer Text").GetComponent<Text> ().text = string.Format (LanguageManager.languageClass.getString ("15secOfferVideo"), ringsLeft);
				GameObject.Find ("HurryUp text").GetComponent<Animator> ().SetTrigger ("stop");

			} else if (gameoverType == GAMEOVER_BLACKRING) {
				GameObject.Find ("Gameover Message").GetComponent<Text> ().text = LanguageManager.languageClass.getString ("blackRingCollected");
				int ringsLeft = rings.Count - blackRings - ringsIn;
				GameObject.Find ("Offer Text").GetComponent<Text> ().text = string.Format (LanguageManager.languageClass.getString ("discardOfferVideo"), ringsLeft);

			} else if (gameoverType == GAMEOVER_BLACKHOLE) {
				// Black hole and explosion losses hide the continue offer, so only timeout and
				// black ring losses can be continued.
				GameObject.Find ("Offer Panel").SetActive (false);
				GameObject.Find ("Gameover Message").GetComponent<Text> ().text = LanguageManager.languageClass.getString ("lostRing");

			} else if (gameoverType == GAMEOVER_EXPLOSION) {
				GameObject.Find ("Offer Panel").SetActive (false);
				GameObject.Find ("Gameover Message").GetComponent<Text> ().text = LanguageManager.languageClass.getString ("mineExploded");

			}
			// An explosion delays the panel by one second; other causes show it at once.
			if (gameoverType == GAMEOVER_EXPLOSION) {
				Invoke ("showGameOverPanel", 1f);
			} else {
				showGameOverPanel ();
			}
			// Gravity is cleared so rings stop falling while the panel is shown.
			Physics.gravity = Vector3.zero;

			SaveLoad.binarySave ();
		}
	}

	void showGameOverPanel(){
		gameoverPanel.GetComponent<Animator>().SetTrigger("show");
	}

	/// <summary>
	/// When no hearts are left, schedules a notification for the moment SaveLoad.checkLives
	/// reports; on Android any earlier one with the same text is cancelled first.
	/// </summary>
	public void generateNotification(){
		if (SaveLoad.hearts.heartsLeft == 0) {
			if (Application.platform == RuntimePlatform.Android) {
				NotificationManager.CancelScheduledNotification (NotificationManager.HEALTH_RECOVERED_NOTIFICATION_TEXT);
			}
			NotificationManager.ScheduleNotification (NotificationManager.HEALTH_RECOVERED_NOTIFICATION_TEXT, DateTime.Now.AddSeconds (SaveLoad.checkLives ()));
		}
	}

	void OnApplicationQuit(){
		generateNotification ();
	}

	/// <summary>
	/// Unity calls this both when the app goes to the background and when it returns; pause only
	/// acts from a play state, so the second call does nothing.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		generateNotification ();
		print ("application paused");
		pause ();
	}

	public void showTutorial(){
		gameState = STATE_TUTORIAL;
	}

	public void hideTutorial(){
		gameState = STATE_PLAY;
		Destroy (tutorialPanel, 1);
	}

	void deactiveTutorial(){
		tutorialPanel.SetActive (false);
	}

	/// <summary>
	/// Pre-increments levelNo, so level 4 loads scene "Level5".
	/// </summary>
	void nextLevel(){
		SceneManager.LoadScene ("Level" + (++levelNo));
	}


	/// <summary>
	/// Positive dir pushes from source1 with the right particle, otherwise from source2 with the
	/// left; the particle plays even outside play states.
	/// </summary>
	public void pump(int dir){
		Vector3 sourceVector;
		if (dir > 0) {
			sourceVector = source1.transform.position;
			rightParticle.GetComponent<ParticleSystem> ().Play ();
		} else {
			sourceVector = source2.transform.position;
			leftParticle.GetComponent<ParticleSystem> ().Play ();
		}

		if (gameState == STATE_PLAY || gameState == STATE_TUTORIAL_PLAY) {
			// The secondary tutorial hides once three taps were counted before this one.
			if (hasSecondaryTutorial && tapCount > 2 && tutorialPanel.activeInHierarchy) {
				tutorialPanel.SetActive (false);
			}
			if (hasTapLimit) {
				// With a tap limit, rings are only pushed while taps remain.
				if (maxTap - tapCount > 0) {
					calcTaps ();
					for (int i = 0; i < rings.Count; i++) {
						// Rings already in a hollow are not pushed; collected rings get 15% of the
						// force, e.g. 30 when power is 200.
						if (!rings [i].enteredHollow) {
							if (!rings [i].IsCollected) {
								rings [i].GetComponent<Rigidbody> ().AddExplosionForce (power, sourceVector, radius);
							} else {
								rings [i].GetComponent<Rigidbody> ().AddExplosionForce (power * 0.15f, sourceVector, radius);
							}
						}
					}
				}
			} else {
				calcTaps ();
				for (int i = 0; i < rings.Count; i++) {
					if (!rings [i].enteredHollow) {
						if (!rings [i].IsCollected) {
							rings [i].GetComponent<Rigidbody> ().AddExplosionForce (power, sourceVector, radius);
						} else {
							rings [i].GetComponent<Rigidbody> ().AddExplosionForce (power * 0.15f, sourceVector, radius);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Adds one heart unless hearts are infinite.
	/// </summary>
	public void addLife(){
		if (!SaveLoad.hearts.isInfinit) {
			SaveLoad.adjustHeart (1);
		}
	}

	public void showEnergyPacks(){
		Time.timeScale = 1;
		GameObject.Find ("Black Screen").GetComponent<Animator>().SetTrigger("FadeOut");
		generateNotification ();
		Invoke ("loadEnergyPacks", 1f);
	}

	void loadEnergyPacks(){
		SceneManager.LoadScene("Store Energy Packs");
	}

	public int getGameState(){
		return gameState;
	}

	/// <summary>
	/// Sets time scale and matches every AudioSource pitch to it; showResult and gameOver call it
	/// with 1 to leave any slow motion.
	/// </summary>
	public void setGameSpeed(float speed){
		Time.timeScale = speed;
		AudioSource[] allAudio = FindObjectsOfType<AudioSource>();
		foreach( AudioSource au in allAudio ){ 
			au.pitch = speed;
		} 
	}

	public void setPowerupButtonStatus(){
		if (showPowerupButton.GetComponent<InitUsePowerups> ().isAvailable ()) {
			showPowerupButton.GetComponent<Button> ().interactable = true;
		} else {
			showPowerupButton.GetComponent<Button> ().interactable = false;
		}
	}

	public void showPowerupPanel(){
		if (gameState == STATE_PLAY) {
			if (!showPowerupButton.GetComponent<InitUsePowerups> ().showStatus) {
				GameObject.Find ("PowerupPanel_new").GetComponent<Animator> ().SetTrigger ("show");
				showPowerupButton.GetComponent<InitUsePowerups> ().showStatus = true;
			} else {
				GameObject.Find ("PowerupPanel_new").GetComponent<Animator> ().SetTrigger ("hide");
				showPowerupButton.GetComponent<InitUsePowerups> ().showStatus = false;
			}
		}
	}

	/// <summary>
	/// Subtracts 16 seconds when at least one gem is held and resumes play; the immediate calcTime
	/// tick counts one back, leaving 15 more.
	/// </summary>
	public void addSeconds(){
		if (StoreInventory.GetItemBalance ("currency_gem") >= 1) {
			elapsedTime -= 16;
		}
		gameState = STATE_PLAY;
		calcTime ();
		Physics.gravity = new Vector3 (0, -9.8f, 0);
	}

	/// <summary>
	/// Continues after a loss for one gem, swapping which of the two buttons is shown. For a
	/// timeout, elapsedTime 60 becomes 44 and calcTime makes it 45, leaving 15 of 60 seconds; a
	/// black ring loss just returns to play.
	/// </summary>
	public void continuePlayingByGems(GameObject useGemButton, GameObject notEnoughButton){
		if (StoreInventory.GetItemBalance ("currency_gem") >= 1) {
			if (gameoverType == GAMEOVER_TIMEOUT) {
				elapsedTime -= 16;
				gameState = STATE_PLAY;
				calcTime ();
				Physics.gravity = new Vector3 (0, -9.8f, 0);
			} else if (gameoverType == GAMEOVER_BLACKRING) {
				gameState = STATE_PLAY;
				Physics.gravity = new Vector3 (0, -9.8f, 0);
			}

			StoreInventory.TakeItem ("currency_gem", 1);

			gameoverPanel.GetComponent<Animator> ().SetTrigger ("hide");
			useGemButton.SetActive (true);
			notEnoughButton.SetActive (false);
			print ("game manager continued by gem..");
			usedRevive = true;
		} else {
			useGemButton.SetActive (false);
			notEnoughButton.SetActive (true);
			print ("game manager failed..");
		}
	}

	/// <summary>
	/// Same restoring steps as the gem path but without a cost check, for use after a rewarded
	/// video.
	/// </summary>
	public void continuePlayingByVideo(){
		if (gameoverType == GAMEOVER_TIMEOUT) {
			elapsedTime -= 16;
			gameState = STATE_PLAY;
			calcTime ();
			Physics.gravity = new Vector3 (0, -9.8f, 0);
		} else if (gameoverType == GAMEOVER_BLACKRING) {
			gameState = STATE_PLAY;
			Physics.gravity = new Vector3 (0, -9.8f, 0);
		}
		gameoverPanel.GetComponent<Animator> ().SetTrigger ("hide");
		print ("game manager continued by video..");
		usedRevive = true;
	}

	public float RingRecoveryTime{
		get { return ringRecoveryTime;}
		set{ ringRecoveryTime = value; }
	}

	public int RingsIn{
		get { return ringsIn;}
	}

	public bool DisablePumps{
		get { return disablePumps;}
		set{ disablePumps = value; }
	}

	public int TapCount{
		get{ return tapCount;}
	}

	/// <summary>
	/// Stops the countdown and tap counting until unfreezeTime runs.
	/// </summary>
	public void freezeTime(){
		CancelInvoke ("calcTime");
		isFreezeTime = true;
	}

	public void unfreezeTime(){
		// Restarts the once-per-second countdown with a one-second first delay.
		InvokeRepeating ("calcTime", 1, 1);
		isFreezeTime = false;
	}
}
