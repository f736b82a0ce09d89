// The map: stars, level icons, hearts and infinity, its buttons, the power-up inventory and the starter pack.
using System;
using System.IO;
using System.Linq;
using Soomla.Store;
using Trollpants.CloudOnce;
using UnityEngine;
using UnityEngine.iOS;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The map scene is built piece by piece with map(), icon() and inventory(), after hearts and prefs
/// are set. Each test then reads what MapManager shows after frames or runs.
/// </summary>
public class MapTests : SceneTest
{
	public MapTests () : base ("scroll map") {}

	Animator blackScreen;

	/// <summary>
	/// The name of the scene loaded now, used to see where a button or fade led.
	/// </summary>
	static string scene => SceneManager.GetActiveScene ().name;

	// The map scene: the store, the fade, the map manager with its panels.
	MapManager map ()
	{
		// Some tests add the Store before calling map(), so one is only added when none is found.
		if (GameObject.Find ("Store") == null) add<InitStore> ("Store");
		// Kept so tests can look for its "FadeOut" trigger before a scene change.
		blackScreen = add<Animator> ("Black Screen");
		MapManager m = add<MapManager> ("MapManager");
		m.lives = label ("Lives");
		m.newLifeTime = label ("Life Time", obj ("Life Timer"));
		m.infinityIcon = hidden ("Infinity").AddComponent<Image> ();
		m.starsText = label ("Stars");
		m.collectStar = hidden ("Collect Star");
		m.collectStar.AddComponent<AudioSource> ();
		m.collectStarText = label ("Collect Star Text", m.collectStar);
		m.collectParticle = hidden ("Collect Particle");
		m.scrollView = add<ScrollRect> ("Scroll View");
		m.buyLifePanel = hidden ("Buy Life");
		m.ratePanel = hidden ("Rate");
		m.levelSelectGuide = hidden ("Guide");
		m.detailsPanel = hidden ("Details");
		m.detailsPanel.AddComponent<DetailsPanel> ().warningPanel = hidden ("Warning");
		m.inventoryPanel = hidden ("Inventory");
		m.itemUnlockPanel = hidden ("Item Unlock");
		m.itemUnlockPanel.AddComponent<AudioSource> ();
		UnlockItemPanel unlock = m.itemUnlockPanel.AddComponent<UnlockItemPanel> ();
		unlock.itemTypeText = label ("Item Type", m.itemUnlockPanel);
		unlock.itemNameText = label ("Item Name", m.itemUnlockPanel);
		unlock.itemIcon = add<Image> ("Item Icon", m.itemUnlockPanel);
		m.starterPackPanel = hidden ("Starter Pack");
		m.starterPackPanel.AddComponent<Animator> ();
		m.starterPackSuccessPanel = hidden ("Starter Pack Success");
		return m;
	}

	// A level icon at x in the level row, as the map holds them.
	LevelDetails icon (int level, float x)
	{
		// All icons share one 2400-wide "Levels" parent, and each icon sits at x within it.
		GameObject levels = GameObject.Find ("Levels") ?? obj ("Levels");
		levels.AddComponent<RectTransform> ().sizeDelta = new Vector2 (2400, 400);
		// levelName "Level<n>" is the prefix of the _highscore and _stars prefs the icon is judged
		// by.
		LevelDetails d = add<Image> ("Level" + level + " Icon", levels).gameObject.AddComponent<LevelDetails> ();
		d.transform.localPosition = new Vector3 (x, 0, 0);
		d.levelName = "Level" + level;
		d.star1 = add<Image> ("Star1", d.gameObject);
		d.star2 = add<Image> ("Star2", d.gameObject);
		d.star3 = add<Image> ("Star3", d.gameObject);
		d.star1.sprite = d.star2.sprite = d.star3.sprite = new Sprite ();
		d.starsShadow = add<Image> ("Shadow", d.gameObject);
		d.ring = obj ("Ring", d.gameObject);
		d.levelLocked = add<Image> ("Lock", d.gameObject).gameObject;
		d.goldStar = new Sprite ();
		return d;
	}

	static void hearts (int left, double secondsSinceClock)
	{
		// isFull is set at five or more hearts. The regen clock is set that many seconds in the
		// past, so 100 s back in the 420 s period leaves 320 s to the next heart.
		SaveLoad.hearts = new Hearts (left) { isFull = left >= 5, lastAdjustmentTime = DateTime.Now.AddSeconds (-secondsSinceClock) };
	}

	/// <summary>
	/// Positive for times ahead of now.
	/// </summary>
	static double secondsFromNow (DateTime t) => (t - DateTime.Now).TotalSeconds;

