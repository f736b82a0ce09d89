// Playing a level: pumps, targets, the clock, game overs, continues and the power-ups used in a level.
using System;
using System.Collections.Generic;
using System.Linq;
using Soomla.Store;
using Trollpants.CloudOnce;
using UnityEngine;
using UnityEngine.iOS;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Each test builds Level 1 with level(), may change the GameManager through its callback, then
/// moves time with Host.Run or Host.Frame and sends trigger events by hand through enter and leave.
/// The fields below are filled by level() so the tests can reach the scene's parts.
/// </summary>
public class LevelTests : SceneTest
{
	public LevelTests () : base ("Level1") {}

	GameManager gm;
	/// <summary>
	/// Reads through to the manager's list, so it can only be used after level() has assigned gm
	/// and gm.rings.
	/// </summary>
	List<Ring> rings => gm.rings;
	Collider target, blackHole, hollow;
	Text clock, message, offer;
	GameObject gameover, offerPanel;
	ContinuePlaying buyGems;
	Button opener;
	ProgressBar bar;
	/// <summary>
	/// level() fills this in creation order, so mines[0] sits at (-2, 3) and mines[1] at (2, 3).
	/// </summary>
	List<Bomb> mines = new List<Bomb> ();

	// Level 1 as its scene holds it: two rings and a black ring between two pumps, a target, a black
	// hole, a hollow and two mines, a 60 s clock and 3 taps; `scene` sets what a level sets otherwise.
	void level (Action<GameManager> scene = null)
	{
		// Only the Store is added here; everything else the level reads is built by hand below.
		add<InitStore> ("Store");
		Camera camera = add<Camera> ("Main Camera");
		camera.gameObject.tag = "MainCamera";
		camera.transform.position = new Vector3 (0, 0, -10);
		add<AudioSource> ("SoundManager");
		foreach (string name in new[] { "Left Particle", "Right Particle", "fireExplosion1", "blackHole" }) add<ParticleSystem> (name);
		add<Animator> ("HurryUp text");
		add<Animator> ("PowerupPanel_new");
		obj ("MagnetPoint").transform.position = new Vector3 (0, 4, 0);
		obj ("MagnetPoint2").transform.position = new Vector3 (0, 8, 0);

		// The clock test checks the bar's stars, sprites and particles: losing a star swaps a star
		// image to lostStarSprite, shows a particle and fires a trigger on the frame's Animator.
		GameObject barFrame = add<Animator> ("Progress").gameObject;
		GameObject barObject = add<Image> ("ProgressBar", barFrame).gameObject;
		barObject.AddComponent<AudioSource> ();
		bar = barObject.AddComponent<ProgressBar> ();
		bar.star1 = add<Image> ("Star1", barFrame);
		bar.star2 = add<Image> ("Star2", barFrame);
		bar.star3 = add<Image> ("Star3", barFrame);
		bar.starSprite = new Sprite ();
		bar.lostStarSprite = new Sprite ();
		bar.particle2 = hidden ("Particle2", barFrame);
		bar.particle3 = hidden ("Particle3", barFrame);

		gm = add<GameManager> ("GameManager");
		gm.levelNo = 1;
		gm.leftWall = obj ("Left Wall");
		gm.rightWall = obj ("Right Wall");
		gm.source1 = obj ("Right Pump");
		gm.source1.transform.position = new Vector3 (5, -5, 0);
		gm.source2 = obj ("Left Pump");
		gm.source2.transform.position = new Vector3 (-5, -5, 0);
		gm.hasTimeLimit = true;
		// The manager and the tests hold the same clock label, so its text can be read after each
		// step of time.
		gm.timeText = clock = label ("Clock Text", hidden ("Clock"));
		gm.hasTapLimit = true;
		gm.maxTap = 3;
		gm.tapText = label ("Taps Text", hidden ("Taps"));
		gm.pausePanel = hidden ("Pause Panel");
		gm.scorePanel = hidden ("Score Panel");
		gm.scoreStar2 = obj ("Score Star 2", gm.scorePanel);
		gm.scoreStar3 = obj ("Score Star 3", gm.scorePanel);
		gm.levelText = label ("Level Text", gm.scorePanel);
		gm.scoreText = label ("Score Text", gm.scorePanel);
		label ("Bonus Text", gm.scorePanel);
		// gameover also holds the Animator whose "show" and "hide" triggers the loss and continue
		// tests check.
		gameover = gm.gameoverPanel = hidden ("Gameover Panel");
		gameover.AddComponent<Animator> ();
		message = label ("Gameover Message", gameover);
		offerPanel = obj ("Offer Panel", gameover);
		offer = label ("Offer Text", offerPanel);
		buyGems = add<ContinuePlaying> ("Buy Gems", offerPanel);
		buyGems.useGemButton = obj ("Use Gem", buyGems.gameObject);
		buyGems.notEnoughButton = hidden ("Not Enough Gems", buyGems.gameObject);

		// The black-hole tests expect a GUIFollow whose target is the sucked ring and whose child
		// Text shows the seconds left.
		Canvas countdown = add<Canvas> ("Ring Time");
		countdown.gameObject.AddComponent<GUIFollow> ().target = countdown.transform;
		label ("Seconds", countdown.gameObject);
		gm.ringTimeGUI = countdown;

		gm.showPowerupButton = opener = add<Button> ("ShowPowerupButton");
		InitUsePowerups powerups = opener.gameObject.AddComponent<InitUsePowerups> ();
		powerups.dragPowerupPrefab = prefab<UseDrag> ();
		powerups.recoveryPowerupPrefab = prefab<UseRecovery> ();
		powerups.magnetPowerupPrefab = prefab<UseMagnet> ();
		powerups.freezePowerupPrefab = prefab<UseFreeze> ();
		powerups.stopBlackRingsPowerupPrefab = prefab<UseStopBlackRings> ();
		powerups.stopPumpsPowerupPrefab = prefab<UseStopPumps> ();
		powerups.removeMinePowerupPrefab = prefab<UseRemoveMine> ();
		// Seven slot transforms, "Slot 0" to "Slot 6"; press() finds the use-buttons placed there
		// because they have a parent.
		powerups.powerupContainers = Enumerable.Range (0, 7).Select (i => obj ("Slot " + i).transform).ToArray ();

		// The list is replaced before the loop because rings reads gm.rings. Each position comes
		// from the count before Add: 0 * 2 - 2 = -2, then 0, then 2. So rings[0] is at (-2, 0),
		// rings[1] at (0, 0) and the black ring rings[2] at (2, 0).
		gm.rings = new List<Ring> ();
		foreach (string tag in new[] { "Ring", "Ring", "Black Ring" }) {
			Ring ring = add<Ring> (tag);
			ring.gameObject.tag = tag;
			ring.gameObject.AddComponent<Rigidbody> ();
			ring.gameObject.AddComponent<Animator> ();
			ring.gameObject.AddComponent<Collider> ();
			ring.dragCollider = obj ("Drag Collider", ring.gameObject);
			ring.transform.position = new Vector3 (rings.Count * 2 - 2, 0, 0);
			rings.Add (ring);
		}
		// One black ring, matching the single "Black Ring" tag in the loop above.
		gm.blackRings = 1;
		target = zone ("Target", "DetectionTrigger");
		target.gameObject.AddComponent<Target> ();
		blackHole = zone ("Black Hole", "Black Hole");
		hollow = zone ("Hollow", "hollow");
		// Each mine's x is i * 4 - 2, giving (-2, 3) and (2, 3); the remove-mine test taps these
		// points through screen().
		for (int i = 0; i < 2; i++) {
			Bomb mine = add<Bomb> ("Mine");
			mine.gameObject.tag = "mine";
			mine.aim = hidden ("Aim", mine.gameObject);
			mine.explosion = hidden ("Explosion", mine.gameObject);
			mine.transform.position = new Vector3 (i * 4 - 2, 3, 0);
			mines.Add (mine);
		}
		// The callback runs before the first two frames, so changes such as maxTime or
		// lastPartLevel are in place when the level starts.
		scene?.Invoke (gm);
		Host.Frame ();
		Host.Frame ();
	}

