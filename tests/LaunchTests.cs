// The launch, the cinematic, the main menu and the daily reward, through the game's own scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.iOS;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds its scenes by hand from the game's scripts, advances time with Host.Run and
/// Host.Frame, and checks the active scene, PlayerPrefs and store balances; dataFolder keeps saved
/// state across the Host.Reset calls of one test.
/// </summary>
public class LaunchTests : SceneTest
{
	/// <summary>
	/// Set again by every launch, so assertions always look at the panel and VersionCheck of the
	/// most recent start.
	/// </summary>
	GameObject panel;
	Text description;
	VersionCheck versionCheck;

	static string scene => SceneManager.GetActiveScene ().name;

	// A start of the app: a fresh engine on the same data folder, the launch scene built in its
	// script order (as the example does), and the push statics as a new process has them.
	void launch ()
	{
		Host.Reset (dataFolder);
		Host.SetScene ("Launch");
		InitializePushNotifcations.gotoOtherScene = false;
		InitializePushNotifcations.otherSceneName = null;
		panel = hidden ("New Version Panel");
		description = label ("Update Description", panel);
		versionCheck = add<VersionCheck> ("VersionCheck");
		versionCheck.newVersionPanel = panel;
		versionCheck.updateDescriptionText = description;
		add<InitStore> ("Store");
		add<InitializeFyber> ("Fyber");
		add<InitializePushNotifcations> ("Push Notifications");
	}

	// The version request goes to proxy: a version service on this machine, or a closed port.
	static void through (string proxy, Action launches)
	{
		// WWW reads http_proxy in its constructor, so only requests made while launches runs go
		// through this proxy; clearing it in finally keeps later requests direct even when an
		// assertion throws.
		Environment.SetEnvironmentVariable ("http_proxy", proxy);
		try {
			launches ();
		} finally {
			Environment.SetEnvironmentVariable ("http_proxy", null);
		}
	}

	[Fact]
	public void aFirstSessionPlaysTheCinematicAfterTenSecondsAndLaterOnesGoToMainKeepingTheFirstGems ()
	{
		using VersionService current = VersionService.Start ("1.0", "Current", "https://store.example/app");
		// After 9.9 s the launch scene is still shown; 0.6 s more makes 10.5 s, past the ten
		// seconds after which a first session moves on to the cinematic.
		through (current.ProxyUrl, () => {
			launch ();
			Host.Run (9.9f);
			Assert.Equal ("Launch", scene);
			Host.Run (0.6f);
			Assert.Equal ("Cinematic", scene);
			// A new player starts with 3 gems, and the second launch on the same data folder must
			// not give them again.
			Assert.Equal (3, gems);
			launch ();
			Host.Run (10.5f);
			Assert.Equal ("Main", scene);
			Assert.Equal (3, gems);
		});
	}

	[Fact]
	public void anOfferedVersionShowsTheUpdatePanelWithItsDescription ()
	{
		using VersionService offer = VersionService.Start ("2.0", "Faster levels", "https://store.example/app");
		// Version 2.0 differs from the 1.0 that the first test serves as current, so the launch
		// stays on the update panel instead of moving on.
		through (offer.ProxyUrl, () => {
			launch ();
			Host.Run (10.5f);
			Assert.True (panel.activeInHierarchy);
			Assert.Equal ("Faster levels", description.text);
			Assert.Equal ("Launch", scene);
		});
	}

	[Fact]
	public void remindingLaterKeepsTheOfferWhileSkippingDropsOnlyThatVersion ()
	{
		using VersionService offer = VersionService.Start ("2.0", "Faster levels", "https://store.example/app");
		using VersionService newer = VersionService.Start ("2.1", "More levels", "https://store.example/app");
		through (offer.ProxyUrl, () => {
			launch ();
			Host.Run (10.5f);
			// Reminding later hides the panel and the launch continues on the next frame; the
			// offer is not remembered as dismissed, so the next start shows it again.
			versionCheck.remaindMeLater ();
			Assert.False (panel.activeInHierarchy);
			Host.Frame ();
			Assert.Equal ("Cinematic", scene);

			launch ();
			Host.Run (10.5f);
			Assert.True (panel.activeInHierarchy);
			// Skipping stores the offered version in SkipVersion and continues to Main, not the
			// cinematic, since a session has already been played; the third start then passes
			// straight through the same 2.0 offer.
			versionCheck.skipThisVersion ();
			Host.Frame ();
			Assert.Equal ("2.0", PlayerPrefs.GetString ("SkipVersion"));
			Assert.Equal ("Main", scene);

			launch ();
			Host.Run (10.5f);
			Assert.Equal ("Main", scene);
		});
		through (newer.ProxyUrl, () => {
			launch ();
			Host.Run (10.5f);
			Assert.True (panel.activeInHierarchy);
			Assert.Equal ("More levels", description.text);
		});
	}

