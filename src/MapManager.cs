/*
 * Runs the level-map scene. On Start, initMap fills in missing PlayerPrefs defaults, hides the
 * locks of unlocked map parts and picks how lives are shown: an infinite-energy countdown, a full
 * bar, or a refill timer that updates every second. It also recomputes the star total, scrolls to
 * the last played level and may open the guide, rate, starter-pack, powerup or item-unlock panels.
 * Static flags carry state across scene loads: other scenes set initLevel, initNextLevel,
 * haveNewStars and newStars before loading the map, and initMap and showPowerupSelection use them
 * and clear them. Every navigation method fades the "Black Screen" animator and loads the target
 * scene one second later through Invoke.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using System;
using Soomla.Store;

public class MapManager : MonoBehaviour {
	public Text lives;
	public Text newLifeTime;
	public Image infinityIcon;
	public int partCount;

	public GameObject[] lockGameObjects;
	public Text starsText;
	public static bool haveNewStars;
	/// <summary>
	/// Stars just earned. They are held back from the shown total and displayed as "+n" until the
	/// collect animation finishes.
	/// </summary>
	public static int newStars;
	public GameObject collectStar;
	public Text collectStarText;
	public GameObject collectParticle;
	public AudioClip collectSound;
	private int starsCount;

	/// <summary>
	/// These statics survive scene reloads, so each of showGuide, showRateRingMania and
	/// showStarterPack lets its panel open at most once per app run. doBack gates the Escape key.
	/// </summary>
	public static bool showGuide = true;
	private static bool showRateRingMania = true;
	public static bool showStarterPack = true;
	public static bool doBack = true;

	public ScrollRect scrollView;
	public RectTransform targetPosition;
	public GameObject buyLifePanel;
	public GameObject ratePanel;
	public GameObject levelSelectGuide;
	public GameObject detailsPanel;
	public GameObject inventoryPanel;
	/// <summary>
	/// When set, the map opens the panel for LastPlayedLevel on load. initNextLevel adds one to
	/// that level number.
	/// </summary>
	public static bool initLevel = false;
	public static bool initNextLevel = false;

	public GameObject itemUnlockPanel;
	public GameObject loadingFromCloudPanel;

	public GameObject starterPackPanel;
	public GameObject starterPackSuccessPanel;

	void Start(){
		initMap ();
	}

	public void initMap(){
		int sessionCount = PlayerPrefs.GetInt ("sessionCount");
		print ("SC: " + sessionCount);
		// The guide appears only in session 1, and the static flag stops it from reappearing when
		// the map reloads in the same run.
		if (sessionCount == 1 && showGuide) {
			levelSelectGuide.SetActive (true);
			showGuide = false;
			print ("This is happenning..");
		}
		if (!PlayerPrefs.HasKey ("showRateRingMania")) {
			PlayerPrefs.SetInt ("showRateRingMania", 1);
		}
		// The prompt fires on sessions 3, 6, 9 and so on. It stops for good once rateRingMania
		// stores 0 in the key.
		if (showRateRingMania && sessionCount % 3 == 0 && PlayerPrefs.GetInt ("showRateRingMania") == 1) {
			ratePanel.SetActive (true);
			showRateRingMania = false;
		}
		if (!PlayerPrefs.HasKey ("Level1_highscore")) {
			PlayerPrefs.SetInt ("Level1_highscore", 0);
		}
		// Part 1 has no lock, so part i maps to lockGameObjects[i - 2]. The array needs at least
		// partCount - 1 entries, and a lock stays visible until its key is nonzero.
		for (int i = 2; i <= partCount; i++) {
				if (!PlayerPrefs.HasKey ("part" + i + "_unlock")) {
					PlayerPrefs.SetInt ("part" + i + "_unlock", 0);
				}
				if (PlayerPrefs.GetInt ("part" + i + "_unlock") != 0) {
					lockGameObjects [i - 2].SetActive (false);
				}
		}
		if (!PlayerPrefs.HasKey ("MusicEnabled")) {
			PlayerPrefs.SetInt ("MusicEnabled", 1);
		}
		if (SaveLoad.hearts.isInfinit) {
			TimeSpan tempSpan = SaveLoad.checkInfinit ();
			// If one second or less of infinite energy is left, it is ended at once instead of
			// starting a countdown.
			if (tempSpan.TotalSeconds > 1) {
				lives.gameObject.SetActive (false);
				infinityIcon.gameObject.SetActive (true);
				newLifeTime.transform.parent.gameObject.SetActive (true);
				checkInfinityTime ();
			} else {
				SaveLoad.hearts.endInfinity ();
			}
		} else if (SaveLoad.hearts.isFull) {
			newLifeTime.transform.parent.gameObject.SetActive (false);
		} else if (!VersionCheck.bazaarRelease) {
			checkLife ();
			InvokeRepeating ("checkLife", 1f, 1f);
		}
		// Both branches rebuild the total from every LevelN_stars key instead of trusting the
		// stored starsCollected, then write the sum back.
		if (PlayerPrefs.HasKey ("starsCollected")) {
			starsCount = 0;
			print ("level count: " + VersionCheck.levelCount);
			for (int i = 0; i < VersionCheck.levelCount; i++) {
				starsCount += PlayerPrefs.GetInt ("Level" + (i + 1) + "_stars");
				print ("Level " + (i + 1) + ": " + PlayerPrefs.GetInt ("Level" + (i + 1) + "_stars"));
			}
				PlayerPrefs.SetInt ("starsCollected", starsCount);
				// Example: the levels sum to 10, newStars is 2 and there are 20 levels. The text
				// shows "8/60", the badge shows "+2", and 1.4 s later updateStars shows "10/60".
				starsText.text = (starsCount - newStars).ToString () + "/" + (VersionCheck.levelCount * 3).ToString ();
			print (starsText.text);
			OneSignal.SendTag ("starsCount", starsCount.ToString ());
			if (haveNewStars) {
				if (PlayerPrefs.GetInt ("SFXEnabled") == 0) {
					collectStar.GetComponent<AudioSource> ().enabled = false;
				}
				collectStar.SetActive (true);
				collectStarText.text = "+" + newStars;
				newStars = 0;
				Invoke ("updateStars", 1.4f);
			}

		} else {
			starsCount = 0;
			print ("level count: " + VersionCheck.levelCount);
			for (int i = 0; i < VersionCheck.levelCount; i++) {
				starsCount += PlayerPrefs.GetInt ("Level" + (i + 1) + "_stars");
				print ("Level " + i + " - stars:" + starsCount);
			}
			PlayerPrefs.SetInt ("starsCollected", starsCount);
			starsText.text = starsCount.ToString () + "/" + (VersionCheck.levelCount * 3).ToString ();
			OneSignal.SendTag ("starsCount", starsCount.ToString ());
			// Already in the total shown, so a later map load must not subtract them.
			newStars = 0;
		}

		float portion = 0;
		if (PlayerPrefs.HasKey ("LastPlayedLevel")) {
			int lastPlayedLevel = PlayerPrefs.GetInt ("LastPlayedLevel");
			print ("Level" + lastPlayedLevel + " Icon");
			GameObject gameObject = GameObject.Find ("Level" + lastPlayedLevel + " Icon");
			print ("local position: " + gameObject.GetComponent<RectTransform> ().anchoredPosition.x);
			print ("Rect width: " + gameObject.transform.parent.GetComponent<RectTransform> ().rect.width);
			GameObject levelBound = GameObject.Find ("Level Bound");
			// The icon's anchored x divided by the width of the "Level Bound" rect becomes the
			// normalized scroll position. Example: x 900 and width 3000 give 0.3. Both objects
			// must exist by those exact names.
			portion = gameObject.GetComponent<RectTransform> ().anchoredPosition.x / levelBound.GetComponent<RectTransform> ().rect.width;
			print ("Last Played Position: " + portion);
			scrollView.horizontalNormalizedPosition = portion;
		}
		if (haveNewStars) {
			// The 1.55 s delay lets the 1.4 s star update play before any level or unlock panel
			// opens.
			Invoke ("showPowerupSelection",1.55f);
			haveNewStars = false;
		} else {
			showPowerupSelection ();
		}
		// The starter pack is offered only after level 2 has stars, on every third level played,
		// if it was never bought, at most once per run, and only while no_ads is not owned.
		if (PlayerPrefs.GetInt ("Level2_stars") > 0 && PlayerPrefs.GetInt ("levelsPlayed") % 3 == 0 &&
		    !PlayerPrefs.HasKey ("boughtStarterPack") && showStarterPack && StoreInventory.GetItemBalance ("soomla_no_ads") == 0) {
			showStarterPack = false;
			starterPackPanel.SetActive (true);
		}
		// Requests a rewarded video ahead of time so that one is ready later.
		if (!InitializeFyber.isVideoAvailable ()) {
			InitializeFyber.RequestVideoAd ();
		}
	}

	private void showPowerupSelection(){
		if (initLevel) {
			// Example: LastPlayedLevel 4 with initNextLevel set gives "Level5". Both flags are
			// cleared afterwards, so this fires once per request.
			DetailsPanel.levelNameString = "Level" + (PlayerPrefs.GetInt ("LastPlayedLevel") + (initNextLevel ? 1 : 0));
			// When LastPlayedLevel is 1, the details panel for the level opens directly. For any
			// other level, the inventory panel opens.
			if (PlayerPrefs.GetInt ("LastPlayedLevel") == 1) {
				detailsPanel.GetComponent<DetailsPanel> ().show ("Level" + (PlayerPrefs.GetInt ("LastPlayedLevel") + (initNextLevel ? 1 : 0)));
			} else {
				inventoryPanel.SetActive (true);
			}
			initLevel = false;
			initNextLevel = false;
		}
		// isItemUnlocked is a one-shot flag. It is reset to 0 even when the panel's init returns
		// false and the panel stays hidden.
		if (PlayerPrefs.HasKey ("isItemUnlocked") && PlayerPrefs.GetInt ("isItemUnlocked") == 1) {
			if (itemUnlockPanel.GetComponent<UnlockItemPanel> ().init ()) {
				itemUnlockPanel.SetActive (true);
				if (PlayerPrefs.GetInt ("SFXEnabled") == 1) {
					itemUnlockPanel.GetComponent<AudioSource> ().Play ();
				}
			}
			PlayerPrefs.SetInt ("isItemUnlocked", 0);
		}
	}

	/// <summary>
	/// Adds to the stored total, not to the recomputed per-level sum, then plays the sound and
	/// particle effect and refreshes the text.
	/// </summary>
	public void addStars(int count){
		int stars = PlayerPrefs.GetInt ("starsCollected");
		PlayerPrefs.SetInt ("starsCollected", stars + count);
		starsCount = stars + count;
		updateStars ();
	}

	private void updateStars(){
		if (PlayerPrefs.GetInt ("SFXEnabled") == 1) {
			GameObject.Find ("SoundManager").GetComponent<AudioSource> ().PlayOneShot (collectSound);
		}
		collectParticle.SetActive (true);
		starsText.text = starsCount.ToString () + "/" + (VersionCheck.levelCount * 3).ToString ();
	}

	void Update(){
		// Escape leaves for the main menu unless another panel has cleared doBack. P only logs the
		// scroll position.
		if (Input.GetKeyDown (KeyCode.Escape) && doBack) {
			gotoMainMenu ();
		}
		if (Input.GetKeyDown (KeyCode.P)) {
			print (scrollView.horizontalNormalizedPosition);
		}
	}

	public void showInventory(){
		inventoryPanel.SetActive (true);
	}

	public void gotoMainMenu(){
		// The one-second delay lets the fade-out animation finish before the scene changes.
		GameObject.Find ("Black Screen").GetComponent<Animator>().SetTrigger("FadeOut");
		Invoke ("loadMainMenu", 1);
	}

	private void loadMainMenu(){
		SceneManager.LoadScene ("Main");
	}

	public void gotoTutorialLevel(){
		GameObject.Find ("Black Screen").GetComponent<Animator>().SetTrigger("FadeOut");
		Invoke ("loadTheLevel", 1);
	}

	private void loadTheLevel(){
		SceneManager.LoadScene ("Lesson1");
	}

	public void processInfinityFromStarterPack(){
		// A chain with 0.2 s steps: the one-day unlimited-energy item is bought first, and the
		// display switches to the infinity countdown afterwards.
		Invoke ("doPostProcess", 0.2f);
	}

	private void doPostProcess(){
		StoreInventory.BuyItem ("soomla_unlimited_energy_oneday_life", "bought with starter pack");
		Invoke ("doSecondPostProcess", 0.2f);
	}

	private void doSecondPostProcess(){
		// Stops the refill timer so it and checkInfinityTime don't both write newLifeTime.
		CancelInvoke ("checkLife");
		lives.gameObject.SetActive (false);
		infinityIcon.gameObject.SetActive (true);
		newLifeTime.transform.parent.gameObject.SetActive (true);
		checkInfinityTime ();
		// Hides the purchase wait overlay. An object named "IAP Wait" must be active for Find to
		// locate it.
		GameObject.Find ("IAP Wait").SetActive (false);
		starterPackPanel.GetComponent<Animator> ().SetTrigger ("hide");
		starterPackSuccessPanel.SetActive (true);
	}

	private void checkInfinityTime(){
		TimeSpan tempSpan = SaveLoad.checkInfinit ();
		// Above an hour the text shows "1d 3h" or "2h 15m". At an hour or less it shows minutes
		// and seconds, for example 125 s gives "2:05". It reschedules itself every second.
		if (tempSpan.TotalMinutes > 60) {
			if (tempSpan.Days > 0) {
				newLifeTime.text = tempSpan.Days + "d " + tempSpan.Hours + "h";
			} else {
				newLifeTime.text = tempSpan.Hours + "h " + tempSpan.Minutes + "m";
			}
			Invoke ("checkInfinityTime", 1f);
		} else {
			newLifeTime.text = string.Format ("{0:D}:{1:D2}", tempSpan.Minutes, tempSpan.Seconds);
			Invoke ("checkInfinityTime", 1f);
			// The next tick is scheduled before this check, so CancelInvoke is what stops it. The
			// lives counter then comes back through checkLife.
			if (tempSpan.TotalSeconds < 1) {
				infinityIcon.gameObject.SetActive (false);
				lives.gameObject.SetActive (true);
				newLifeTime.transform.parent.gameObject.SetActive (false);
				CancelInvoke ("checkInfinityTime");
				checkLife ();
			}
		}
	}

	public void checkLife(){
		if (!SaveLoad.hearts.isFull) {
			int heartsT = SaveLoad.checkLives ();
			// The value from checkLives is split as seconds. Example: 125 gives "2:05".
			int minutesT = heartsT / 60;
			int secondsT = heartsT % 60;
			newLifeTime.text = string.Format ("{0:D}:{1:D2}", minutesT, secondsT);
		}
		if (SaveLoad.hearts.isFull) {
			newLifeTime.transform.parent.gameObject.SetActive (false);
			// Once lives are full, the timer is hidden and the repeating call stops. The heart
			// count is still refreshed below.
			CancelInvoke ("checkLife");
		}
		lives.text = SaveLoad.hearts.heartsLeft.ToString ();
	}

	public void showBuyLifePanel(){
		// The buy panel opens only when lives aren't full. Otherwise the player goes straight to
		// the energy store.
		if (!SaveLoad.hearts.isFull) {
			buyLifePanel.SetActive (true);
		} else {
			gotoEnergyPacks ();
		}
	}

	public void addLife(){
		gotoEnergyPacks ();
	}

	public void gotoEnergyPacks(){
		GameObject.Find ("Black Screen").GetComponent<Animator>().SetTrigger("FadeOut");
		Invoke ("loadSEnergyPakcs", 1f);
	}

	private void loadSEnergyPakcs(){
		// The store reads returnScene to know which scene to go back to.
		StoreManager.returnScene = SceneManager.GetActiveScene ().name;
		SceneManager.LoadScene ("Store Energy Packs");
	} 

	public void gotoCurrencyPacks(){
		GameObject.Find ("Black Screen").GetComponent<Animator>().SetTrigger("FadeOut");
		Invoke ("loadCurrencyPacks", 1f);
	}

	private void loadCurrencyPacks(){
		StoreManager.returnScene = SceneManager.GetActiveScene ().name;
		SceneManager.LoadScene ("Store Currency Packs");
	} 

	public void gotoPowerupStore(){
		// Set before leaving so that, on return, the map reopens the panel for LastPlayedLevel.
		// initNextLevel is left as it is.
		initLevel = true;
		GameObject.Find ("Black Screen").GetComponent<Animator>().SetTrigger("FadeOut");
		Invoke ("loadPowerupStore", 1f);
	}

	private void loadPowerupStore(){
		StoreManager.returnScene = SceneManager.GetActiveScene ().name;
		SceneManager.LoadScene ("Store Powerups");
	} 

	public void rateRingMania(){
		// When bazaarRelease is set, an Android intent is built through JNI. It carries
		// ACTION_EDIT and a store details URI, is limited by setPackage to the store app, and is
		// started from Unity's current activity. The demo build uses a different app id.
		if (VersionCheck.bazaarRelease) {
			if (VersionCheck.demoRelease == false) {
				AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
				AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
				AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");
				intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_EDIT"));
				intentObject.Call<AndroidJavaObject> ("setData", uriClass.CallStatic<AndroidJavaObject> ("parse", "bazaar://details?id=com.example.ringmaniafarsi")); // put uri to app on bazaar
				intentObject.Call<AndroidJavaObject> ("setPackage", "com.farsitel.bazaar");
				AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
				currentActivity.Call ("startActivity", intentObject);
			} else {
				AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
				AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
				AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");
				intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_EDIT"));
				intentObject.Call<AndroidJavaObject> ("setData", uriClass.CallStatic<AndroidJavaObject> ("parse", "bazaar://details?id=com.example.ringmaniademo")); // put uri to app on bazaar
				intentObject.Call<AndroidJavaObject> ("setPackage", "com.farsitel.bazaar");
				AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
				currentActivity.Call ("startActivity", intentObject);
			}
			// Any rate action turns the session prompt off for good.
			PlayerPrefs.SetInt ("showRateRingMania", 0);
		} else {
			// On Android and iOS the platform store page opens. On other platforms nothing opens,
			// but the prompt is still disabled.
			if (Application.platform == RuntimePlatform.Android) {
				Application.OpenURL ("market://details?id=com.example.ringmania");

			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				Application.OpenURL ("itms-apps://itunes.apple.com/app/idAPP_STORE_ID");
			}
			PlayerPrefs.SetInt ("showRateRingMania", 0);
		}
	}

	public void nextChapter(){
		// Scrolls to the middle of the horizontal content.
		scrollView.horizontalNormalizedPosition = 0.5f;
	}
		
	public void scrollTo(float normalizedPosition){
		scrollView.horizontalNormalizedPosition = normalizedPosition;
	}
}