	/// <summary>
	/// A trigger zone: its tag alone tells the level which kind of area a ring entered.
	/// </summary>
	static Collider zone (string name, string tag)
	{
		Collider collider = add<Collider> (name);
		collider.gameObject.tag = tag;
		return collider;
	}

	/// <summary>
	/// Builds a parentless use-button of type T with its "Count" label; press() tells these apart
	/// from the copies placed in slots, which have a parent.
	/// </summary>
	static Button prefab<T> () where T : UsePowerup, new()
	{
		Button button = add<Button> (typeof (T).Name);
		button.gameObject.AddComponent<T> ().availableText = label ("Count", button.gameObject);
		return button;
	}

	/// <summary>
	/// Sends OnTriggerEnter to the component's object by message, as physics would when the two
	/// colliders meet; leave does the same with OnTriggerExit.
	/// </summary>
	static void enter (Component thing, Collider other) => thing.gameObject.SendMessage ("OnTriggerEnter", other);

	static void leave (Component thing, Collider other) => thing.gameObject.SendMessage ("OnTriggerExit", other);

	static Vector3 velocity (Ring ring) => Host.Velocity (ring.GetComponent<Rigidbody> ());

	/// <summary>
	/// The length of the velocity, used to compare how hard a pump pushed each ring.
	/// </summary>
	static float speed (Ring ring) => Vector3.Distance (velocity (ring), Vector3.zero);

	// The screen point over a world point for the level's camera (size 5, 1080x1920).
	static Vector3 screen (float x, float y) => new Vector3 ((x / 2.8125f + 1) * 540, (y / 5 + 1) * 960, 10);

