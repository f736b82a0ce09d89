/*
 * Every text lookup goes through the shared languageClass instance, whose table is filled once,
 * when that instance is built, and is only read afterwards.
 */
using System.Collections.Generic;

/// <summary>
/// The game's texts by key, in English. Keys used with string.Format keep their {0}.
/// </summary>
public class LanguageManager {

	/// <summary>
	/// Built by the static initializer on first use of the type; the public constructor still
	/// allows other instances, each with its own table.
	/// </summary>
	public static LanguageManager languageClass = new LanguageManager ();

	/// <summary>
	/// The initializer adds each pair in turn, so a repeated key would throw while building
	/// languageClass and leave the type unusable. Keys are case-sensitive, and "drag" and
	/// "dragPowerup" are separate keys with the same text. "remainedSlots" has no {0} and ends in a
	/// space.
	/// </summary>
	private Dictionary<string, string> strings = new Dictionary<string, string> {
		{ "level", "Level {0}" },
		{ "timeOver", "Time's up!" },
		{ "15secOfferVideo", "Rings left: {0}. Get 15 more seconds?" },
		{ "blackRingCollected", "A black ring got in!" },
		{ "discardOfferVideo", "Rings left: {0}. Keep playing anyway?" },
		{ "lostRing", "A ring fell into a hollow!" },
		{ "mineExploded", "A mine exploded!" },
		{ "remainedSlots", "Slots left: " },
		{ "youGotNCoins", "You got {0} coins!" },
		{ "youGotNGems", "You got {0} gems!" },
		{ "playTomorrowGetCoins", "Play tomorrow to get {0} coins!" },
		{ "playTomorrowGetGems", "Play tomorrow to get {0} gems!" },
		{ "dailyChallengeCompleted", "You have collected every daily reward!" },
		{ "doYouWantToBuy", "Do you want to buy {0}?" },
		{ "doYouWantToBuyX5Pack", "Do you want to buy a pack of 5 {0}?" },
		{ "doYouWantToBuy1Heart", "Do you want to buy one heart?" },
		{ "doYouWantToBuyFullHeart", "Do you want to fill up your hearts?" },
		{ "doYouWantToBuy2H", "Do you want unlimited hearts for 2 hours?" },
		{ "doYouWantToBuy5H", "Do you want unlimited hearts for 5 hours?" },
		{ "doYouWantToBuy1D", "Do you want unlimited hearts for 1 day?" },
		{ "nCoins", "Coins: {0}" },
		{ "nGem", "Gems: {0}" },
		{ "freeze", "Freeze" },
		{ "drag", "Ring Drag" },
		{ "ringRecovery", "Ring Recovery" },
		{ "stopBlackRings", "Stop Black Rings" },
		{ "stopPump", "Stop Pumps" },
		{ "removeMine", "Remove Mine" },
		{ "powerupUnlocked", "Power-up unlocked!" },
		{ "dragPowerup", "Ring Drag" },
		{ "recoveryPowerup", "Ring Recovery" },
		{ "freezePowerup", "Freeze" },
		{ "stopBlackRingsPowerup", "Stop Black Rings" },
		{ "stopPumpsPowerup", "Stop Pumps" },
		{ "removeMinePowerup", "Remove Mine" },
		{ "purchased", "Purchased" },
		{ "restoreFailed", "Restoring purchases failed." },
		{ "alreadyRestored", "Your purchases are already restored." },
		{ "restoreSuccessful", "Your purchases have been restored." },
	};

	/// <summary>
	/// Returns the text with placeholders unfilled: getString("level") gives "Level {0}", and
	/// string.Format with 3 turns that into "Level 3". An unknown key throws KeyNotFoundException
	/// and a null key throws ArgumentNullException.
	/// </summary>
	public string getString (string key) {
		return strings [key];
	}
}
