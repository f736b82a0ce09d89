// The stores, their events, the cloud save and load, leaderboards, achievements and video ads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Soomla.Store;
using Trollpants.CloudOnce;
using UnityEngine;
using UnityEngine.iOS;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds the scene objects that the store scripts look up by name, wires their public
/// fields, and presses their buttons by calling the button methods directly. It then checks store
/// balances, PlayerPrefs keys, CloudVariables and which panels are active.
/// </summary>
public class StoreTests : SceneTest
{
	// The launch scene's store object; its events arrive a frame later.
	static void store ()
	{
		// InitStore starts on the first frame. The second frame lets the events it raises arrive,
		// so a caller can read balances as soon as this returns.
		add<InitStore> ("Store");
		Host.Frame ();
		Host.Frame ();
	}

	/// <summary>
	/// Reads the same inventory that the buy panels and packs change, so a test sees a purchase
	/// without going through any label.
	/// </summary>
	static int balance (string itemId) => StoreInventory.GetItemBalance (itemId);

	// A store's buy panel with its coin and gem warnings, as the store scenes hold it.
	static BuyPanel buyPanel ()
	{
		// The panels start hidden, and a test learns which one a purchase opened from
		// activeInHierarchy: the buy panel itself, the coin warning or the gem warning.
		BuyPanel buy = hidden ("Buy Panel").AddComponent<BuyPanel> ();
		buy.titleText = label ("Title", buy.gameObject);
		buy.amountText = label ("Amount", buy.gameObject);
		buy.gemWarningPanel = hidden ("Gem Warning");
		buy.coinWarningPanel = hidden ("Coins Warning").AddComponent<CoinsWarning> ();
		buy.coinWarningPanel.gemsText = label ("Gems", buy.coinWarningPanel.gameObject);
		// The coin warning shares the buy panel's gem warning object, so a gem purchase it offers
		// and cannot pay for opens the same panel that buyItem opens.
		buy.coinWarningPanel.gemWarningPanel = buy.gemWarningPanel;
		add<AudioSource> ("SoundManager");
		return buy;
	}

	static (OneEnergyPack, FullEnergyPack) heartButtons (BuyPanel buy)
	{
		// The packs sit on Button objects because the tests judge them by the Button's
		// interactable flag, not by anything on the pack.
		OneEnergyPack one = add<Button> ("One Energy Pack").gameObject.AddComponent<OneEnergyPack> ();
		FullEnergyPack full = add<Button> ("Full Energy Pack").gameObject.AddComponent<FullEnergyPack> ();
		one.buyPanel = full.buyPanel = buy;
		// One frame lets both packs set their buttons from the current hearts before the caller
		// reads them.
		Host.Frame ();
		return (one, full);
	}

	static bool enabled (Component button) => button.GetComponent<Button> ().interactable;

	// A level scene with what GameManager looks up, started (the scene before it is unloaded).
	static GameManager level (int no)
	{
		// The scene load finishes on the next frame, and the objects added after it belong to the
		// new level scene.
		SceneManager.LoadScene ("Level" + no);
		Host.Frame ();
		// Tagged so that Camera.main finds it.
		add<Camera> ("Main Camera").gameObject.tag = "MainCamera";
		GameObject bar = obj ("Progress");
		bar.AddComponent<Animator> ();
		ProgressBar progress = add<Image> ("ProgressBar", bar).gameObject.AddComponent<ProgressBar> ();
		progress.star2 = add<Image> ("Star2", bar);
		progress.star3 = add<Image> ("Star3", bar);
		progress.particle2 = hidden ("Particle2", bar);
		progress.particle3 = hidden ("Particle3", bar);
		add<AudioSource> ("SoundManager");
		label ("Bonus Text");
		// GameManager's fields are filled before the frame below, so its start code finds every
		// panel and label it needs.
		GameManager game = add<GameManager> ("GameManager");
		game.levelNo = no;
		game.leftWall = obj ("Left Wall");
		game.rightWall = obj ("Right Wall");
		game.levelText = label ("Level Text");
		game.scoreText = label ("Score Text");
		game.scoreStar2 = obj ("Score Star2");
		game.scoreStar3 = obj ("Score Star3");
		game.scorePanel = hidden ("Score Panel");
		game.gameoverPanel = hidden ("Gameover Panel");
		game.gameoverPanel.AddComponent<Animator> ();
		// An empty ring list, so the level starts with no rings to track.
		game.rings = new List<Ring> ();
		// Runs GameManager's start code with every reference set.
		Host.Frame ();
		return game;
	}