	/// <summary>
	/// True when the object's Animator has received the named trigger, as Host records them.
	/// </summary>
	static bool triggered (GameObject animated, string trigger) => Host.Triggers (animated.GetComponent<Animator> ()).Contains (trigger);

	// The use-button InitUsePowerups put in a slot, pressed as the player presses it.
	UsePowerup press (Type use)
	{
		// Single throws unless exactly one slotted button of that type exists, so a power-up that
		// was not placed, or was placed twice, fails the test. Sending "use" stands in for the
		// player's click.
		UsePowerup button = Object.FindObjectsOfType<UsePowerup> ().Single (u => u.GetType () == use && u.transform.parent != null);
		button.gameObject.SendMessage ("use");
		return button;
	}

	/// <summary>
	/// An effect counts as running while any live MonoBehaviour of exactly that type exists, so the
	/// duration checks rely on the effect being removed when its time is up.
	/// </summary>
	static bool running (Type effect) => Object.FindObjectsOfType<MonoBehaviour> ().Any (m => m.GetType () == effect);

	/// <summary>
	/// Reads the seconds shown by the follower attached to the ring; Single fails if the ring has
	/// no countdown or has more than one.
	/// </summary>
	static string countdown (Ring ring) => Object.FindObjectsOfType<GUIFollow> ().Single (f => f.target == ring.transform).GetComponentInChildren<Text> ().text;

	void timeOut ()
	{
		// maxTime plus 1.5 s passes both the zero mark and the further second that the clock test
		// shows the game-over panel needs.
		Host.Run (gm.maxTime + 1.5f);
		Assert.True (gameover.activeInHierarchy);
	}

	[Fact]
	public void ringsInTheTargetsAfterFifteenSecondsScoreThreeStarsAndUnlockTheNextLevel ()
	{
		level ();
		// With fifteen seconds used, all three stars are kept.
		Host.Run (15f);
		enter (rings [0], target);
		enter (rings [1], target);
		// The panel is not shown at 0.5 s but is shown at 0.7 s, so both rings must stay in the
		// target through a delay between the two.
		Host.Run (0.5f);
		Assert.False (gm.scorePanel.activeInHierarchy);
		Host.Run (0.2f);

		Assert.True (gm.scorePanel.activeInHierarchy);
		Assert.Equal ("Level 1", gm.levelText.text);
		// 2875 points with 15 s used. The 143 bonus coins are shown and added to the coin balance,
		// and the score is saved both in PlayerPrefs and in the cloud variables.
		Assert.Equal ("2875", gm.scoreText.text);
		Assert.True (gm.scoreStar2.activeInHierarchy && gm.scoreStar3.activeInHierarchy);
		Assert.Equal ("+143", GameObject.Find ("Bonus Text").GetComponent<Text> ().text);
		Assert.Equal (143, StoreInventory.GetItemBalance ("currency_coin"));
		Assert.Equal (2875, PlayerPrefs.GetInt ("Level1_highscore"));
		Assert.Equal (3, PlayerPrefs.GetInt ("Level1_stars"));
		// The next level's unlock shows up as a Level2 highscore key in the prefs.
		Assert.True (PlayerPrefs.HasKey ("Level2_highscore"));
		Assert.Equal (2875, CloudVariables.level1Highscore);
	}

	[Theory]
	[InlineData (30, "2250", 2)]
	[InlineData (36, "2000", 1)]
	public void fewerSecondsLeftScoreFewerStars (int usedSeconds, string score, int stars)
	{
		level ();
		Host.Run (usedSeconds);
		enter (rings [0], target);
		enter (rings [1], target);
		Host.Run (0.7f);
		Assert.Equal (score, gm.scoreText.text);
		Assert.Equal (stars > 1, gm.scoreStar2.activeInHierarchy);
		Assert.False (gm.scoreStar3.activeInHierarchy);
		Assert.Equal (stars, PlayerPrefs.GetInt ("Level1_stars"));
	}

	[Fact]
	public void aWorseFinishKeepsTheBestAndTheLastLevelOfAPartUnlocksNothing ()
	{
		// A stored best of 3000 with 3 stars beats the 2250 this run scores. Both stores keep 3000
		// and 3, and no new stars are reported to the map.
		PlayerPrefs.SetInt ("Level1_highscore", 3000);
		CloudVariables.level1Highscore = 3000;
		PlayerPrefs.SetInt ("Level1_stars", 3);
		// lastPartLevel makes finishing level 1 unlock nothing, so no Level2 key is written.
		level (g => g.lastPartLevel = true);
		Host.Run (30f);
		enter (rings [0], target);
		enter (rings [1], target);
		Host.Run (0.7f);
		Assert.Equal ("2250", gm.scoreText.text);
		Assert.Equal ((3000, 3000), (PlayerPrefs.GetInt ("Level1_highscore"), CloudVariables.level1Highscore));
		Assert.Equal (3, PlayerPrefs.GetInt ("Level1_stars"));
		Assert.False (MapManager.haveNewStars);
		Assert.False (PlayerPrefs.HasKey ("Level2_highscore"));
	}