	[Fact]
	public void theMapShowsTheStarsTotalThenTheNewStarsOnTop ()
	{
		// The levels hold 3 + 2 stars, but starsCollected says 3. So the map first shows 3 with
		// "+2", then after 1.5 s the total of 5, which it stores.
		PlayerPrefs.SetInt ("Level1_stars", 3);
		PlayerPrefs.SetInt ("Level2_stars", 2);
		PlayerPrefs.SetInt ("starsCollected", 3);
		MapManager.haveNewStars = true;
		MapManager.newStars = 2;
		MapManager m = map ();
		Host.Frame ();
		Assert.Equal ("3/180", m.starsText.text);
		Assert.True (m.collectStar.activeInHierarchy);
		Assert.Equal ("+2", m.collectStarText.text);
		Host.Run (1.5f);
		Assert.Equal ("5/180", m.starsText.text);
		Assert.True (m.collectParticle.activeInHierarchy);
		Assert.Equal (5, PlayerPrefs.GetInt ("starsCollected"));
		// No total stored yet: the whole total at once.
		PlayerPrefs.DeleteKey ("starsCollected");
		PlayerPrefs.SetInt ("Level60_stars", 1);
		MapManager.haveNewStars = true;
		MapManager.newStars = 2;
		m.initMap ();
		Assert.Equal ("6/180", m.starsText.text);
		m.initMap ();
		Assert.Equal ("6/180", m.starsText.text);
	}

	[Fact]
	public void levelIconsAreLockedWithoutAHighscoreAndShowGoldStarsForTheirCount ()
	{
		// Levels 1 to 4 have a highscore and 0 to 3 stars; level 5 has none and must show as
		// locked.
		for (int stars = 0; stars <= 3; stars++) {
			PlayerPrefs.SetInt ("Level" + (stars + 1) + "_highscore", 100);
			PlayerPrefs.SetInt ("Level" + (stars + 1) + "_stars", stars);
		}
		LevelDetails[] icons = Enumerable.Range (1, 5).Select (n => icon (n, n * 100)).ToArray ();
		Host.Frame ();
		for (int stars = 0; stars <= 3; stars++) {
			LevelDetails d = icons [stars];
			// Star i is gold only when i is below the level's stars, and the ring shows once a
			// level has any star.
			Assert.Equal (new[] { 0, 1, 2 }.Select (i => i < stars), new[] { d.star1, d.star2, d.star3 }.Select (i => i.sprite == d.goldStar));
			Assert.True (d.star3.gameObject.activeInHierarchy && d.star3.sprite != null);
			Assert.Equal ((stars > 0, false, true), (d.ring.activeInHierarchy, d.levelLocked.GetComponent<Image> ().enabled, d.GetComponent<Image> ().enabled));
		}
		LevelDetails locked = icons [4];
		Assert.Equal ((false, true, false), (locked.star1.gameObject.activeInHierarchy, locked.levelLocked.GetComponent<Image> ().enabled, locked.GetComponent<Image> ().enabled));
	}

	[Fact]
	public void theMapShowsHeartsAndTheRegenCountdown ()
	{
		// 100.05 s into the 420 s period leaves 319.95 s, shown as "5:19". Moving the clock one
		// more second back and running gives "5:18".
		hearts (3, 100.05);
		MapManager m = map ();
		Host.Frame ();
		Assert.Equal ("3", m.lives.text);
		Assert.Equal ("5:19", m.newLifeTime.text);
		SaveLoad.hearts.lastAdjustmentTime = SaveLoad.hearts.lastAdjustmentTime.AddSeconds (-1);
		Host.Run (1.1f);
		Assert.Equal ("5:18", m.newLifeTime.text);
		// The last heart of the period comes back: the timer goes away.
		hearts (4, 421);
		Host.Run (2f);
		Assert.Equal ("5", m.lives.text);
		Assert.False (m.newLifeTime.transform.parent.gameObject.activeInHierarchy);
	}