	[Fact]
	public void aFailedRequestNeverShowsThePanelEvenAfterAnEarlierOffer ()
	{
		using VersionService offer = VersionService.Start ("2.0", "Faster levels", "https://store.example/app");
		through (offer.ProxyUrl, () => {
			launch ();
			Host.Run (10.5f);
		});
		// The offer leaves NewVersionAvailible at 1; the next start, whose request fails at the
		// closed port, must not show the panel on that stored flag alone.
		Assert.Equal (1, PlayerPrefs.GetInt ("NewVersionAvailible"));
		through ("http://127.0.0.1:9", () => {
			launch ();
			Host.Run (10.5f);
			Assert.Equal ("Main", scene);
		});
	}

	[Fact]
	public void aPushedSceneWinsOverTheCinematicAndTheUpdatePanel ()
	{
		using VersionService offer = VersionService.Start ("2.0", "Faster levels", "https://store.example/app");
		through (offer.ProxyUrl, () => {
			launch ();
			// One frame runs first, so the notification arrives after the launch has started; its
			// scene key then decides where the launch ends, ahead of the cinematic and the panel.
			Host.Frame ();
			OneSignal.OpenNotification (new Dictionary<string, object> { { "scene", "scroll map" } });
			Host.Run (10.5f);
			Assert.Equal ("scroll map", scene);

			// A notification naming no scene leaves the launch as it was.
			launch ();
			Host.Frame ();
			OneSignal.OpenNotification (new Dictionary<string, object> { { "level", 3 } });
			Host.Run (10.5f);
			Assert.True (panel.activeInHierarchy);
		});
	}

	CinematicEvents cinematic ()
	{
		Host.SetScene ("Cinematic");
		CinematicEvents events = add<CinematicEvents> ("Cinematic Events");
		events.gameObject.AddComponent<Animator> ();
		return events;
	}

	[Fact]
	public void nextFrameTriggersOnlyInItsThreeStates ()
	{
		CinematicEvents events = cinematic ();
		Animator animator = events.GetComponent<Animator> ();
		Host.Frame ();
		List<string> advanced = new List<string> ();
		// For each state the animator's triggers are counted before and after nextFrame; a rise
		// marks that state as one that advances the cinematic.
		foreach (string state in new[] { "Frame 1", "Frame 2", "Frame sleep", "Frame 3", "Frame 3 idle", "" }) {
			int triggers = Host.Triggers (animator).Count;
			Host.SetAnimatorState (animator, state);
			events.nextFrame ();
			if (Host.Triggers (animator).Count > triggers) advanced.Add (state);
		}
		Assert.Equal (new[] { "Frame 1", "Frame sleep", "Frame 3 idle" }, advanced);
		Assert.All (Host.Triggers (animator), trigger => Assert.Equal ("nextFrame", trigger));
	}

	[Fact]
	public void getFishesAwaySendsEveryFishAway ()
	{
		CinematicEvents events = cinematic ();
		Animator[] fishes = Enumerable.Range (1, 3).Select (i => add<FishMapAI> ("Fish " + i).gameObject.AddComponent<Animator> ()).ToArray ();
		events.fishes = fishes.Select (fish => fish.gameObject).ToArray ();
		Host.Frame ();
		events.getFishesAway ();
		Host.Run (0.55f);
		Assert.All (fishes, fish => Assert.Equal (new[] { "getAway" }, Host.Triggers (fish)));
	}

	[Fact]
	public void theCinematicStopsTheMenuMusicAndEndsInMain ()
	{
		GameObject music = add<AudioSource> ("MainMusic").gameObject;
		// Kept across scene loads, as menu music would be; the cinematic's first frame must still
		// destroy it.
		UnityEngine.Object.DontDestroyOnLoad (music);
		CinematicEvents events = cinematic ();
		Host.Frame ();
		Assert.True (music == null);
		events.gotoMainMenu ();
		Host.Frame ();
		Assert.Equal ("Main", scene);
	}

	MainMenu mainMenu ()
	{
		Host.SetScene ("Main");
		MainMenu menu = add<MainMenu> ("MainMenuManager");
		menu.loadingPanel = obj ("Loading Panel");
		return menu;
	}

