// Leaving a level (the next-level, quit and retry buttons, ads and the no-ads offer) and the lessons.
using System;
using System.Collections.Generic;
using System.IO;
using Soomla.Store;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Every test starts in Level4 with InitStore added and one frame run, then builds a level's end
/// screen, buttons or lesson by hand and drives it with Host time.
/// </summary>
public class LeavingTests : SceneTest
{
	public LeavingTests () : base ("Level4")
	{
		add<InitStore> ("InitStore");
		Host.Frame ();
	}

	static string scene => SceneManager.GetActiveScene ().name;

	// A level as its scene holds the GameManager; a lesson plays without the progress bar.
	static GameManager level (bool lesson = false)
	{
		add<Camera> ("Main Camera").gameObject.tag = "MainCamera";
		if (!lesson) add<Image> ("ProgressBar").gameObject.AddComponent<ProgressBar> ();
		GameManager gameManager = add<GameManager> ("GameManager");
		gameManager.leftWall = obj ("Left Wall");
		gameManager.rightWall = obj ("Right Wall");
		gameManager.hasPlayTutorial = lesson;
		return gameManager;
	}

	// A finished level's screen: the next-level button and the hidden no-ads offer.
	static NextLevelButton levelEnd (bool lastPartLevel = false)
	{
		level ().lastPartLevel = lastPartLevel;
		add<Animator> ("Black Screen");
		DisableAdsOptions offer = hidden ("NoAds Message").AddComponent<DisableAdsOptions> ();
		offer.IAPwaitPanel = hidden ("IAP Wait", offer.gameObject);
		NextLevelButton button = add<NextLevelButton> ("Next Level Button");
		button.disableAdsOptions = offer;
		Host.Frame ();
		return button;
	}

	// How many ads the player sees while act runs (the ad service logs each one it shows).
	static int adsShown (Action act)
	{
		// Captures console output while act runs and counts the "Ad shown:" markers: Split yields
		// one more piece than there are markers, so two ads give three pieces and the result 2.
		// The console is restored in finally even if act throws.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		try { act (); } finally { Console.SetOut (console); }
		return log.ToString ().Split ("Ad shown:").Length - 1;
	}

	/// <summary>
	/// Find must miss the hidden offer object, as the negative checks below rely on, so this is
	/// true only while the offer is active.
	/// </summary>
	static bool offerShown => GameObject.Find ("NoAds Message") != null;

	static Collider ring ()
	{
		GameObject ring = obj ("Ring");
		ring.tag = "Ring";
		return ring.AddComponent<Collider> ();
	}

	static GameButtons gameButtons ()
	{
		GameButtons buttons = add<GameButtons> ("Game Buttons");
		buttons.blackScreen = hidden ("Black Screen");
		buttons.blackScreen.AddComponent<Animator> ();
		buttons.warningPanel = hidden ("Warning Panel");
		return buttons;
	}

	[Fact]
	public void everyFourthLevelShowsAnAdAlternatingWithTheNoAdsOfferAndBothGoOnToTheMap ()
	{
		List<string> seen = new List<string> ();
		// PlayerPrefs carry over between the eleven scenes, so the play count runs on; the
		// expected pattern has the third, seventh and eleventh level ends taking a turn, ad and
		// offer alternating.
		for (int n = 1; n <= 11; n++) {
			Host.SetScene ("Level" + n);
			NextLevelButton button = levelEnd ();
			int ads = adsShown (button.NextLevel);
			bool offer = offerShown;
			// A shown offer only moves on once dismissed; goToNextState is its way on, after which
			// the map loads as it does after an ad.
			if (offer) button.disableAdsOptions.goToNextState ();
			Host.Run (1.1f);
			Assert.Equal ("scroll map", scene);
			seen.Add (ads > 0 ? "ad" : offer ? "offer" : "-");
		}
		Assert.Equal ("- - ad - - - offer - - - ad", string.Join (" ", seen));
	}