	// Finishes a level at once: the full time bonus, 3500 points.
	static void finish (int no)
	{
		level (no).skipLevel ();
		// One more frame lets the results of the finished level reach the store, the cloud and the
		// leaderboards before the caller asserts.
		Host.Frame ();
	}

	static Ring blackRing ()
	{
		GameObject ring = obj ("Black Ring");
		// The tag and the Rigidbody are what the tests rely on when a black ring's OnTriggerEnter
		// is sent a hollow.
		ring.tag = "Black Ring";
		ring.AddComponent<Rigidbody> ();
		return ring.AddComponent<Ring> ();
	}

	static Collider hollow ()
	{
		Collider pit = add<Collider> ("Hollow");
		// The lowercase tag is kept exactly as written, because the black ring's trigger is
		// matched against this object.
		pit.gameObject.tag = "hollow";
		return pit;
	}

	// A highscore the cloud holds.
	static void cloudScore (int level, int score) => typeof (CloudVariables).GetProperty ("level" + level + "Highscore").SetValue (null, score);

	[Fact]
	public void aFirstSessionStartsWithThreeGemsAndTheLabelsCloudAndPricesFollowTheStore ()
	{
		// A session count of 1 marks the first session. The three gems checked below are only
		// given then, as the next test shows with a count of 2.
		PlayerPrefs.SetInt ("sessionCount", 1);
		Text gems = label ("Gem Text"), coins = label ("Coin Text");
		store ();
		Assert.Equal (3, balance ("currency_gem"));
		Assert.Equal ("3", gems.text);
		Assert.Equal (3, CloudVariables.gems);

		// The currency packs read their prices from the store's market items, so the labels show
		// the store's prices and not a value set here.
		Host.SetScene ("Store Currency Packs");
		CoinCurrencyPack coinPack = add<CoinCurrencyPack> ("Coin Pack");
		coinPack.packContent = 5000;
		coinPack.priceText = label ("Coin Price");
		GemCurrencyPack gemPack = add<GemCurrencyPack> ("Gem Pack");
		gemPack.packContent = 12;
		gemPack.priceText = label ("Gem Price");
		Host.Frame ();
		Assert.Equal ("$0.99", coinPack.priceText.text);
		Assert.Equal ("$1.99", gemPack.priceText.text);

		// One gem for 1000 coins: 3 gems become 2. The labels and the cloud copies follow the same
		// purchase.
		coinPack.buy1000coisWithGem ();
		Host.Frame ();
		Assert.Equal (("2", "1000"), (gems.text, coins.text));
		Assert.Equal ((2, 1000), (CloudVariables.gems, CloudVariables.coins));
	}

	[Fact]
	public void powerUpsAreGivenOnceWhenTheirLevelIsUnlockedAndGemsOnlyOnTheFirstSession ()
	{
		// With a second session the store gives no starting gems.
		PlayerPrefs.SetInt ("sessionCount", 2);
		store ();
		Assert.Equal (0, balance ("currency_gem"));
		var unlocks = new (int level, string item, Func<int> cloud) [] {
			(3, "soomla_freeze", () => CloudVariables.freezeCount),
			(8, "soomla_drag_rings", () => CloudVariables.dragCount),
			(11, "soomla_stop_black_rings", () => CloudVariables.stopBlackCount),
			(31, "soomla_speed_up_ring_recovery", () => CloudVariables.recoveryCount),
			(42, "soomla_stop_pumps", () => CloudVariables.stopPumpsCount) };
		foreach (var (level, item, cloud) in unlocks) {
			Assert.Equal (0, balance (item));
			// Writing a level's highscore key, even with 0, marks that level as reached, and that
			// is what unlocks its power-up.
			PlayerPrefs.SetInt ("Level" + level + "_highscore", 0);
			// updateItems is called twice, and the balance must still be 3, so the gift is given
			// once per unlock and not on every call.
			InitStore.updateItems ();
			InitStore.updateItems ();
			Host.Frame ();
			Assert.Equal (3, balance (item));
			Assert.Equal (3, cloud ());
		}
	}