	[Fact]
	public void theMapCountsInfinityDownAndEndsIt ()
	{
		// Two hours of infinity show "1h 59m" from the start, with the infinity icon in place of
		// the heart count.
		SaveLoad.hearts.startInfinity (2);
		MapManager m = map ();
		Host.Frame ();
		Assert.Equal ("1h 59m", m.newLifeTime.text);
		Assert.True (m.infinityIcon.gameObject.activeInHierarchy);
		Assert.False (m.lives.gameObject.activeInHierarchy);
		// Three seconds left: minutes and seconds, then the hearts come back.
		SaveLoad.hearts.infinitHeartTime = DateTime.Now.AddHours (-2).AddSeconds (3.5);
		Host.Run (1.1f);
		Assert.Matches ("^0:0[23]$", m.newLifeTime.text);
		SaveLoad.hearts.infinitHeartTime = DateTime.Now.AddHours (-2).AddSeconds (0.5);
		Host.Run (1.1f);
		Assert.False (m.infinityIcon.gameObject.activeInHierarchy);
		Assert.True (m.lives.gameObject.activeInHierarchy);
		Assert.False (m.newLifeTime.transform.parent.gameObject.activeInHierarchy);
		// Over before the map opens: ended there.
		SaveLoad.hearts.infinitHeartTime = DateTime.Now.AddHours (-3);
		m.initMap ();
		Assert.False (SaveLoad.hearts.isInfinit);
		Assert.False (CloudVariables.isInfiniteHearts);
	}

	[Fact]
	public void theGuideShowsOnTheFirstSessionAndTheRatePromptEveryThirdOnceARun ()
	{
		MapManager m = map ();
		// session -> guide, rate prompt
		foreach (var (session, guide, rate) in new[] { (2, false, false), (3, false, true), (3, false, false), (1, true, false), (1, false, false) }) {
			PlayerPrefs.SetInt ("sessionCount", session);
			m.levelSelectGuide.SetActive (false);
			m.ratePanel.SetActive (false);
			if (session == 2) Host.Frame (); else m.initMap ();
			Assert.Equal (guide, m.levelSelectGuide.activeInHierarchy);
			Assert.Equal (rate, m.ratePanel.activeInHierarchy);
		}
		// Rating sets showRateRingMania to 0.
		m.rateRingMania ();
		Assert.Equal (0, PlayerPrefs.GetInt ("showRateRingMania"));
	}

	[Fact]
	public void theStarterPackIsOfferedAfterLevelTwoEveryThirdLevelUntilBoughtOrAdsRemoved ()
	{
		// The offer comes only with three levels played, level 2 starred, the pack not bought and
		// ads not removed. Four played, a bought pack or an owned no-ads item each keep it away,
		// and a second initMap does not show it again.
		var cases = new (int played, bool bought, bool noAds, bool offered)[] {
			(3, false, false, true), (4, false, false, false), (3, true, false, false), (3, false, true, false) };
		foreach (var c in cases) {
			// Each case starts from fresh saved data and a new store, since the bought and no-ads
			// states persist.
			Host.Reset (dataFolder);
			PlayerPrefs.DeleteAll ();
			MapManager.showStarterPack = true;
			PlayerPrefs.SetInt ("Level2_stars", 1);
			PlayerPrefs.SetInt ("levelsPlayed", c.played);
			if (c.bought) PlayerPrefs.SetInt ("boughtStarterPack", 1);
			SoomlaStore.Initialize (new RingManiaStoreAssets ());
			if (c.noAds) StoreInventory.GiveItem ("soomla_no_ads", 1);
			MapManager m = map ();
			Host.Frame ();
			Assert.Equal (c.offered, m.starterPackPanel.activeInHierarchy);
			m.starterPackPanel.SetActive (false);
			m.initMap ();
			Assert.False (m.starterPackPanel.activeInHierarchy);
		}
	}

	[Fact]
	public void theMapButtonsLoadTheStoresTheMainMenuAndTheTutorial ()
	{
		// Each button's target scene. The heart button leads to the energy store while hearts are
		// full.
		var buttons = new (Action<MapManager> press, string scene)[] {
			(m => m.gotoEnergyPacks (), "Store Energy Packs"),
			(m => m.gotoCurrencyPacks (), "Store Currency Packs"), (m => m.gotoPowerupStore (), "Store Powerups"),
			(m => m.gotoMainMenu (), "Main"), (m => m.gotoTutorialLevel (), "Lesson1"),
			(m => m.showBuyLifePanel (), "Store Energy Packs") };
		foreach (var b in buttons) {
			// Every case reloads the map and clears returnScene, so nothing left from the previous
			// button can pass the checks.
			Host.SetScene ("scroll map");
			StoreManager.returnScene = null;
			MapManager m = map ();
			Host.Frame ();
			b.press (m);
			// At 0.9 s the map is still loaded with the fade started; by 1.1 s the new scene is
			// in. Stores get "scroll map" as their return scene, and only the power-up store sets
			// initLevel.
			Host.Run (0.9f);
			Assert.Equal ("scroll map", scene);
			Assert.Contains ("FadeOut", Host.Triggers (blackScreen));
			Host.Run (0.2f);
			Assert.Equal (b.scene, scene);
			Assert.Equal (b.scene.StartsWith ("Store") ? "scroll map" : null, StoreManager.returnScene);
			Assert.Equal (b.scene == "Store Powerups", MapManager.initLevel);
		}
		// With hearts missing, the heart button opens the buy panel instead.
		hearts (4, 0);
		map ().showBuyLifePanel ();
		Assert.True (GameObject.Find ("Buy Life") != null);
	}