	[Fact]
	public void noAdsOrTheStarterPackSkipAdsUnlessForcedAndAnUnreadyAdStepsTheCountBack ()
	{
		// The cases run in order and share prefs and inventory: the starter pack flag is cleared
		// again when no-ads is given, and the forced case still owns no-ads, so its one ad shows
		// only because showAdsNoAds overrides it. An ad that is not ready steps levelsPlayed back
		// from 4 to 3.
		var cases = new (string name, Action setup, int ads, int levelsPlayed) [] {
			("ad not ready", () => Host.AdsReady = false, 0, 3),
			("starter pack", () => { Host.AdsReady = true; PlayerPrefs.SetInt ("boughtStarterPack", 1); }, 0, 4),
			("no-ads owned", () => { PlayerPrefs.SetInt ("boughtStarterPack", 0); StoreInventory.GiveItem ("soomla_no_ads", 1); }, 0, 4),
			("ads forced", () => PlayerPrefs.SetInt ("showAdsNoAds", 1), 1, 4),
		};
		foreach (var c in cases) {
			Host.SetScene ("Level4");
			NextLevelButton button = levelEnd ();
			PlayerPrefs.SetInt ("levelsPlayed", 4);
			c.setup ();
			Assert.True (c.ads == adsShown (button.NextLevel), c.name);
			Assert.False (offerShown, c.name);
			Assert.True (c.levelsPlayed == PlayerPrefs.GetInt ("levelsPlayed"), c.name);
			Host.Run (1.1f);
			Assert.True (scene == "scroll map", c.name);
		}
	}

	[Fact]
	public void buyingNoAdsFromTheOfferGoesOnToTheNextLevelAndACancelHidesTheWaitPanel ()
	{
		NextLevelButton button = levelEnd ();
		PlayerPrefs.SetInt ("levelsPlayed", 4);
		// At the fourth level with disableOptionsFlag set, the offer shows instead of an ad and
		// the flag is cleared.
		PlayerPrefs.SetInt ("disableOptionsFlag", 1);
		button.NextLevel ();
		DisableAdsOptions offer = button.disableAdsOptions;
		Assert.True (offerShown);
		Assert.Equal (0, PlayerPrefs.GetInt ("disableOptionsFlag"));

		// The market does not pay yet: the wait panel shows, is gone within 1.1 s and the level
		// stays; once MarketPays is set, the purchase leads on to the map within 1.2 s.
		offer.buyNoAds ();
		Assert.True (offer.IAPwaitPanel.activeInHierarchy);
		Host.Run (1.1f);
		Assert.False (offer.IAPwaitPanel.activeInHierarchy);
		Assert.Equal ("Level4", scene);

		SoomlaStore.MarketPays = true;
		offer.buyNoAds ();
		Host.Run (1.2f);
		Assert.Equal ("scroll map", scene);
	}

	[Fact]
	public void theMapOpensTheNextLevelUnlessThePartEnded ()
	{
		foreach (bool lastPartLevel in new [] { false, true }) {
			foreach (bool throughOffer in new [] { false, true }) {
				Host.SetScene ("Level10");
				NextLevelButton button = levelEnd (lastPartLevel);
				PlayerPrefs.SetInt ("levelsPlayed", 5);
				// Both flags are preset to the value they must not end with, so the assertions
				// show the game set them: true after a normal level, false after the last level of
				// a part.
				MapManager.initLevel = MapManager.initNextLevel = lastPartLevel;
				if (throughOffer) {
					button.disableAdsOptions.nextState = DisableAdsOptions.NEXT_LEVEL;
					button.disableAdsOptions.gameObject.SetActive (true);
					button.disableAdsOptions.goToNextState ();
				} else {
					button.NextLevel ();
				}
				Host.Run (1.1f);
				Assert.Equal ("scroll map", scene);
				Assert.Equal (!lastPartLevel, MapManager.initLevel);
				Assert.Equal (!lastPartLevel, MapManager.initNextLevel);
			}
		}
		// The store is not up yet: still on to the map.
		Host.Reset (dataFolder);
		Host.SetScene ("Level10");
		levelEnd ().NextLevel ();
		Host.Run (1.1f);
		Assert.Equal ("scroll map", scene);
	}