	[Fact]
	public void aHeartBoughtWithAGemAddsOneAndTheButtonsFollowTheHearts ()
	{
		store ();
		Host.SetScene ("Store Energy Packs");
		// Hearts go from 5 to 3, which opens both heart buttons. The full pack is only open at
		// three hearts or fewer.
		SaveLoad.hearts.adjustHearts (-2, 0);
		StoreInventory.GiveItem ("currency_gem", 2);
		BuyPanel buy = buyPanel ();
		var (one, full) = heartButtons (buy);
		Assert.True (enabled (one) && enabled (full));

		// Opening the one-heart pack shows the buy panel with the gem balance after the price: 2
		// gems minus 1 shows "Gems: 1".
		one.buyOneEnergy ();
		Assert.True (buy.gameObject.activeInHierarchy);
		Assert.Equal ("Gems: 1", buy.amountText.text);
		buy.buyItem ();
		Host.Frame ();
		// 3 hearts plus 1 makes 4, with the cloud kept in step. At 4 hearts only the full pack
		// closes.
		Assert.Equal ((4, 4, 1), (SaveLoad.hearts.heartsLeft, CloudVariables.heartsLeft, balance ("currency_gem")));
		Assert.True (enabled (one));
		Assert.False (enabled (full));

		one.buyOneEnergy ();
		buy.buyItem ();
		Host.Frame ();
		// A fifth heart fills the hearts and closes the one-heart button. The soomla_add_life item
		// is used up into the heart, not kept as a balance.
		Assert.Equal ((5, 0, 0), (SaveLoad.hearts.heartsLeft, balance ("currency_gem"), balance ("soomla_add_life")));
		Assert.False (enabled (one));

		// With no gems left, the full pack opens the gem warning instead of buying.
		full.buyFullEnergy ();
		buy.buyItem ();
		Host.Frame ();
		Assert.True (buy.gemWarningPanel.activeInHierarchy);
	}

	[Fact]
	public void theFullPackIsOpenOnlyAtThreeHeartsOrFewerAndFillsThemLockingBothButtons ()
	{
		store ();
		Host.SetScene ("Store Energy Packs");
		// 5 minus 4 leaves 1 heart. The full pack costs all 4 gems and fills the hearts, which
		// closes both buttons.
		SaveLoad.hearts.adjustHearts (-4, 0);
		StoreInventory.GiveItem ("currency_gem", 4);
		BuyPanel buy = buyPanel ();
		var (one, full) = heartButtons (buy);
		full.buyFullEnergy ();
		buy.buyItem ();
		Host.Frame ();
		Assert.Equal ((5, true, 0), (SaveLoad.hearts.heartsLeft, SaveLoad.hearts.isFull, balance ("currency_gem")));
		Assert.False (enabled (one) || enabled (full));

		// At 4 hearts after a reload, the buttons are set up fresh: the one-heart pack opens and
		// the full pack stays closed.
		SaveLoad.hearts.adjustHearts (-1, 0);
		SceneManager.LoadScene ("Store Energy Packs");
		Host.Frame ();
		(one, full) = heartButtons (buyPanel ());
		Assert.True (enabled (one));
		Assert.False (enabled (full));
	}