	[Fact]
	public void escapeLeavesTheMapUnlessAPanelHoldsItUntilItHides ()
	{
		MapManager m = map ();
		// An AnimHide panel together with doBack false holds Escape on the map; after hide(), the
		// same key reaches "Main".
		AnimHide panel = add<AnimHide> ("Panel");
		MapManager.doBack = false;
		Host.Frame ();
		Host.PressKey (KeyCode.Escape);
		Host.Run (1.5f);
		Assert.Equal ("scroll map", scene);
		panel.hide ();
		Assert.False (panel.gameObject.activeInHierarchy);
		Host.PressKey (KeyCode.Escape);
		Host.Run (1.5f);
		Assert.Equal ("Main", scene);
	}

	[Fact]
	public void theBazaarBuildHidesItsTogglesAndRunsNoHeartClock ()
	{
		// With the bazaar flag, a PariToggle's object is inactive, and the map leaves the
		// heart-clock text empty even with hearts missing.
		VersionCheck.bazaarRelease = true;
		Assert.False (obj ("Toggle").AddComponent<PariToggle> ().gameObject.activeInHierarchy);
		hearts (3, 100);
		MapManager m = map ();
		Host.Run (2f);
		Assert.Equal ("", m.newLifeTime.text);
	}

	/// <summary>
	/// Set by inventory() and read by button&lt;T&gt;(): the hidden holder for the prefab buttons,
	/// and the chosen-row prefab each button uses.
	/// </summary>
	GameObject prefabs;
	Button chosen;

	// The inventory panel: seven power-up buttons (prefabs under a hidden holder) and the chosen row.
	InitSelectionLayout inventory ()
	{
		// The prefabs stay under an inactive holder, so FindObjectsOfType only sees the copies the
		// layout makes.
		prefabs = hidden ("Prefabs");
		ArrangeSelectedItems selected = obj ("Selected Items").AddComponent<ArrangeSelectedItems> ();
		selected.remainedText = label ("Remained");
		selected.selectGuideText = label ("Select Guide");
		chosen = add<Button> ("Selected", prefabs);
		// Chosen items are 80 wide and power-up buttons 120 wide; these widths give the x
		// positions checked below.
		chosen.GetComponent<RectTransform> ().sizeDelta = new Vector2 (80, 80);
		chosen.gameObject.AddComponent<SelectedPowerupItem> ().addedAmountText = label ("Amount", chosen.gameObject);
		InitSelectionLayout layout = obj ("Layout").AddComponent<InitSelectionLayout> ();
		layout.gameObject.AddComponent<RectTransform> ().sizeDelta = new Vector2 (0, 120);
		layout.addGuideText = label ("Add Guide");
		layout.btn_ringRecovery_powerup = button<SelectRecoveryPowerup> ();
		layout.btn_ringDrag_powerup = button<SelectDragPowerup> ();
		layout.btn_magneticRod_powerup = button<SelectMagnetPowerup> ();
		layout.btn_freeze_powerup = button<SelectFreezePowerup> ();
		layout.btn_stopBlackRings_powerup = button<SelectStopBlackRingsPowerup> ();
		layout.btn_stopPumps_powerup = button<SelectStopPumpsPowerup> ();
		layout.btn_removeMine_powerup = button<SelectRemoveMinePowerup> ();
		return layout;
	}

	Button button<T> () where T : SelectPowerupItem, new()
	{
		Button b = add<Button> (typeof (T).Name, prefabs);
		b.GetComponent<RectTransform> ().sizeDelta = new Vector2 (120, 120);
		T item = b.gameObject.AddComponent<T> ();
		item.availableItemsText = label ("Available", b.gameObject);
		item.plusSign = add<Image> ("Plus", b.gameObject);
		item.selectedItemPrefab = chosen;
		return b;
	}

	/// <summary>
	/// Single fails unless exactly one active object of type T exists.
	/// </summary>
	static T one<T> () where T : Object => Object.FindObjectsOfType<T> ().Single ();