	[Fact]
	public void aRingLeavingTheTargetBeforeTheResultCancelsIt ()
	{
		level ();
		enter (rings [0], target);
		enter (rings [1], target);
		// Leaving 0.3 s after the second entry cancels the pending result; entering again restarts
		// it, and the panel shows 0.7 s later.
		Host.Run (0.3f);
		leave (rings [1], target);
		Host.Run (1f);
		Assert.False (gm.scorePanel.activeInHierarchy);
		enter (rings [1], target);
		Host.Run (0.7f);
		Assert.True (gm.scorePanel.activeInHierarchy);
	}

	[Fact]
	public void aPumpPushesLooseRingsHarderThanCollectedOnesAndNoneInAHollowUntilTheTapsRunOut ()
	{
		level ();
		// rings[1] counts as collected and the black ring rings[2] sits in a hollow. The right
		// pump must move rings[0] faster than rings[1] and leave rings[2] still.
		enter (rings [1], target);
		enter (rings [2], hollow);
		gm.pump (1);
		Assert.True (Host.Playing (GameObject.Find ("Right Particle").GetComponent<ParticleSystem> ()));
		Assert.True (speed (rings [0]) > speed (rings [1]) && speed (rings [1]) > 0);
		Assert.Equal (Vector3.zero, velocity (rings [2]));
		// With maxTap 3, pump(1) and two pump(-1) calls use every tap. The fourth call must leave
		// rings[0]'s velocity unchanged and TapCount at 3.
		gm.pump (-1);
		gm.pump (-1);
		Vector3 spent = velocity (rings [0]);
		gm.pump (-1);
		Assert.Equal (spent, velocity (rings [0]));
		Assert.Equal (3, gm.TapCount);
		Assert.True (Host.Playing (GameObject.Find ("Left Particle").GetComponent<ParticleSystem> ()));
	}

	[Fact]
	public void theClockCountsDownTheBarLosesStarsAndTimeUpEndsTheLevel ()
	{
		level ();
		// The 60 s clock shows m:ss. The bar loses its third star by 16 s and its second by 37 s.
		Assert.Equal ("1:00", clock.text);
		Host.Run (1f);
		Assert.Equal ("0:59", clock.text);
		Host.Run (15f);
		Assert.Same (bar.lostStarSprite, bar.star3.sprite);
		Assert.NotSame (bar.lostStarSprite, bar.star2.sprite);
		Assert.True (bar.particle3.activeInHierarchy && triggered (bar.transform.parent.gameObject, "loseStar1"));
		Host.Run (21f);
		Assert.Same (bar.lostStarSprite, bar.star2.sprite);
		Assert.True (bar.particle2.activeInHierarchy && triggered (bar.transform.parent.gameObject, "loseStar2"));
		// At 50 s the hurry-up text has not blinked; at 51 s, with "0:09" showing, it has.
		GameObject hurry = GameObject.Find ("HurryUp text");
		Host.Run (13f);
		Assert.False (triggered (hurry, "blink"));
		Host.Run (1f);
		Assert.Equal ("0:09", clock.text);
		Assert.True (triggered (hurry, "blink"));
		// Putting the Animator into its blink state stands for the animation playing. By 60 s,
		// only the one "blink" trigger has been set.
		Host.SetAnimatorState (hurry.GetComponent<Animator> (), "HurryUp_Blink");
		Host.Run (9f);
		Assert.Equal ("0:00", clock.text);
		Assert.Single (Host.Triggers (hurry.GetComponent<Animator> ()));
		Assert.False (gameover.activeInHierarchy);
		// The panel shows one second after 0:00, and "stop" ends the blink. The offer names the
		// two rings left.
		Host.Run (1f);
		Assert.True (gameover.activeInHierarchy && triggered (gameover, "show") && triggered (hurry, "stop"));
		Assert.Equal ("Time's up!", message.text);
		Assert.Equal ("Rings left: 2. Get 15 more seconds?", offer.text);
	}