	[Fact]
	public void infinityPacksRemindFifteenMinutesBeforeTheirEndAndLockTheHeartButtons ()
	{
		store ();
		Host.SetScene ("Store Energy Packs");
		// The iPhone platform routes the reminder through NotificationServices, where the test
		// finds it.
		Host.Platform = RuntimePlatform.IPhonePlayer;
		SaveLoad.hearts.adjustHearts (-3, 0);
		// 110 gems pay for all three infinity packs exactly, as the zero balance after the loop
		// shows.
		StoreInventory.GiveItem ("currency_gem", 110);
		BuyPanel buy = buyPanel ();
		InfinitLifePack packs = add<InfinitLifePack> ("Infinit Packs");
		packs.buyPanel = buy;
		var cases = new (Action open, int hours) [] { (packs.buyTwoHoursPack, 2), (packs.buyFiveHoursPack, 5), (packs.buyOneDayPack, 24) };
		foreach (var (open, hours) in cases) {
			// Each pack starts from ended infinity, so each one's duration and reminder are
			// checked on their own.
			SaveLoad.hearts.endInfinity ();
			open ();
			buy.buyItem ();
			Host.Frame ();
			Assert.Equal ((true, hours, 5), (SaveLoad.hearts.isInfinit, SaveLoad.hearts.infinitDuration, SaveLoad.hearts.heartsLeft));
			LocalNotification reminder = Assert.Single (NotificationServices.scheduledLocalNotifications,
				n => n.alertBody == NotificationManager.UNLIMITED_HEARTS_END_NOTIFICATION_TEXT);
			// The reminder fires 15 minutes before the end, with a minute's slack each way: for
			// the 2-hour pack that is 104 to 106 minutes from now.
			Assert.InRange ((reminder.fireDate - DateTime.Now).TotalMinutes, hours * 60 - 16, hours * 60 - 14);
		}
		Assert.Equal (0, balance ("currency_gem"));

		// While infinity runs, both heart buttons stay closed even after losing 3 hearts.
		SaveLoad.hearts.adjustHearts (-3, 0);
		var (one, full) = heartButtons (buy);
		Assert.False (enabled (one) || enabled (full));
	}