	[Fact]
	public void goingToTheMapFadesOutThenLoadsTheScrollMap ()
	{
		MainMenu menu = mainMenu ();
		Animator fade = add<Animator> ("Black Screen");
		Host.Frame ();
		menu.gotoMap ();
		Assert.Equal (new[] { "FadeOut" }, Host.Triggers (fade));
		// The fade takes between 0.9 s and 1.1 s: at 0.9 s the menu is still loaded, 0.2 s later
		// the map is.
		Host.Run (0.9f);
		Assert.Equal ("Main", scene);
		Host.Run (0.2f);
		Assert.Equal ("scroll map", scene);
	}

	// A new start into a level scene holding what GameManager.Start looks up; its music after Start.
	AudioSource levelMusic ()
	{
		Host.Reset (dataFolder);
		Host.SetScene ("Level1");
		add<Camera> ("Main Camera").gameObject.tag = "MainCamera";
		add<Image> ("ProgressBar").gameObject.AddComponent<ProgressBar> ();
		AudioSource sound = add<AudioSource> ("SoundManager");
		GameManager game = add<GameManager> ("GameManager");
		game.leftWall = obj ("Left Wall");
		game.rightWall = obj ("Right Wall");
		Host.Frame ();
		return sound;
	}

	[Fact]
	public void theSoundSettingsAreStoredAndLevelsPlayMusicOnlyWhenItIsOn ()
	{
		AudioSource music = add<AudioSource> ("MainMusic");
		MainMenu menu = mainMenu ();
		Host.Frame ();
		Assert.Equal (1, PlayerPrefs.GetInt ("MusicEnabled"));
		Assert.Equal (1, PlayerPrefs.GetInt ("SFXEnabled"));
		Assert.True (Host.Playing (music));
		menu.toggleMusic ();
		menu.toggleSFX ();
		Assert.Equal (0, PlayerPrefs.GetInt ("MusicEnabled"));
		Assert.Equal (0, PlayerPrefs.GetInt ("SFXEnabled"));
		Assert.False (Host.Playing (music));
		// levelMusic restarts on the same data folder, so the stored 0 for MusicEnabled reaches
		// the level and its SoundManager source stays silent.
		Assert.False (Host.Playing (levelMusic ()));

		// The next start keeps the stored settings; music switched back on plays in levels.
		Host.Reset (dataFolder);
		music = add<AudioSource> ("MainMusic");
		menu = mainMenu ();
		Host.Frame ();
		Assert.False (Host.Playing (music));
		Assert.Equal (0, PlayerPrefs.GetInt ("SFXEnabled"));
		menu.toggleMusic ();
		Assert.Equal (1, PlayerPrefs.GetInt ("MusicEnabled"));
		Assert.True (Host.Playing (music));
		Assert.True (Host.Playing (levelMusic ()));
	}

	[Fact]
	public void theLoadingPanelHidesWhenTheCloudLoadCompletesInMain ()
	{
		// The store is initialised directly here, not through InitStore; finishing a cloud load
		// with binaryLoad must hide the menu's loading panel.
		SoomlaStore.Initialize (new RingManiaStoreAssets ());
		MainMenu menu = mainMenu ();
		Host.Frame ();
		SaveLoad.binaryLoad ();
		Assert.False (menu.loadingPanel.activeInHierarchy);
	}

	// The screen holding the daily reward, started.
	DayCounter dailyReward ()
	{
		DayCounter days = add<DayCounter> ("DayCounter");
		days.rewardText = label ("Reward Text");
		days.tomorrowRewardText = label ("Tomorrow Reward Text");
		days.rewardPanel = add<Animator> ("Reward Panel").gameObject;
		days.rewardPanel.AddComponent<AudioSource> ();
		days.coinsImage = obj ("Coins Image");
		days.gemsImage = obj ("Gems Image");
		Host.Frame ();
		return days;
	}

	/// <summary>
	/// Stores today's day of the year minus daysAgo days as the last day played; on day 100,
	/// lastPlayed (2) stores 98.
	/// </summary>
	static void lastPlayed (int daysAgo) => PlayerPrefs.SetInt ("DayOfYear", DateTime.Now.AddDays (-daysAgo).DayOfYear);

	static int coins => StoreInventory.GetItemBalance ("currency_coin");
	static int gems => StoreInventory.GetItemBalance ("currency_gem");