	[Fact]
	public void ownedPowerupsGetButtonsInARowAndEachPickSetsTheLevelsSelection ()
	{
		add<InitStore> ("Store");
		Host.Frame ();
		string[] items = { "soomla_speed_up_ring_recovery", "soomla_drag_rings", "soomla_magnetic_rod", "soomla_freeze", "soomla_stop_black_rings", "soomla_stop_pumps", "soomla_remove_mine" };
		string[] names = { Powerups.RING_RECOVERY_POWERUP, Powerups.DRAG_RINGS_POWERUP, Powerups.MAGNETIC_ROD_POWERUP, Powerups.FREEZE_RING_LIQUID_POWERUP, Powerups.STOP_BLACK_RINGS, Powerups.STOP_PUMPS, Powerups.REMOVE_MINE };
		// Item i is given i + 1 times, so the row's counts read 1 to 7 in this order.
		for (int i = 0; i < 7; i++) StoreInventory.GiveItem (items [i], i + 1);
		InitSelectionLayout layout = inventory ();
		ArrangeSelectedItems selected = one<ArrangeSelectedItems> ();
		// Seven slots and seven power-ups, so every pick below is accepted.
		selected.slotsRemaied = selected.powerupsRemained = 7;
		Host.Frame ();
		Host.Frame ();
		SelectPowerupItem[] row = Object.FindObjectsOfType<SelectPowerupItem> ();
		Assert.Equal (7, row.Length);
		// Seven 120-wide buttons make the layout 840 wide, with button i at x = i * 120. With
		// anything owned, the add guide hides.
		Assert.Equal (840, layout.GetComponent<RectTransform> ().sizeDelta.x);
		Assert.False (layout.addGuideText.gameObject.activeInHierarchy);
		for (int i = 0; i < 7; i++) {
			Assert.Equal (i * 120f, row [i].transform.localPosition.x);
			Assert.Equal ((i + 1).ToString (), row [i].availableItemsText.text);
			// Each pick sets the level's selection pref for that kind to 1.
			row [i].addPowerup ();
			Assert.Equal (1, PlayerPrefs.GetInt (names [i]));
		}
		// Nothing owned (another device): no button, the hint to add one stays.
		Host.Reset (Path.Combine (dataFolder, "new device"));
		SoomlaStore.Initialize (new RingManiaStoreAssets ());
		layout = inventory ();
		Host.Frame ();
		Assert.Empty (Object.FindObjectsOfType<SelectPowerupItem> ());
		Assert.True (layout.addGuideText.gameObject.activeInHierarchy);
	}