	[Theory]
	[InlineData ("black ring", "A black ring got in!", 1f)]
	[InlineData ("hollow", "A ring fell into a hollow!", 0f)]
	[InlineData ("mine", "A mine exploded!", 0f)]
	public void eachLossShowsItsMessageOnce (string cause, string text, float lossDelay)
	{
		level ();
		// One event starts each loss: the black ring entering the target, a plain ring entering a
		// hollow, or a ring's collider entering a mine. Only the black ring's loss waits, for 1 s.
		if (cause == "black ring") enter (rings [2], target);
		if (cause == "hollow") enter (rings [0], hollow);
		if (cause == "mine") enter (mines [0], rings [0].GetComponent<Collider> ());
		Host.Run (lossDelay + 0.1f);
		Assert.True (gameover.activeInHierarchy);
		Assert.Equal (text, message.text);
		// Every loss sets gravity to zero, and only the black ring's loss offers to play on.
		Assert.Equal (Vector3.zero, Physics.gravity);
		Assert.Equal (cause == "black ring", offerPanel.activeInHierarchy);
		if (cause == "black ring") Assert.Equal ("Rings left: 2. Keep playing anyway?", offer.text);
		Assert.Equal (cause != "mine", triggered (gameover, "show"));
		// A mine shows its explosion first; the panel's "show" trigger comes a second later.
		if (cause == "mine") {
			Assert.True (mines [0].explosion.activeInHierarchy);
			Host.Run (1f);
			Assert.True (triggered (gameover, "show"));
		}
		// A second loss after the first must not overwrite the message.
		enter (rings [1], hollow);
		Assert.Equal (text, message.text);
	}

	[Fact]
	public void aRingInTheBlackHoleCountsDownTenSecondsAndRecovers ()
	{
		level ();
		enter (rings [0], blackHole);
		Assert.True (triggered (rings [0].gameObject, "Sucked"));
		Assert.Equal ("10", countdown (rings [0]));
		Host.Run (5.5f);
		// Entering the black hole again at 5.5 s does not restart the ten-second count, which
		// shows "5". The follower sits on the ring. After 11.5 s in all, the ring gets "Recover"
		// and its follower is gone.
		enter (rings [0], blackHole);
		Assert.Equal ("5", countdown (rings [0]));
		Assert.Equal (rings [0].transform.position, Object.FindObjectsOfType<GUIFollow> ().Single (f => f.target == rings [0].transform).transform.position);
		Host.Run (6f);
		Assert.True (triggered (rings [0].gameObject, "Recover"));
		Assert.DoesNotContain (Object.FindObjectsOfType<GUIFollow> (), f => f.target == rings [0].transform);
	}

	[Fact]
	public void escapeOrLeavingTheAppPausesTheLevelAndResumeGoesOn ()
	{
		// Music is on and no hearts are left with the heart clock not full, so leaving the app
		// must schedule the heart reminder.
		PlayerPrefs.SetInt ("MusicEnabled", 1);
		// The level took the last heart.
		SaveLoad.hearts = new Hearts (0) { isFull = false };
		level ();
		AudioSource music = GameObject.Find ("SoundManager").GetComponent<AudioSource> ();
		Host.Run (1f);
		// Escape pauses on the next frame: music stops and Time.timeScale drops to near zero.
		Host.PressKey (KeyCode.Escape);
		Host.Frame ();
		Assert.True (gm.pausePanel.activeInHierarchy && !Host.Playing (music) && Time.timeScale < 0.001f);
		// Three paused seconds leave the clock at 0:59, and a pump tap moves nothing.
		Host.Run (3f);
		gm.pump (1);
		Assert.Equal ("0:59", clock.text);
		Assert.Equal (Vector3.zero, velocity (rings [0]));
		gm.resume ();
		Assert.True (!gm.pausePanel.activeInHierarchy && Host.Playing (music) && Time.timeScale == 1);
		Host.Run (1f);
		Assert.Equal ("0:58", clock.text);
		// Leaving the app pauses too and reminds when the next heart is back; so does closing it.
		Host.Pause ();
		Assert.True (gm.pausePanel.activeInHierarchy && Time.timeScale < 0.001f);
		LocalNotification reminder = Assert.Single (NotificationServices.scheduledLocalNotifications);
		Assert.Equal (NotificationManager.HEALTH_RECOVERED_NOTIFICATION_TEXT, reminder.alertBody);
		Assert.InRange ((reminder.fireDate - DateTime.Now).TotalSeconds, 415, 420);
		// The reminder is cancelled first, so the single one found after Host.Quit shows that
		// quitting schedules it again.
		NotificationManager.CancelScheduledNotification (NotificationManager.HEALTH_RECOVERED_NOTIFICATION_TEXT);
		Host.Quit ();
		Assert.Single (NotificationServices.scheduledLocalNotifications);
		gm.resume ();
		// After a loss, Escape no longer opens the pause panel.
		enter (rings [0], hollow);
		Host.PressKey (KeyCode.Escape);
		Host.Frame ();
		Assert.False (gm.pausePanel.activeInHierarchy);
	}