	[Fact]
	public void backReturnsFromTheCurrencyPacksToTheStoreThatSentThereThenToTheMap ()
	{
		store ();
		Host.SetScene ("Store Energy Packs");
		BuyPanel buy = buyPanel ();
		add<Animator> ("Black Screen");
		// The buy panel leaves for the currency packs through the black screen's fade. Running 1.1
		// seconds lets that scene change finish.
		buy.showCurrencyPakcs ();
		Host.Run (1.1f);
		Assert.Equal ("Store Currency Packs", SceneManager.GetActiveScene ().name);
		// Back returns to the store that sent the player to the currency packs, and back from
		// there goes to the map. A new StoreManager is added after each scene change because the
		// old one left with its scene.
		add<StoreManager> ("Store Manager").back ();
		Host.Frame ();
		Assert.Equal ("Store Energy Packs", SceneManager.GetActiveScene ().name);
		add<StoreManager> ("Store Manager").back ();
		Host.Frame ();
		Assert.Equal ("scroll map", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void aPowerUpUnlockedByItsLevelShowsItsBalanceAndShortOfCoinsIsOfferedForGems ()
	{
		store ();
		Host.SetScene ("Store Powerups");
		BuyPanel buy = buyPanel ();
		CoinsWarning offer = buy.coinWarningPanel;
		RingDrag drag = add<RingDrag> ("Ring Drag");
		drag.buyPanel = buy;
		drag.lockPanel = hidden ("Lock Panel");
		// Reaching level 8 unlocks the drag power-up and gives 3 of it, which the balance label
		// shows.
		PlayerPrefs.SetInt ("Level8_highscore", 0);
		InitStore.updateItems ();
		ItemBalances shown = label ("Drag Balance").gameObject.AddComponent<ItemBalances> ();
		shown.powerupName = "Ring Drag";
		Host.Frame ();
		Assert.Equal ("You Have: 3", shown.GetComponent<Text> ().text);

		// With no coins the 5x pack opens the coin warning, which offers the pack for 3 gems.
		drag.buyRingDragPowerup5xPack ();
		buy.buyItem ();
		Assert.True (offer.gameObject.activeInHierarchy);
		Assert.Equal ("3", offer.gemsText.text);
		// With no gems the offer closes and the gem warning opens, and the drag balance stays at
		// 3.
		offer.buyWithGem ();
		Assert.True (buy.gemWarningPanel.activeInHierarchy);
		Assert.False (offer.gameObject.activeInHierarchy);
		Assert.Equal (3, balance ("soomla_drag_rings"));

		StoreInventory.GiveItem ("currency_gem", 3);
		// With 3 gems the same offer adds 5 drags, 3 plus 5 making 8, and uses every gem.
		buy.buyItem ();
		offer.buyWithGem ();
		Assert.Equal ((8, 0), (balance ("soomla_drag_rings"), balance ("currency_gem")));
	}

	[Fact]
	public void everyPowerUpUnlocksByItsOwnKeyAndIsSoldSingleOrFiveForItsCoins ()
	{
		store ();
		Host.SetScene ("Store Powerups");
		BuyPanel buy = buyPanel ();
		GameObject locked = hidden ("Lock Panel");
		// Each coin figure is the single price plus the 5x pack price, so buying both spends
		// exactly what is given below and leaves 1 plus 5, 6 of the item. The magnetic rod has no
		// unlock key and is sold without a lock.
		var items = new (Func<GameObject, MonoBehaviour> shop, string key, string item, int coins) [] {
			(g => g.AddComponent<RingDrag> (), "ringDragUnlocked", "soomla_drag_rings", 800 + 3200),
			(g => g.AddComponent<RingRecovery> (), "ringRecoveryUnlocked", "soomla_speed_up_ring_recovery", 500 + 2000),
			(g => g.AddComponent<Freeze> (), "freezeUnlocked", "soomla_freeze", 400 + 1600),
			(g => g.AddComponent<StopPumps> (), "stopPumpsUnlocked", "soomla_stop_pumps", 750 + 3000),
			(g => g.AddComponent<StopBlackRings> (), "stopBlackRingsUnlocked", "soomla_stop_black_rings", 500 + 1500),
			(g => g.AddComponent<RemoveMine> (), "removeMineUnlocked", "soomla_remove_mine", 1200 + 4800),
			(g => g.AddComponent<MagneticRod> (), null, "soomla_magnetic_rod", 700 + 2800) };
		foreach (var (make, key, item, coins) in items) {
			MonoBehaviour shop = make (obj ("Shop"));
			Type type = shop.GetType ();
			type.GetField ("buyPanel").SetValue (shop, buy);
			// Only some power-up scripts have a lockPanel field. For the others this sets nothing.
			type.GetField ("lockPanel")?.SetValue (shop, locked);
			// The item's two buttons: the single one, then the 5x pack.
			var buttons = type.GetMethods ().Where (m => m.Name.StartsWith ("buy")).OrderBy (m => m.Name.EndsWith ("5xPack")).ToArray ();
			if (key != null) {
				// While the item is locked, every button shows the lock panel and never opens the
				// buy panel.
				foreach (var button in buttons) button.Invoke (shop, null);
				Assert.True (locked.activeInHierarchy, type.Name);
				Assert.False (buy.gameObject.activeInHierarchy, type.Name);
				locked.SetActive (false);
				PlayerPrefs.SetInt (key, 1);
			}
			StoreInventory.GiveItem ("currency_coin", coins);
			foreach (var button in buttons) {
				button.Invoke (shop, null);
				buy.buyItem ();
			}
			Assert.Equal ((6, 0), (balance (item), balance ("currency_coin")));
			// Enough coins means the coin warning never opened for any item.
			Assert.False (buy.coinWarningPanel.gameObject.activeInHierarchy, type.Name);
			buy.gameObject.SetActive (false);
		}
		// The upgrade levels of drag and recovery are sold for coins too.
		StoreInventory.GiveItem ("currency_coin", 1200);
		foreach (string upgrade in new[] { "soomla_drag_rings_level2", "soomla_drag_rings_level3", "soomla_speed_up_ring_recovery_2x", "soomla_speed_up_ring_recovery_3x" }) {
			StoreInventory.BuyItem (upgrade);
		}
		Assert.Equal (0, balance ("currency_coin"));
		// The next start keeps them all: the cloud load restores five, the store keeps the others.
		restart ();
		foreach (var (make, key, item, coins) in items) Assert.Equal (6, balance (item));
	}

	[Fact]
	public void aGemBuysAThousandCoinsAndAnUnpaidPurchaseOrRestoreHidesTheWaitPanel ()
	{
		store ();
		Host.SetScene ("Store Currency Packs");
		// The wait panel hangs off StoreManager, which hides it when a market purchase ends.
		GameObject wait = hidden ("Wait Panel");
		add<StoreManager> ("Store Manager").waitPanel = wait;
		CoinCurrencyPack coinPack = add<CoinCurrencyPack> ("Coin Pack");
		coinPack.priceText = label ("Coin Price");
		GemCurrencyPack gemPack = add<GemCurrencyPack> ("Gem Pack");
		gemPack.priceText = label ("Gem Price");
		StoreInventory.GiveItem ("currency_gem", 1);
		Text coins = label ("Coins").gameObject.AddComponent<CoinItem> ().GetComponent<Text> ();
		Text gems = label ("Gems").gameObject.AddComponent<GemItem> ().GetComponent<Text> ();
		Host.Frame ();
		Assert.Equal (("0", "1"), (coins.text, gems.text));

		// The second call has no gem left to pay with, so coins stay at 1000 and gems at 0.
		coinPack.buy1000coisWithGem ();
		coinPack.buy1000coisWithGem ();
		Assert.Equal ((1000, 0), (balance ("currency_coin"), balance ("currency_gem")));

		// Without the market paying, the purchase fails, and the wait panel must still end hidden.
		gemPack.buy5gems (false);
		Host.Frame ();
		Assert.False (wait.activeInHierarchy);

		RestorePurchasesItem restore = add<RestorePurchasesItem> ("Restore Purchases");
		restore.waitPanel = hidden ("Restore Wait");
		restore.restoreMessage = hidden ("Restore Message");
		restore.messageText = label ("Message", restore.restoreMessage);
		// The wait panel is shown at once. One frame later a failed restore hides it and shows the
		// localized "restoreFailed" message.
		restore.restorePurchases ();
		Assert.True (restore.waitPanel.activeInHierarchy);
		Host.Frame ();
		Assert.False (restore.waitPanel.activeInHierarchy);
		Assert.True (restore.restoreMessage.activeInHierarchy);
		Assert.Equal (LanguageManager.languageClass.getString ("restoreFailed"), restore.messageText.text);
	}

	[Fact]
	public void aPaidGemPackGivesItsGemsAndNoAdsLocksItsButtonAndEachAddsItsPriceToTheSpentAmount ()
	{
		store ();
		Host.SetScene ("Store Currency Packs");
		GameObject wait = hidden ("Wait Panel");
		add<StoreManager> ("Store Manager").waitPanel = wait;
		GemCurrencyPack gemPack = add<GemCurrencyPack> ("Gem Pack");
		gemPack.priceText = label ("Gem Price");
		// The market now completes purchases, so the gem packs pay out: 5 plus 12 makes 17 gems.
		SoomlaStore.MarketPays = true;
		gemPack.buy5gems (false);
		Host.Frame ();
		gemPack.buy12gems (false);
		Host.Frame ();
		Assert.Equal ((17, 17), (balance ("currency_gem"), CloudVariables.gems));
		// Each paid pack adds its price to spentAmount: 0.99 plus 1.99 makes 2.98.
		Assert.Equal (2.98f, PlayerPrefs.GetFloat ("spentAmount"), 3);
		Assert.False (wait.activeInHierarchy);

		GemCurrencyPack noAds = add<Button> ("Remove Ads Button").gameObject.AddComponent<GemCurrencyPack> ();
		// A pack content of 0 means this button sells only no-ads, not gems.
		noAds.packContent = 0;
		noAds.priceText = label ("No Ads Price");
		// The no-ads pack finds this label by name and writes the localized "purchased" text into
		// it.
		Text purchased = label ("NoAds Purchased");
		Host.Frame ();
		noAds.buyNoAds ();
		Host.Frame ();
		Assert.Equal (1, balance ("soomla_no_ads"));
		Assert.False (noAds.GetComponent<Button> ().interactable);
		Assert.Equal (LanguageManager.languageClass.getString ("purchased"), purchased.text);
		// The no-ads purchase adds 0.99 more, bringing spentAmount to 3.97.
		Assert.Equal (3.97f, PlayerPrefs.GetFloat ("spentAmount"), 3);
	}

	[Fact]
	public void finishingALevelAndBuyingSaveHeartsHighscoresAndBalancesToTheCloud ()
	{
		store ();
		SaveLoad.hearts.adjustHearts (-2, 0);
		int? savedOn = null;
		// The handler records the thread the cloud save completes on, and the assert below
		// compares it with the test's own thread.
		Cloud.OnCloudSaveComplete += saved => savedOn = Environment.CurrentManagedThreadId;
		finish (5);
		// Finishing level 5 stores its 3500 score. The cloud holds 4 hearts after the 3 left here,
		// and 175 coins.
		Assert.Equal ((3500, 4, 175), (CloudVariables.level5Highscore, CloudVariables.heartsLeft, CloudVariables.coins));
		// Saved at once, on the game's own thread.
		Assert.Equal (Environment.CurrentManagedThreadId, savedOn);

		Host.SetScene ("Store Currency Packs");
		StoreInventory.GiveItem ("currency_gem", 1);
		CoinCurrencyPack coinPack = add<CoinCurrencyPack> ("Coin Pack");
		coinPack.priceText = label ("Coin Price");
		coinPack.buy1000coisWithGem ();
		Host.Frame ();
		// The gem trade for coins is saved too: 175 plus 1000 makes 1175.
		Assert.Equal (1175, CloudVariables.coins);
	}

	[Fact]
	public void aNewDeviceRestoresScoresStarsUnlocksBalancesAndHeartsAndLocksLevelsAfterTheFirstGap ()
	{
		int[] scores = { 3500, 2000, 2800, 0, 3000 };
		for (int i = 0; i < scores.Length; i++) cloudScore (i + 1, scores [i]);
		(CloudVariables.gems, CloudVariables.coins, CloudVariables.freezeCount) = (20, 5000, 4);
		(CloudVariables.heartsLeft, CloudVariables.isFull) = (2, false);
		// The time is stored as DateTime.ToBinary text and set to now, and the load must give back
		// exactly 2 hearts.
		CloudVariables.lastAdjustTime = DateTime.Now.ToBinary ().ToString ();
		// A new device holds only what the cloud keeps.
		string device = Path.Combine (dataFolder, "new device");
		Directory.CreateDirectory (device);
		// Only cloud.json is copied, and Host.Reset starts from that folder, so every restored
		// value comes from the cloud.
		File.Copy (Path.Combine (dataFolder, "cloud.json"), Path.Combine (device, "cloud.json"));
		Host.Reset (device);
		store ();

		SaveLoad.binaryLoad ();
		Host.Frame ();
		// Stars follow the score: 3500 gives 3, 2000 gives 1, 2800 gives 2, 0 gives 0 and 3000
		// gives 3.
		int[] stars = { 3, 1, 2, 0, 3 };
		for (int i = 0; i < scores.Length; i++) {
			Assert.Equal (scores [i], PlayerPrefs.GetInt ("Level" + (i + 1) + "_highscore"));
			Assert.Equal (stars [i], PlayerPrefs.GetInt ("Level" + (i + 1) + "_stars"));
		}
		// Level 4's zero score still leaves a key, while no level past 5 gets a highscore key or a
		// stars key.
		Assert.True (PlayerPrefs.HasKey ("Level4_highscore"));
		Assert.False (PlayerPrefs.HasKey ("Level6_highscore") || PlayerPrefs.HasKey ("Level60_stars"));
		Assert.Equal ((20, 5000, 4), (balance ("currency_gem"), balance ("currency_coin"), balance ("soomla_freeze")));
		Assert.Equal ((2, false), (SaveLoad.hearts.heartsLeft, SaveLoad.hearts.isFull));
	}

	[Fact]
	public void aPartsFirstLevelOpensAfterTheLoadOnlyWhenTheCloudUnlockedThatPart ()
	{
		store ();
		// Ten levels with scores, so level 11 is the next level and the first level of part 2.
		for (int i = 1; i <= 10; i++) cloudScore (i, 3000);
		foreach (bool unlocked in new [] { false, true }) {
			// Both part flags change together. Only level 11 opens, and only when they are true,
			// while both part keys follow the flags.
			CloudVariables.Part2Unlocked = CloudVariables.Part5Unlocked = unlocked;
			SaveLoad.binaryLoad ();
			Assert.Equal (unlocked, PlayerPrefs.HasKey ("Level11_highscore"));
			Assert.False (PlayerPrefs.HasKey ("Level12_highscore"));
			Assert.Equal (unlocked ? 1 : 0, PlayerPrefs.GetInt ("part2_unlock"));
			Assert.Equal (unlocked ? 1 : 0, PlayerPrefs.GetInt ("part5_unlock"));
		}
	}

	[Fact]
	public void aLevelScoreGoesToItsOwnBoardAndTheSumOfHighscoresToTheTotalBoard ()
	{
		store ();
		// A stored level 54 score joins the total board: 2000 plus 3500 makes 5500. Only the
		// finished level gets its own board, so level 45 has none.
		PlayerPrefs.SetInt ("Level54_highscore", 2000);
		finish (55);
		IReadOnlyDictionary<string, long> boards = Cloud.Leaderboards.Scores;
		Assert.Equal (3500, boards ["LEADERBOARD_ID_LEVEL_55"]);
		Assert.False (boards.ContainsKey ("LEADERBOARD_ID_LEVEL_45"));
		Assert.Equal (5500, boards ["LEADERBOARD_ID_TOTAL_SCORES"]);
		Assert.Equal (3500, CloudVariables.level55Highscore);

		RankingInitialize ranking = add<RankingInitialize> ("Ranking");
		ranking.rankingPanel = hidden ("Ranking Panel");
		// Off iPhone the game's own ranking panel opens.
		ranking.showRanking ();
		Assert.True (ranking.rankingPanel.activeInHierarchy);
		// On iPhone the platform's overlay shows the board instead of the panel.
		ranking.rankingPanel.SetActive (false);
		Host.Platform = RuntimePlatform.IPhonePlayer;
		ranking.showRanking ();
		Assert.False (ranking.rankingPanel.activeInHierarchy);
	}

	[Fact]
	public void achievementsComeAtLevelsTwoTenAndThirtySixUnderFifteenSecondsAndForEachBlackRingInAHollow ()
	{
		store ();
		UnifiedAchievement[] earned = { Achievements.journeyBegins, Achievements.ringHunter, Achievements.ringMania, Achievements.blackKill };
		finish (3);
		GameManager slow = level (36);
		// Level 36 played for 15.5 seconds, over the limit, earns nothing, and neither does
		// finishing level 3.
		Host.Run (15.5f);
		slow.skipLevel ();
		Assert.All (earned, a => Assert.Equal (0d, a.Progress));

		finish (2);
		finish (10);
		finish (36);
		// Levels 2, 10 and 36, each finished at once, complete the first three achievements.
		Assert.Equal (new [] { 100d, 100d, 100d }, earned.Take (3).Select (a => a.Progress));

		Collider pit = hollow ();
		Ring first = blackRing (), second = blackRing ();
		Host.Frame ();
		first.gameObject.SendMessage ("OnTriggerEnter", pit);
		// The same ring entering the hollow twice counts once, adding 10 to blackKill, and a
		// second ring adds 10 more.
		first.gameObject.SendMessage ("OnTriggerEnter", pit);
		Assert.Equal (10d, Achievements.blackKill.Progress);
		second.gameObject.SendMessage ("OnTriggerEnter", pit);
		Assert.Equal (20d, Achievements.blackKill.Progress);
	}

	[Fact]
	public void theBazaarBuildSubmitsNoScoresAndUnlocksNoAchievements ()
	{
		// Set before the store starts, so every call in this test runs as the bazaar build.
		VersionCheck.bazaarRelease = true;
		store ();
		foreach (int no in new [] { 2, 10, 36 }) finish (no);
		Ring ring = blackRing ();
		Host.Frame ();
		ring.gameObject.SendMessage ("OnTriggerEnter", hollow ());
		Assert.Empty (Cloud.Leaderboards.Scores);
		Assert.All (new [] { Achievements.journeyBegins, Achievements.ringHunter, Achievements.ringMania, Achievements.blackKill },
			a => Assert.Equal (0d, a.Progress));
		// The local highscore is still written for level 36, even though no score reaches a board.
		Assert.Equal (3500, PlayerPrefs.GetInt ("Level36_highscore"));
	}
}