	[Fact]
	public void pickingAndRemovingKeepsTheSlotAndPowerupCountsAndTheSelection ()
	{
		add<InitStore> ("Store");
		Host.Frame ();
		StoreInventory.GiveItem ("soomla_drag_rings", 2);
		StoreInventory.GiveItem ("soomla_stop_pumps", 1);
		StoreInventory.GiveItem ("soomla_stop_black_rings", 3);
		StoreInventory.GiveItem ("soomla_freeze", 1);
		// A freeze selection left over from before is reset to 0 when the screen opens.
		PlayerPrefs.SetInt (Powerups.FREEZE_RING_LIQUID_POWERUP, 4);
		inventory ();
		Host.Frame ();
		Host.Frame ();
		ArrangeSelectedItems selected = one<ArrangeSelectedItems> ();
		// The screen starts with nothing chosen.
		Assert.Equal (0, PlayerPrefs.GetInt (Powerups.FREEZE_RING_LIQUID_POWERUP));
		SelectPowerupItem drag = one<SelectDragPowerup> (), pumps = one<SelectStopPumpsPowerup> ();
		SelectPowerupItem black = one<SelectStopBlackRingsPowerup> (), freeze = one<SelectFreezePowerup> ();
		// Only two drag items are owned, so the third pick is refused and the button disabled. The
		// limits start at 3 slots and 5 power-ups, leaving (2, 3).
		drag.addPowerup ();
		drag.addPowerup ();
		drag.addPowerup ();
		Assert.False (drag.GetComponent<Button> ().interactable);
		Assert.Equal (2, PlayerPrefs.GetInt (Powerups.DRAG_RINGS_POWERUP));
		Assert.Equal ((2, 3), (selected.slotsRemaied, selected.powerupsRemained));
		Assert.EndsWith ("3", selected.remainedText.text);
		pumps.addPowerup ();
		black.addPowerup ();
		// Three slots taken: a fourth kind is refused.
		freeze.addPowerup ();
		Assert.Equal (0, PlayerPrefs.GetInt (Powerups.FREEZE_RING_LIQUID_POWERUP));
		black.addPowerup ();
		// Five power-ups taken: no more of a kind already chosen.
		black.addPowerup ();
		Assert.Equal (2, PlayerPrefs.GetInt (Powerups.STOP_BLACK_RINGS));
		SelectedPowerupItem[] chosen = Object.FindObjectsOfType<SelectedPowerupItem> ();
		// Chosen items line up 80 apart in pick order, and the drag item shows its amount of 2.
		Assert.Equal (new[] { 0f, 80f, 160f }, chosen.Select (c => c.transform.localPosition.x));
		Assert.Equal ("2", chosen [0].addedAmountText.text);
		// Two removals empty the drag item, which is destroyed. Its selection returns to 0, and
		// its button is enabled again with 2 owned. One slot and two power-ups are free again, and
		// the rest shift left to 0 and 80.
		chosen [0].removeItem ();
		chosen [0].removeItem ();
		Host.Frame ();
		Assert.True (chosen [0] == null);
		Assert.Equal (0, PlayerPrefs.GetInt (Powerups.DRAG_RINGS_POWERUP));
		Assert.Equal ("2", drag.availableItemsText.text);
		Assert.True (drag.GetComponent<Button> ().interactable);
		Assert.Equal ((1, 2), (selected.slotsRemaied, selected.powerupsRemained));
		Assert.Equal (new[] { 0f, 80f }, new[] { chosen [1], chosen [2] }.Select (c => c.transform.localPosition.x));
		// Removing everything brings back the select guide and clears the selections.
		chosen [1].removeItem ();
		chosen [2].removeItem ();
		chosen [2].removeItem ();
		Assert.True (selected.selectGuideText.gameObject.activeInHierarchy);
		Assert.Equal (0, PlayerPrefs.GetInt (Powerups.STOP_BLACK_RINGS) + PlayerPrefs.GetInt (Powerups.STOP_PUMPS));
	}

	// The level last played, its icon and the bound the map scrolls by.
	void lastPlayed (int level)
	{
		// The icon at x 600 in a 2400-wide bound gives the scroll position 600 / 2400 = 0.25.
		icon (level, 600);
		obj ("Level Bound").AddComponent<RectTransform> ().sizeDelta = new Vector2 (2400, 100);
		PlayerPrefs.SetInt ("LastPlayedLevel", level);
	}

	[Fact]
	public void theMapScrollsToTheLastLevelLevelOneOpensTheDetailsPanelOtherLevelsTheInventory ()
	{
		// With initLevel set and level 1 last played, the map opens the details panel for Level1
		// and clears the flag.
		MapManager.initLevel = true;
		lastPlayed (1);
		MapManager m = map ();
		Host.Frame ();
		Assert.Equal (0.25f, m.scrollView.horizontalNormalizedPosition, 3);
		Assert.True (m.detailsPanel.activeInHierarchy);
		Assert.False (m.inventoryPanel.activeInHierarchy);
		Assert.Equal ("Level1", DetailsPanel.levelNameString);
		Assert.False (MapManager.initLevel);
		// The next level after level 4, opened once the new stars have been counted.
		Host.Reset (dataFolder);
		// initNextLevel after level 4 with one new star waits for the star count: the inventory
		// for Level5 is closed at 1.5 s and open at 1.6 s. Both flags clear, and the pending
		// drag-rings unlock shows its name and clears isItemUnlocked.
		MapManager.initLevel = MapManager.initNextLevel = MapManager.haveNewStars = true;
		MapManager.newStars = 1;
		PlayerPrefs.SetInt ("isItemUnlocked", 1);
		UnlockItemPanel.itemToUnlock = Powerups.DRAG_RINGS_POWERUP;
		lastPlayed (4);
		m = map ();
		Host.Run (1.5f);
		Assert.False (m.inventoryPanel.activeInHierarchy);
		Host.Run (0.1f);
		Assert.True (m.inventoryPanel.activeInHierarchy);
		Assert.False (m.detailsPanel.activeInHierarchy);
		Assert.Equal ("Level5", DetailsPanel.levelNameString);
		Assert.False (MapManager.initLevel || MapManager.initNextLevel);
		Assert.True (m.itemUnlockPanel.activeInHierarchy);
		Assert.Equal (LanguageManager.languageClass.getString ("dragPowerup"), m.itemUnlockPanel.GetComponent<UnlockItemPanel> ().itemNameText.text);
		Assert.Equal (0, PlayerPrefs.GetInt ("isItemUnlocked"));
	}