	static void remindsIn (int hours)
	{
		// Exactly one daily reward reminder must be scheduled, firing in the last tenth of an hour
		// before the given hours from now; remindsIn (24) accepts 23.9 to 24 hours ahead, as it
		// was scheduled a moment before this check.
		LocalNotification reminder = Assert.Single (NotificationServices.scheduledLocalNotifications,
			notification => notification.alertBody == NotificationManager.DAILY_REWARD_NOTIFICATION_TEXT);
		Assert.InRange ((reminder.fireDate - DateTime.Now).TotalHours, hours - 0.1, hours);
	}

	[Fact]
	public void theFirstLaunchGivesNothingAndRemindsADayLater ()
	{
		SoomlaStore.Initialize (new RingManiaStoreAssets ());
		DayCounter days = dailyReward ();
		Assert.Equal (0, coins);
		Assert.Equal (0, gems);
		Assert.Empty (Host.Triggers (days.rewardPanel.GetComponent<Animator> ()));
		Assert.Equal (0, PlayerPrefs.GetInt ("DayCounter"));
		remindsIn (24);
	}

	[Fact]
	public void eachConsecutiveDayGivesTheNextRewardDayFiveEndsTheStreakAndAReturnThatDayGivesNothingMore ()
	{
		add<InitStore> ("Store");
		dailyReward ();
		// Row d holds the texts expected on the (d+1)th consecutive day: five rewards make a
		// streak, and the sixth day starts a new one at 50 coins.
		string[][] texts = {
			new[] { "You got 50 coins!", "Play tomorrow to get 100 coins!" },
			new[] { "You got 100 coins!", "Play tomorrow to get 250 coins!" },
			new[] { "You got 250 coins!", "Play tomorrow to get 2 gems!" },
			new[] { "You got 2 gems!", "Play tomorrow to get 4 gems!" },
			new[] { "You got 4 gems!", "You have collected every daily reward!" },
			new[] { "You got 50 coins!", "Play tomorrow to get 100 coins!" },
		};
		// Running balances: 50, +100 = 150, +250 = 400 coins, then +2 = 2 and +4 = 6 gems, and the
		// new streak's 50 coins make 450.
		int[] coinsAfter = { 50, 150, 400, 400, 400, 450 };
		int[] gemsAfter = { 0, 0, 0, 2, 6, 6 };
		for (int day = 0; day < texts.Length; day++) {
			lastPlayed (1);
			DayCounter days = dailyReward ();
			Assert.Equal (texts [day], new[] { days.rewardText.text, days.tomorrowRewardText.text });
			Assert.Equal (coinsAfter [day], coins);
			Assert.Equal (gemsAfter [day], gems);
			// The coins image shows on coin days: the first three and the sixth, where gems have
			// not yet risen or the streak has restarted.
			Assert.Equal (gemsAfter [day] == 0 || day == 5, days.coinsImage.activeInHierarchy);
			Assert.Equal (new[] { "In" }, Host.Triggers (days.rewardPanel.GetComponent<Animator> ()));
			if (day == 3) remindsIn (24);
			// After the fifth reward the counter is back at 0 and the reminder waits 48 hours
			// instead of 24.
			if (day == 4) {
				Assert.Equal (0, PlayerPrefs.GetInt ("DayCounter"));
				remindsIn (48);
			}
		}
		// A restart on the same day, with DayOfYear unchanged: the counter stays at 1 and nothing
		// more is given.
		restart ();
		DayCounter again = dailyReward ();
		Assert.Equal (1, PlayerPrefs.GetInt ("DayCounter"));
		Assert.Empty (Host.Triggers (again.rewardPanel.GetComponent<Animator> ()));
		Assert.Equal ((450, 6), (coins, gems));
	}

	[Fact]
	public void aGapOfTwoDaysRestartsTheStreak ()
	{
		SoomlaStore.Initialize (new RingManiaStoreAssets ());
		// A last day two days ago with a streak of 3 counts as broken: the counter returns to 0,
		// today becomes the last day played, and no reward is given.
		lastPlayed (2);
		PlayerPrefs.SetInt ("DayCounter", 3);
		DayCounter days = dailyReward ();
		Assert.Equal (0, PlayerPrefs.GetInt ("DayCounter"));
		Assert.Equal (DateTime.Now.DayOfYear, PlayerPrefs.GetInt ("DayOfYear"));
		Assert.Empty (Host.Triggers (days.rewardPanel.GetComponent<Animator> ()));
		remindsIn (24);
	}
}