	[Fact]
	public void thePausePanelLeadsToTheMap ()
	{
		level ();
		// The fade animator is added before the pause panel's map button is used; the map loads
		// within 0.6 s.
		add<Animator> ("Black Screen");
		Host.PressKey (KeyCode.Escape);
		Host.Frame ();
		gm.showLevelSelection ();
		Host.Run (0.6f);
		Assert.Equal ("scroll map", UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void aGemBuysFifteenMoreSecondsAfterTimeUp ()
	{
		// A 5 s clock keeps the time-out short. After a gem continue, the clock restarts at 0:15.
		level (g => g.maxTime = 5);
		timeOut ();
		StoreInventory.GiveItem ("currency_gem", 1);
		buyGems.continueByGem ();
		Assert.Equal ("0:15", clock.text);
		Host.Run (1f);
		Assert.Equal ("0:14", clock.text);
	}

	[Fact]
	public void afterABlackRingAGemPlaysOnAndWithoutOneTheNotEnoughButtonBuysGemsToPlayOn ()
	{
		level ();
		// Taking the black ring out of the target within its 1 s delay stops the loss; entering
		// again loses after 1.1 s.
		enter (rings [2], target);
		Host.Run (0.5f);
		leave (rings [2], target);
		Host.Run (1f);
		Assert.False (gameover.activeInHierarchy);
		enter (rings [2], target);
		Host.Run (1.1f);
		// With no gem owned, continueByGem swaps the use-gem button for the not-enough button.
		buyGems.continueByGem ();
		Assert.True (buyGems.notEnoughButton.activeInHierarchy && !buyGems.useGemButton.activeInHierarchy);
		// Without MarketPays the purchase does nothing. With it, five gems arrive and one pays for
		// the continue, leaving 4. The panel hides and the buttons swap back.
		buyGems.buy5gems ();
		Host.Frame ();
		Assert.False (triggered (gameover, "hide"));
		SoomlaStore.MarketPays = true;
		buyGems.buy5gems ();
		Host.Frame ();
		Assert.Equal (4, StoreInventory.GetItemBalance ("currency_gem"));
		Assert.True (triggered (gameover, "hide") && buyGems.useGemButton.activeInHierarchy && !buyGems.notEnoughButton.activeInHierarchy);
		// Play goes on after the continue: both plain rings in the target still finish the level.
		enter (rings [0], target);
		enter (rings [1], target);
		Host.Run (0.7f);
		Assert.True (gm.scorePanel.activeInHierarchy);
	}

	[Fact]
	public void aVideoContinuesOnlyOnceOneIsReady ()
	{
		// The Fyber object is added in the callback so it exists before the level's first frames.
		level (g => {
			g.maxTime = 5;
			add<InitializeFyber> ("Fyber");
		});
		timeOut ();
		// With no ad requested, the continue does nothing. After RequestVideoAd, it hides the
		// panel, gives 15 s and uses the video up, so a third try adds no second "hide".
		buyGems.continueByVideo ();
		Assert.False (triggered (gameover, "hide"));
		InitializeFyber.RequestVideoAd ();
		buyGems.continueByVideo ();
		Assert.True (triggered (gameover, "hide"));
		Assert.Equal ("0:15", clock.text);
		Assert.False (InitializeFyber.isVideoAvailable ());
		// A shown video is used up: another continue needs a new request.
		buyGems.continueByVideo ();
		Assert.Single (Host.Triggers (gameover.GetComponent<Animator> ()), "hide");
	}

	[Fact]
	public void aGemPackBoughtFromTheContinuePromptContinues ()
	{
		level (g => g.maxTime = 5);
		timeOut ();
		// Buying a gem pack while the game-over prompt is up continues the level, and the clock
		// restarts at 0:15.
		SoomlaStore.MarketPays = true;
		StoreInventory.BuyItem ("small_gem_pack", "bought in game");
		Host.Frame ();
		Assert.Equal ("0:15", clock.text);
	}

	[Theory]
	[InlineData (typeof (UseDrag), typeof (DragRingPowerup), "drag rings powerup", "soomla_drag_rings", 10)]
	[InlineData (typeof (UseRecovery), typeof (RecoveryPowerup), "ring recovery powerup", "soomla_speed_up_ring_recovery", 5)]
	[InlineData (typeof (UseMagnet), typeof (MagnetPowerup), "magnetic rod powerup", "soomla_magnetic_rod", 3)]
	[InlineData (typeof (UseFreeze), typeof (FreezePowerup), "freeze ring liquid powerup", "soomla_freeze", 10)]
	[InlineData (typeof (UseStopBlackRings), typeof (StopBlackRingsPowerup), "stop black rings powerup", "soomla_stop_black_rings", 7)]
	[InlineData (typeof (UseStopPumps), typeof (StopPumpsPowerup), "stop pumps powerup", "soomla_stop_pumps", 6)]
	public void aPowerupTakesOneSelectedAndOneStoreItemAndLastsItsDuration (Type use, Type effect, string selected, string item, int duration)
	{
		// Two are chosen for the level under the selected key and two are owned in the store. One
		// press takes one of each, and the count label shows "1".
		PlayerPrefs.SetInt (selected, 2);
		level ();
		StoreInventory.GiveItem (item, 2);
		UsePowerup button = press (use);
		Host.Frame ();
		Assert.Equal (1, PlayerPrefs.GetInt (selected));
		Assert.Equal ("1", button.availableText.text);
		Assert.Equal (1, StoreInventory.GetItemBalance (item));
		// The opener stays disabled while the effect runs and is enabled again once it ends; both
		// are checked half a second either side of the duration.
		Assert.False (opener.interactable);
		Host.Run (duration - 0.5f);
		Assert.True (running (effect));
		Host.Run (1f);
		Assert.False (running (effect));
		Assert.True (opener.interactable);
		// The second press uses the last of both. After its effect ends, a third press finds
		// nothing left: both stay at zero and the opener stays disabled.
		press (use);
		Host.Run (duration + 0.5f);
		press (use);
		Assert.Equal (0, PlayerPrefs.GetInt (selected));
		Assert.Equal (0, StoreInventory.GetItemBalance (item));
		Assert.False (opener.interactable);
	}

	[Fact]
	public void withNothingSelectedThePowerupOpenerIsDisabled ()
	{
		level ();
		// With nothing selected, no use-button is placed in a slot.
		Assert.False (opener.interactable);
		Assert.DoesNotContain (Object.FindObjectsOfType<UsePowerup> (), u => u.transform.parent != null);
	}

	[Fact]
	public void freezeStopsTheClockAndTheTapCountForTenSeconds ()
	{
		// One freeze is chosen and owned; it is used once the clock shows 0:59.
		PlayerPrefs.SetInt (Powerups.FREEZE_RING_LIQUID_POWERUP, 1);
		level ();
		StoreInventory.GiveItem ("soomla_freeze", 1);
		Host.Run (1f);
		press (typeof (UseFreeze));
		Host.Frame ();
		// While frozen, a pump tap still moves the ring but is not counted.
		gm.pump (1);
		Assert.Equal (0, gm.TapCount);
		Assert.NotEqual (Vector3.zero, velocity (rings [0]));
		// Frozen from the first second, the clock still shows 0:59 at 10.5 s and reaches 0:58 only
		// at 12 s.
		Host.Run (9.5f);
		Assert.Equal ("0:59", clock.text);
		Host.Run (1.5f);
		Assert.Equal ("0:58", clock.text);
		// After the freeze, taps count again.
		gm.pump (1);
		Assert.Equal (1, gm.TapCount);
	}

	[Fact]
	public void theMagnetPullsLooseRingsAndLeavesCollectedOnes ()
	{
		PlayerPrefs.SetInt (Powerups.MAGNETIC_ROD_POWERUP, 1);
		level ();
		StoreInventory.GiveItem ("soomla_magnetic_rod", 1);
		// rings[1] is collected, so only rings[0] at (-2, 0) should be pulled toward the
		// MagnetPoint at (0, 4), about 4.47 units away. Half a second must close that gap by more
		// than 0.5.
		enter (rings [1], target);
		Vector3 magnet = GameObject.Find ("MagnetPoint").transform.position;
		float before = Vector3.Distance (rings [0].transform.position, magnet);
		press (typeof (UseMagnet));
		Host.Run (0.5f);
		Assert.True (Vector3.Distance (rings [0].transform.position, magnet) < before - 0.5f);
		Assert.False (rings [0].GetComponent<Rigidbody> ().useGravity);
		Assert.Equal (new Vector3 (0, 0, 0), rings [1].transform.position);
		Assert.True (rings [1].GetComponent<Rigidbody> ().useGravity);
		// After its three seconds the rings it held fall again.
		Host.Run (3f);
		Assert.True (rings [0].GetComponent<Rigidbody> ().useGravity);
	}

	[Fact]
	public void recoveryStopBlackRingsAndStopPumpsHoldUntilTheirTimeIsUp ()
	{
		// One each of recovery, stop black rings and stop pumps is chosen, owned and used at once.
		foreach (string selected in new[] { Powerups.RING_RECOVERY_POWERUP, Powerups.STOP_BLACK_RINGS, Powerups.STOP_PUMPS }) PlayerPrefs.SetInt (selected, 1);
		level ();
		foreach (string item in new[] { "soomla_speed_up_ring_recovery", "soomla_stop_black_rings", "soomla_stop_pumps" }) StoreInventory.GiveItem (item, 1);
		// The pipe, with time 1, is entered through a "Ring_trigger" collider on rings[0]. While
		// stop pumps runs, rings[0] stays at rest; afterwards it moves.
		PipeLeaking pipe = add<PipeLeaking> ("Pipe");
		pipe.bubbleParticle = add<ParticleSystem> ("Bubbles", pipe.gameObject);
		pipe.time = 1;
		enter (pipe, add<Collider> ("Ring_trigger", rings [0].gameObject));
		foreach (Type use in new[] { typeof (UseRecovery), typeof (UseStopBlackRings), typeof (UseStopPumps) }) press (use);
		Host.Frame ();
		enter (rings [1], blackHole);
		// With recovery, rings[1] in the black hole shows "5" after 2.6 s, where the plain count
		// reaches "5" only at 5.5 s.
		Host.Run (2.6f);
		Assert.Equal ("5", countdown (rings [1]));
		// The black ring has no gravity while stopped and gets it back once the effects end at
		// about 7.6 s.
		Assert.False (rings [2].GetComponent<Rigidbody> ().useGravity);
		Assert.Equal (Vector3.zero, velocity (rings [0]));
		Host.Run (5f);
		Assert.True (rings [2].GetComponent<Rigidbody> ().useGravity);
		Assert.NotEqual (Vector3.zero, velocity (rings [0]));
		// Recovery is over too, so rings[0] counts at the plain rate and shows "9" after 1.5 s.
		enter (rings [0], blackHole);
		Host.Run (1.5f);
		Assert.Equal ("9", countdown (rings [0]));
	}

	[Fact]
	public void dragMovesALooseRingWithThePointerUntilItsTimeIsUp ()
	{
		PlayerPrefs.SetInt (Powerups.DRAG_RINGS_POWERUP, 1);
		level ();
		StoreInventory.GiveItem ("soomla_drag_rings", 1);
		press (typeof (UseDrag));
		Host.Frame ();
		Ring ring = rings [0];
		// screen(x, y) maps world to pixels for a camera half-height of 5 and half-width of 5 *
		// 1080 / 1920 = 2.8125. For example, (-2, 0) gives ((-2 / 2.8125 + 1) * 540, 960), about
		// (156, 960), the point over rings[0].
		Host.PointerDown (screen (-2, 0));
		Host.Frame ();
		Assert.True (ring.isDrag);
		Assert.False (ring.GetComponent<Rigidbody> ().useGravity);
		Host.PointerMove (screen (1, 2));
		Host.Frame ();
		// The ring follows the pointer to world (1, 2) within three decimals, and releasing it
		// restores gravity.
		Assert.Equal (1f, ring.transform.position.x, 3);
		Assert.Equal (2f, ring.transform.position.y, 3);
		Host.PointerUp ();
		Host.Frame ();
		Assert.False (ring.isDrag);
		Assert.True (ring.GetComponent<Rigidbody> ().useGravity);

		Host.PointerDown (screen (1, 2));
		Host.Frame ();
		Assert.True (ring.isDrag);
		// Entering the target ends the drag, so the next pointer move leaves the ring at y = 2.
		enter (ring, target);
		Host.Frame ();
		Assert.False (ring.isDrag);
		Host.PointerMove (screen (-1, -2));
		Host.Frame ();
		Assert.Equal (2f, ring.transform.position.y, 3);
		Host.PointerUp ();
		leave (ring, target);
		// After the ten-second duration, a pointer over the ring no longer picks it up.
		Host.Run (10f);
		Host.PointerDown (screen (1, 2));
		Host.Frame ();
		Assert.False (ring.isDrag);
	}

	[Fact]
	public void removeMineAimsTheMinesAndATapOnOneRemovesIt ()
	{
		PlayerPrefs.SetInt (Powerups.REMOVE_MINE, 2);
		// TouchEyes is added to the manager's object here; the next test shows that without it the
		// store item is not taken.
		level (g => g.gameObject.AddComponent<TouchEyes> ());
		StoreInventory.GiveItem ("soomla_remove_mine", 2);
		press (typeof (UseRemoveMine));
		Assert.Equal (1, PlayerPrefs.GetInt (Powerups.REMOVE_MINE));
		Assert.Equal (1, StoreInventory.GetItemBalance ("soomla_remove_mine"));
		Assert.True (mines.All (m => m.aim.activeInHierarchy));
		Assert.False (opener.interactable);
		// screen(0, -4) touches no mine, so both stay. screen(-2, 3) is over mines[0], which is
		// destroyed; the other mine's aim goes away and the opener is enabled again.
		Host.PointerDown (screen (0, -4));
		Host.Frame ();
		Host.PointerUp ();
		Host.Frame ();
		Assert.True (mines [0] != null && mines [1] != null);
		Host.PointerDown (screen (-2, 3));
		Host.Frame ();
		Host.PointerUp ();
		Host.Frame ();
		Assert.True (mines [0] == null);
		Assert.False (mines [1].aim.activeInHierarchy);
		Assert.True (opener.interactable);
		// With the power-up spent, a tap on mines[1] at (2, 3) leaves it in place.
		Host.PointerDown (screen (2, 3));
		Host.Frame ();
		Assert.True (mines [1] != null);
	}

	[Fact]
	public void removeMineWithoutTouchEyesKeepsTheStoreItem ()
	{
		PlayerPrefs.SetInt (Powerups.REMOVE_MINE, 2);
		level ();
		// Without TouchEyes, the store item stays at 1, no mine is aimed and the opener stays
		// enabled.
		StoreInventory.GiveItem ("soomla_remove_mine", 1);
		press (typeof (UseRemoveMine));
		Assert.Equal (1, StoreInventory.GetItemBalance ("soomla_remove_mine"));
		Assert.False (mines [0].aim.activeInHierarchy);
		Assert.True (opener.interactable);
	}
}