	[Fact]
	public void theBazaarBuildGoesToTheMapAfterTheVideoOrWithoutOne ()
	{
		// bazaarRelease stays set for the rest of this test; with a video the ad turn still ends
		// on the map.
		VersionCheck.bazaarRelease = true;
		NextLevelButton button = levelEnd ();
		PlayerPrefs.SetInt ("levelsPlayed", 4);
		button.NextLevel ();
		Host.Run (1.1f);
		Assert.Equal ("scroll map", scene);

		DeveloperInterface.HasVideo = false;
		Host.SetScene ("Level4");
		button = levelEnd ();
		PlayerPrefs.SetInt ("levelsPlayed", 4);
		button.NextLevel ();
		Host.Run (1.1f);
		Assert.Equal ("scroll map", scene);
		// Without a video nothing is shown, and levelsPlayed steps back from 4 to 3 as for an
		// unready ad.
		Assert.Equal (3, PlayerPrefs.GetInt ("levelsPlayed"));
	}

	[Fact]
	public void quittingALevelGoesToTheMapThroughTheOfferOnItsTurnAndRemindsOfTheNextHeart ()
	{
		SaveLoad.hearts = new Hearts (0);
		PlayerPrefs.SetInt ("levelsPlayed", 5);
		add<Animator> ("Black Screen");
		QuitButton quit = add<QuitButton> ("Quit Button");
		// With no hearts left, quitting goes to the map within 0.6 s and schedules the health
		// recovered reminder.
		quit.QuitToMainMenu (false);
		Host.Run (0.6f);
		Assert.Equal ("scroll map", scene);
		Assert.Contains (UnityEngine.iOS.NotificationServices.scheduledLocalNotifications,
			n => n.alertBody == NotificationManager.HEALTH_RECOVERED_NOTIFICATION_TEXT);

		Host.SetScene ("Level4");
		SaveLoad.hearts = new Hearts (5);
		PlayerPrefs.SetInt ("levelsPlayed", 4);
		PlayerPrefs.SetInt ("disableOptionsFlag", 1);
		add<Animator> ("Black Screen");
		quit = add<QuitButton> ("Quit Button");
		quit.disableAdsOptions = hidden ("NoAds Message").AddComponent<DisableAdsOptions> ();
		// On the offer's turn quitting shows the offer and no ad, and the level stays loaded until
		// the offer is dismissed.
		Assert.Equal (0, adsShown (() => quit.QuitToMainMenu (false)));
		Assert.True (offerShown);
		Host.Run (1f);
		Assert.Equal ("Level4", scene);
		quit.disableAdsOptions.goToNextState ();
		Host.Run (0.6f);
		Assert.Equal ("scroll map", scene);
		Assert.False (MapManager.initLevel);
	}

	[Fact]
	public void retryTakesAHeartOrShowsTheWarningAndNextLoadsTheFollowingLevel ()
	{
		GameButtons buttons = gameButtons ();
		// Retrying takes one heart, leaving the 4 asserted, and reloads Level4; the old buttons
		// are destroyed with it, so buttons == null.
		buttons.RetryButton ();
		Assert.Equal (4, SaveLoad.hearts.heartsLeft);
		Assert.False (buttons.warningPanel.activeInHierarchy);
		Host.Run (0.6f);
		Assert.Equal ("Level4", scene);
		Assert.True (buttons == null);

		SaveLoad.hearts = new Hearts (0);
		buttons = gameButtons ();
		// With no hearts the warning panel shows instead, the count stays 0 and no reload happens,
		// so the buttons survive.
		buttons.RetryButton ();
		Host.Run (0.6f);
		Assert.True (buttons.warningPanel.activeInHierarchy);
		Assert.Equal (0, SaveLoad.hearts.heartsLeft);
		Assert.False (buttons == null);

		buttons.currentLevelNo = 4;
		buttons.NextLevel ();
		Host.Run (1.1f);
		Assert.Equal ("Level5", scene);
	}

	[Fact]
	public void quittingToTheMenuTakesAHeartAndLoadsMain ()
	{
		GameButtons buttons = gameButtons ();
		buttons.QuitToMainMenu ();
		Assert.Equal (4, SaveLoad.hearts.heartsLeft);
		Assert.Equal (new [] { "FadeOut" }, Host.Triggers (buttons.blackScreen.GetComponent<Animator> ()));
		Host.Run (0.6f);
		Assert.Equal ("Main", scene);
	}