	[Fact]
	public void playTakesAHeartAndLoadsTheLevelOrWarnsWithNoHeartLeftUnlessHeartsAreUnlimited ()
	{
		MapManager.initLevel = true;
		lastPlayed (1);
		MapManager m = map ();
		Host.Frame ();
		DetailsPanel details = m.detailsPanel.GetComponent<DetailsPanel> ();
		// Starting from full hearts, play takes one, leaving 4, and Level1 loads after the 0.6 s
		// fade.
		details.play ();
		Assert.Equal (4, SaveLoad.hearts.heartsLeft);
		Assert.Contains ("FadeOut", Host.Triggers (blackScreen));
		Host.Run (0.6f);
		Assert.Equal ("Level1", scene);
		Host.SetScene ("scroll map");
		// With no hearts, playing Level7 shows the warning, stays on the map and takes nothing.
		// With infinity started, it loads Level7 and the hearts stay at 0.
		hearts (0, 10);
		m = map ();
		Host.Frame ();
		details = m.detailsPanel.GetComponent<DetailsPanel> ();
		details.show ("Level7");
		details.play ();
		Host.Run (1f);
		Assert.True (details.warningPanel.activeInHierarchy);
		Assert.Equal ("scroll map", scene);
		Assert.Equal (0, SaveLoad.hearts.heartsLeft);
		// Unlimited hearts play on and take none.
		SaveLoad.hearts.startInfinity (2);
		details.play ();
		Host.Run (0.6f);
		Assert.Equal ("Level7", scene);
		Assert.Equal (0, SaveLoad.hearts.heartsLeft);
	}

	[Fact]
	public void aLossFromFullStartsTheSevenMinuteClockAndTheFullHeartsReminder ()
	{
		// Runs as on iPhone, where NotificationServices holds the scheduled reminders checked
		// below.
		Host.Platform = RuntimePlatform.IPhonePlayer;
		// A loss from five hearts starts the clock now, with a reminder one 420 s period ahead.
		SaveLoad.adjustHeart (-1);
		Assert.Equal (4, SaveLoad.hearts.heartsLeft);
		Assert.False (SaveLoad.hearts.isFull);
		Assert.InRange (secondsFromNow (SaveLoad.hearts.lastAdjustmentTime), -2, 0);
		Assert.InRange (secondsFromNow (NotificationServices.scheduledLocalNotifications.Single ().fireDate), 417, 420);
		// A later loss keeps the running clock; the one reminder moves to when all are back.
		DateTime clock = DateTime.Now.AddSeconds (-100);
		SaveLoad.hearts.lastAdjustmentTime = clock;
		SaveLoad.adjustHeart (-1);
		Assert.Equal (clock, SaveLoad.hearts.lastAdjustmentTime);
		Assert.Equal (3, CloudVariables.heartsLeft);
		LocalNotification reminder = NotificationServices.scheduledLocalNotifications.Single ();
		Assert.Equal (NotificationManager.HEALTH_FULL_NOTIFICATION_TEXT, reminder.alertBody);
		Assert.InRange (secondsFromNow (reminder.fireDate), 737, 740);
	}

	[Fact]
	public void wholePeriodsComeBackAsHeartsKeepingTheRemainderAndNeverAboveFive ()
	{
		// Two hearts with two periods and 100.5 s passed: two hearts return, making 4. The clock
		// moves exactly 840 s, and checkLives returns the 319.5 s left to the next heart.
		hearts (2, 2 * 420 + 100.5);
		DateTime clock = SaveLoad.hearts.lastAdjustmentTime;
		Assert.InRange (SaveLoad.checkLives (), 318, 319);
		Assert.Equal (4, SaveLoad.hearts.heartsLeft);
		Assert.Equal (clock.AddSeconds (840), SaveLoad.hearts.lastAdjustmentTime);
		Assert.False (SaveLoad.hearts.isFull);
		// Four periods for three hearts only fill to five, and adjustHeart(5) on full hearts stays
		// at 5.
		hearts (3, 4 * 420 + 5);
		SaveLoad.checkLives ();
		Assert.Equal (5, SaveLoad.hearts.heartsLeft);
		Assert.True (SaveLoad.hearts.isFull);
		SaveLoad.adjustHeart (5);
		Assert.Equal (5, SaveLoad.hearts.heartsLeft);
		Assert.True (CloudVariables.isFull);
		// Bonus hearts above five: a loss takes one of them, a gain keeps them.
		SaveLoad.addLife ();
		SaveLoad.addLife ();
		SaveLoad.adjustHeart (-1);
		SaveLoad.adjustHeart (1);
		Assert.Equal (6, SaveLoad.hearts.heartsLeft);
	}