	[Fact]
	public void aLessonAdvancesAsRingsEnterPausesWhenOneLeavesAndLoadsTheNextLesson ()
	{
		Host.SetScene ("Lesson1");
		add<Animator> ("Black Screen");
		BaseTutorial lesson = add<BaseTutorial> ("Lesson Target");
		lesson.gameManager = level (true);
		lesson.mission1 = obj ("Mission 1");
		lesson.mission1.AddComponent<Animator> ();
		lesson.mission2 = hidden ("Mission 2");
		lesson.mission2.AddComponent<Animator> ();
		lesson.nextLesson = hidden ("Next Lesson");
		lesson.secondsText = hidden ("Seconds").AddComponent<Text> ();
		Collider a = ring (), b = ring ();
		Host.Frame ();

		lesson.gameObject.SendMessage ("OnTriggerEnter", a);
		Assert.False (lesson.mission2.activeInHierarchy);
		// Only rings are counted, going in or out.
		lesson.gameObject.SendMessage ("OnTriggerExit", add<Collider> ("Pump"));
		lesson.gameObject.SendMessage ("OnTriggerEnter", b);
		// The second ring hides the first mission and starts a 5 s countdown, shown as 5.
		Assert.Equal (new [] { "hide" }, Host.Triggers (lesson.mission1.GetComponent<Animator> ()));
		Assert.True (lesson.mission2.activeInHierarchy && lesson.secondsText.gameObject.activeInHierarchy);
		Assert.Equal ("5", lesson.secondsText.text);
		Host.Run (2.5f);
		// 2.5 s later 2.5 s remain, shown as 3.
		Assert.Equal ("3", lesson.secondsText.text);

		// A ring leaving pauses the countdown: 3 s pass with the text still at 3. Back in, the
		// remaining 2.5 s run out within the 3.5 s that follow.
		lesson.gameObject.SendMessage ("OnTriggerExit", b);
		Host.Run (3f);
		Assert.Equal ("3", lesson.secondsText.text);
		lesson.gameObject.SendMessage ("OnTriggerEnter", b);
		Host.Run (3.5f);
		Assert.Equal ("0", lesson.secondsText.text);
		Assert.Equal (new [] { "hide" }, Host.Triggers (lesson.mission2.GetComponent<Animator> ()));
		Assert.False (lesson.nextLesson.activeInHierarchy);
		// At the end gravity is zero until the next lesson appears a second later; the frame after
		// that restores it.
		Assert.Equal (Vector3.zero, Physics.gravity);
		Host.Run (1f);
		Assert.True (lesson.nextLesson.activeInHierarchy);
		Assert.False (lesson.mission2.activeInHierarchy);
		Host.Frame ();
		Assert.NotEqual (Vector3.zero, Physics.gravity);

		lesson.goToNextLesson ();
		Host.Run (0.6f);
		Assert.Equal ("Lesson2", scene);
	}