	[Fact]
	public void infinityLastsItsHoursAndIsExtendedWhenBoughtAgain ()
	{
		Host.Platform = RuntimePlatform.IPhonePlayer;
		add<InitStore> ("Store");
		Host.Frame ();
		// A loss first schedules the full-hearts reminder, which the purchase must replace.
		SaveLoad.adjustHeart (-1);
		// 45 gems pay for the two-hour item. Afterwards infinity is on, hearts count as full and
		// about 120 minutes remain.
		StoreInventory.GiveItem ("currency_gem", 45);
		StoreInventory.BuyItem ("soomla_unlimited_energy_twohour_life");
		Host.Frame ();
		Assert.True (SaveLoad.hearts.isInfinit && SaveLoad.hearts.isFull);
		Assert.InRange (SaveLoad.checkInfinit ().TotalMinutes, 119.9, 120);
		// The full-hearts reminder goes: only the end one is left.
		Assert.Equal (NotificationManager.UNLIMITED_HEARTS_END_NOTIFICATION_TEXT, NotificationServices.scheduledLocalNotifications.Single ().alertBody);
		DateTime started = SaveLoad.hearts.infinitHeartTime;
		// Buying five hours during infinity adds to the duration (2 + 5 = 7) and keeps the start
		// time.
		StoreInventory.BuyItem ("soomla_unlimited_energy_fivehour_life");
		Host.Frame ();
		Assert.Equal (7, SaveLoad.hearts.infinitDuration);
		Assert.Equal (started, SaveLoad.hearts.infinitHeartTime);
		Assert.Equal (7, CloudVariables.infiniteHeartDuration);
	}

	[Fact]
	public void theStarterPackGivesCoinsGemsAndADayOfInfiniteHeartsShownOnTheMap ()
	{
		// A starred level 2 brings up the starter-pack panel after two frames, showing the store's
		// price.
		PlayerPrefs.SetInt ("Level2_stars", 1);
		hearts (3, 100);
		MapManager m = map ();
		GameObject wait = obj ("IAP Wait");
		GemCurrencyPack pack = add<GemCurrencyPack> ("Buy Starter Pack", m.starterPackPanel);
		pack.packContent = 1;
		pack.priceText = label ("Price", pack.gameObject);
		Host.Frame ();
		Host.Frame ();
		Assert.True (m.starterPackPanel.activeInHierarchy);
		Assert.Equal ("$4.99", pack.priceText.text);
		SoomlaStore.MarketPays = true;
		// The paid purchase gives 5000 coins, marks the pack bought and starts 24 hours of
		// infinity, shown as "23h 59m". The wait overlay and the offer hide, and the success panel
		// shows.
		pack.buyStarterPack ();
		Host.Run (0.6f);
		Assert.Equal (5000, StoreInventory.GetItemBalance ("currency_coin"));
		Assert.Equal (1, PlayerPrefs.GetInt ("boughtStarterPack"));
		Assert.True (SaveLoad.hearts.isInfinit);
		Assert.Equal (24, SaveLoad.hearts.infinitDuration);
		Assert.Equal ("23h 59m", m.newLifeTime.text);
		Assert.True (m.infinityIcon.gameObject.activeInHierarchy);
		Assert.False (m.lives.gameObject.activeInHierarchy || wait.activeInHierarchy);
		Assert.Contains ("hide", Host.Triggers (m.starterPackPanel.GetComponent<Animator> ()));
		Assert.True (m.starterPackSuccessPanel.activeInHierarchy);
	}

	[Fact]
	public void theStarterPackTestGrantGivesCoinsAndOneDayOfInfiniteHeartsShownOnTheMap ()
	{
		MapManager m = map ();
		obj ("IAP Wait");
		Host.Frame ();
		GemCurrencyPack pack = add<GemCurrencyPack> ("Test Starter Pack");
		pack.priceText = label ("Test Price");
		// testStarterPack grants the same coins and day of infinity without MarketPays being set.
		pack.testStarterPack ();
		Host.Run (0.6f);
		Assert.Equal (5000, StoreInventory.GetItemBalance ("currency_coin"));
		Assert.Equal (24, SaveLoad.hearts.infinitDuration);
		Assert.True (m.infinityIcon.gameObject.activeInHierarchy && m.starterPackSuccessPanel.activeInHierarchy);
	}
}