	[Fact]
	public void theTiltLessonHandsEachMissionOnAndCompletesAfterAnUnbrokenCountdown ()
	{
		Host.SetScene ("Lesson2");
		// The device tilts with x 0.3 and y -0.6; 14 times that gives the gravity checked at the
		// end.
		Host.SupportsAccelerometer = true;
		Host.Acceleration = new Vector3 (0.3f, -0.6f, 0);
		GameManager gameManager = level (true);
		GameObject [] missions = new GameObject [4], triggers = new GameObject [4];
		for (int i = 0; i < 4; i++) {
			missions [i] = i == 0 ? obj ("Mission " + (i + 1)) : hidden ("Mission " + (i + 1));
			missions [i].AddComponent<Animator> ();
			triggers [i] = i == 0 ? obj ("Trigger " + (i + 1)) : hidden ("Trigger " + (i + 1));
		}
		Text counter = label ("Counter");
		GameObject completed = hidden ("Completed");
		for (int i = 0; i < 4; i++) {
			// Every trigger gets its own BaseTutorialGyro knowing all four missions and triggers,
			// told by currentMission which one it watches; only the first mission and trigger
			// start active.
			BaseTutorialGyro lesson = triggers [i].AddComponent<BaseTutorialGyro> ();
			lesson.gameManager = gameManager;
			lesson.currentMission = i + 1;
			(lesson.mission1, lesson.mission2, lesson.mission3, lesson.mission4) = (missions [0], missions [1], missions [2], missions [3]);
			(lesson.mission1Trigger, lesson.mission2Trigger, lesson.mission3Trigger, lesson.mission4Trigger) = (triggers [0], triggers [1], triggers [2], triggers [3]);
			lesson.counterText = counter;
			lesson.completed = completed;
		}
		Collider r = ring ();
		Host.Frame ();

		// A ring entering trigger i hides mission i with its trigger and shows the next pair, for
		// the first three missions.
		for (int i = 0; i < 3; i++) {
			triggers [i].SendMessage ("OnTriggerEnter", r);
			Assert.Equal (new [] { "hide" }, Host.Triggers (missions [i].GetComponent<Animator> ()));
			Assert.True (missions [i + 1].activeInHierarchy && triggers [i + 1].activeInHierarchy);
			Assert.False (triggers [i].activeInHierarchy);
		}
		// Two rings in and something else out: one countdown, still running.
		triggers [3].SendMessage ("OnTriggerEnter", r);
		triggers [3].SendMessage ("OnTriggerEnter", ring ());
		triggers [3].SendMessage ("OnTriggerExit", add<Collider> ("Pump"));
		Host.Run (2.5f);
		Assert.Equal ("3", counter.text);
		// One of the two rings leaving pauses the countdown; the timing then matches the first
		// lesson: paused 3 s at 3, then 0 after 3.5 s more.
		triggers [3].SendMessage ("OnTriggerExit", r);
		Host.Run (3f);
		Assert.Equal ("3", counter.text);
		triggers [3].SendMessage ("OnTriggerEnter", r);
		Host.Run (3.5f);
		Assert.Equal ("0", counter.text);
		Assert.Equal (new [] { "hide" }, Host.Triggers (missions [3].GetComponent<Animator> ()));
		Assert.False (completed.activeInHierarchy);
		Host.Run (1f);
		Assert.True (completed.activeInHierarchy);
		Host.Frame ();
		// Gravity follows the tilt, scaled by 14.
		Assert.Equal (4.2f, Physics.gravity.x, 4);
		Assert.Equal (-8.4f, Physics.gravity.y, 4);
		Host.SupportsAccelerometer = false;
	}

	[Fact]
	public void theFirstLevelAsksForATossAfterFiveTapsAndPraisesTheRingsIn ()
	{
		Host.SetScene ("Level1");
		GameManager gameManager = level ();
		gameManager.source1 = obj ("Source 1");
		gameManager.source2 = obj ("Source 2");
		gameManager.rings = new List<Ring> ();
		add<ParticleSystem> ("Left Particle");
		add<ParticleSystem> ("Right Particle");
		add<ParticleSystem> ("fireExplosion1");
		GameObject target = obj ("Target");
		target.AddComponent<RingDetect> ();
		Level1FunnyTutorial tutorial = add<Level1FunnyTutorial> ("Funny Tutorial");
		tutorial.gameManager = gameManager;
		tutorial.tossRing = hidden ("Toss Ring");
		tutorial.veryNice = hidden ("Very Nice");
		Animator veryNice = tutorial.veryNice.AddComponent<Animator> ();
		Host.Frame ();

		// i % 2 * 2 - 1 alternates -1 and 1 (i = 0 gives -1, i = 1 gives 1), so five pumps go -1,
		// 1, -1, 1, -1; five are not enough for the toss prompt, the sixth shows it.
		for (int i = 0; i < 5; i++) gameManager.pump (i % 2 * 2 - 1);
		Host.Frame ();
		Assert.False (tutorial.tossRing.activeInHierarchy);
		gameManager.pump (1);
		Host.Frame ();
		Assert.True (tutorial.tossRing.activeInHierarchy);

		// The first ring into the target replaces the toss prompt with the praise; the second ring
		// sends the praise out with the Out trigger.
		target.SendMessage ("OnTriggerEnter", ring ());
		Host.Frame ();
		Assert.False (tutorial.tossRing.activeInHierarchy);
		Assert.True (tutorial.veryNice.activeInHierarchy);
		Assert.DoesNotContain ("Out", Host.Triggers (veryNice));
		target.SendMessage ("OnTriggerEnter", ring ());
		Host.Frame ();
		Assert.Contains ("Out", Host.Triggers (veryNice));
	}
}
